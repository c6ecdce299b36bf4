// Stand-in for FastReport (a commercial report library, not served by this machine's NuGet),
// written from the project's callers: the template objects they look up,
// and the text a prepared report holds (laid out in characters).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FastReport.Data;

namespace FastReport;

/// <summary>A named template object: page, band or text.</summary>
public abstract class ReportObject
{
    internal readonly List<ReportObject> Children = new List<ReportObject>();
    internal string Name;

    public bool Visible { get; set; } = true;
}

public class TextObject : ReportObject
{
    public string Text { get; set; }
    internal int Left, Width; // in characters; Width 0: the text has lines of its own
}

public class DataBand : ReportObject
{
    public DataSourceBase DataSource { get; set; }
    internal string DataSourceName; // the template's: a registered name or a path into one
}

/// <summary>Margins and paper in millimetres.</summary>
public class ReportPage : ReportObject
{
    public float LeftMargin { get; set; } = 10;
    public float RightMargin { get; set; } = 10;
    public float TopMargin { get; set; } = 10;
    public float BottomMargin { get; set; } = 10;
    internal float PaperWidth = 210, PaperHeight = 297;
}

/// <summary>A prepared row: one line, or cells at their Left, wrapped in their Width.</summary>
internal class PreparedRow
{
    internal string[] Cells;
    internal int[] Lefts, Widths;

    internal IEnumerable<string> Lines()
    {
        if (Widths == null) return Cells;
        List<string>[] wrapped = Cells.Select((c, i) => Wrap(c, Widths[i])).ToArray();
        return Enumerable.Range(0, wrapped.Max(w => w.Count)).Select(k =>
        {
            StringBuilder line = new StringBuilder();
            for (int i = 0; i < Cells.Length; i++)
            {
                if (k >= wrapped[i].Count || wrapped[i][k].Length == 0) continue;
                line.Append(' ', line.Length < Lefts[i] ? Lefts[i] - line.Length : Math.Min(line.Length, 1));
                line.Append(wrapped[i][k]);
            }
            return line.ToString();
        }).ToList();
    }

    internal static List<string> Wrap(string text, int width)
    {
        List<string> lines = new List<string>();
        foreach (string paragraph in text.Replace("\r", "").Replace('\t', ' ').Split('\n'))
        {
            StringBuilder line = new StringBuilder();
            foreach (string word in paragraph.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                for (string rest = word; rest.Length > 0;)
                {
                    if (line.Length > 0 && line.Length + 1 + rest.Length > width)
                    {
                        lines.Add(line.ToString());
                        line.Clear();
                    }
                    if (line.Length > 0) line.Append(' ');
                    int take = Math.Min(rest.Length, width - line.Length);
                    line.Append(rest, 0, take);
                    rest = rest.Substring(take);
                }
            }
            lines.Add(line.ToString());
        }
        return lines;
    }
}

internal class PreparedPage
{
    internal ReportPage Page;
    internal readonly List<PreparedRow> Rows = new List<PreparedRow>();
    internal IEnumerable<string> Lines() => Rows.SelectMany(r => r.Lines());
}
