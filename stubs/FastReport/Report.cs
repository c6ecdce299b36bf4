// Stand-in for FastReport (a commercial report library, not served by this machine's NuGet),
// written from the project's callers: it reads the plain .frx templates the program ships (its own
// format, see src/Data/Templates), fills their texts from the registered objects, and gives that
// text to the preview, print and the exports. In a text, [Path] or [Path:format] starts with a
// registered source (outside a band: its first row), a band's source or a parameter, then public
// properties, fields or list indexes. A band repeats its content for each row of its source: a
// registered one (when Enabled) or a path ("Certificate.Items"). Texts with a Width (characters)
// whose Left grows are the cells of one row; the others have lines of their own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using FastReport.Data;
using FastReport.Export;
using FastReport.Export.Pdf;
using FastReport.Preview;

namespace FastReport;

public class Report : IDisposable
{
    private readonly List<ReportPage> pages = new List<ReportPage>();
    private readonly Dictionary<string, DataSourceBase> sources = new Dictionary<string, DataSourceBase>();
    private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
    internal readonly List<PreparedPage> PreparedPages = new List<PreparedPage>();
    internal string ReportName = "Report";
    private bool prepared;

    /// <summary>When set, ShowPrepared shows the report in this control instead of a window.</summary>
    public PreviewControl Preview { get; set; }

    /// <summary>Where Print writes the report as PDF (no printer here); a new temporary file when unset.</summary>
    public string PrintToFileName { get; set; }

    public void Load(string fileName)
    {
        fileName = LocalPath(fileName);
        using (Stream stream = File.OpenRead(fileName)) Load(stream);
        ReportName = Path.GetFileNameWithoutExtension(fileName);
    }

    public void Load(Stream stream)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(stream);
        pages.Clear();
        PreparedPages.Clear();
        prepared = false;
        foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            pages.Add(Read(e) as ReportPage ?? throw new FormatException("Not a report page: <" + e.Name + ">"));
    }

    public void RegisterData(IEnumerable data, string name, BOConverterFlags flags, int maxNestingLevel) => RegisterData(data, name);

    public void RegisterData(IEnumerable data, string name) => sources[name] = new DataSourceBase { Name = name, Rows = data };

    public DataSourceBase GetDataSource(string alias) => sources.TryGetValue(alias, out DataSourceBase source) ? source : null;

    public void SetParameterValue(string complexName, object value) => parameters[complexName] = value;

    public ReportObject FindObject(string name) => pages.Select(p => Find(p, name)).FirstOrDefault(o => o != null);

    /// <summary>Fills the template's texts from the data: a prepared page per visible page.</summary>
    public void Prepare()
    {
        PreparedPages.Clear();
        foreach (ReportPage page in pages.Where(p => p.Visible))
        {
            PreparedPage done = new PreparedPage { Page = page };
            Fill(page, new Dictionary<string, object>(), done.Rows);
            PreparedPages.Add(done);
        }
        prepared = true;
    }

    public void Show()
    {
        Prepare();
        ShowPrepared(true);
    }

    public void ShowPrepared() => ShowPrepared(true);

    /// <summary>Shows the prepared text in <see cref="Preview"/> when set, otherwise in a window.</summary>
    public void ShowPrepared(bool modal)
    {
        if (!prepared) Prepare();
        if (Preview != null)
        {
            Preview.ShowReport(this);
            return;
        }
        PreviewForm form = new PreviewForm(this);
        if (!modal) form.Show();
        else using (form) form.ShowDialog();
    }

    public void Print()
    {
        if (string.IsNullOrEmpty(PrintToFileName))
            PrintToFileName = Path.Combine(Path.GetTempPath(), ReportName + DateTime.Now.ToString("_yyyyMMdd_HHmmss_fff") + ".pdf");
        Export(new PDFExport(), PrintToFileName);
    }

    public void Export(ExportBase export, string fileName)
    {
        if (!prepared) Prepare();
        export.Export(this, LocalPath(fileName));
    }

    public void Dispose()
    {
        pages.Clear();
        sources.Clear();
        PreparedPages.Clear();
    }

    internal string PreparedText() => string.Join(Environment.NewLine, PreparedPages.SelectMany((p, i) =>
        (i == 0 ? new string[0] : new[] { "", "---------- " + (i + 1) + " ----------", "" }).Concat(p.Lines())));

    private static string LocalPath(string path) => path.Replace('\\', Path.DirectorySeparatorChar);

    private static ReportObject Read(XmlElement e)
    {
        Func<string, float, float> number = (name, otherwise) => e.HasAttribute(name)
            ? float.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : otherwise;
        ReportObject o;
        switch (e.Name)
        {
            case "ReportPage":
                o = new ReportPage
                {
                    LeftMargin = number("LeftMargin", 10), RightMargin = number("RightMargin", 10),
                    TopMargin = number("TopMargin", 10), BottomMargin = number("BottomMargin", 10),
                    PaperWidth = number("PaperWidth", 210), PaperHeight = number("PaperHeight", 297)
                };
                break;
            case "DataBand":
                o = new DataBand { DataSourceName = e.GetAttribute("DataSource") };
                break;
            case "TextObject":
                o = new TextObject { Text = e.GetAttribute("Text"), Left = (int) number("Left", 0), Width = (int) number("Width", 0) };
                break;
            default:
                throw new FormatException("Unknown report object <" + e.Name + ">");
        }
        o.Name = e.GetAttribute("Name");
        o.Visible = e.GetAttribute("Visible") != "false";
        o.Children.AddRange(e.ChildNodes.OfType<XmlElement>().Select(Read));
        return o;
    }

    private static ReportObject Find(ReportObject o, string name) =>
        o.Name == name ? o : o.Children.Select(c => Find(c, name)).FirstOrDefault(c => c != null);

    /// <summary>Adds the rows of what the container holds; rows: the current row of each band's source.</summary>
    private void Fill(ReportObject container, Dictionary<string, object> rows, List<PreparedRow> output)
    {
        List<TextObject> cells = new List<TextObject>();
        foreach (ReportObject o in container.Children.Where(c => c.Visible))
        {
            TextObject text = o as TextObject;
            if (text == null || text.Width == 0 || cells.Count > 0 && text.Left <= cells[cells.Count - 1].Left)
                AddCells(cells, rows, output);
            if (text != null && text.Width > 0)
                cells.Add(text);
            else if (text != null)
                output.AddRange(Evaluate(text.Text, rows).Replace("\r", "").Split('\n').Select(l => new PreparedRow { Cells = new[] { l } }));
            else
                FillBand((DataBand) o, rows, output);
        }
        AddCells(cells, rows, output);
    }

    private void AddCells(List<TextObject> cells, Dictionary<string, object> rows, List<PreparedRow> output)
    {
        if (cells.Count == 0) return;
        output.Add(new PreparedRow
        {
            Cells = cells.Select(c => Evaluate(c.Text, rows)).ToArray(),
            Lefts = cells.Select(c => c.Left).ToArray(),
            Widths = cells.Select(c => c.Width).ToArray()
        });
        cells.Clear();
    }

    private void FillBand(DataBand band, Dictionary<string, object> rows, List<PreparedRow> output)
    {
        string key = band.DataSourceName;
        DataSourceBase source = band.DataSource ?? GetDataSource(key ?? "");
        if (source == null && string.IsNullOrEmpty(key))
        {
            Fill(band, rows, output);
            return;
        }
        IEnumerable data = source != null ? (source.Enabled ? source.Rows : null) : Resolve(key, rows) as IEnumerable;
        key = source?.Name ?? key;
        if (data == null || data is string) return;
        bool nested = rows.TryGetValue(key, out object outer);
        foreach (object row in data.Cast<object>().ToList())
        {
            rows[key] = row;
            Fill(band, rows, output);
        }
        if (nested) rows[key] = outer;
        else rows.Remove(key);
    }

    private string Evaluate(string text, Dictionary<string, object> rows)
    {
        return Regex.Replace(text ?? "", @"\[([^\[\]]+)\]", m =>
        {
            string[] parts = m.Groups[1].Value.Split(new[] { ':' }, 2);
            return Format(Resolve(parts[0].Trim(), rows), parts.Length > 1 ? parts[1] : null);
        });
    }

    /// <summary>The value of a path: the longest known name it begins with, then members.</summary>
    private object Resolve(string path, Dictionary<string, object> rows)
    {
        var roots = rows.Concat(sources.Values.Where(s => !rows.ContainsKey(s.Name))
                .Select(s => new KeyValuePair<string, object>(s.Name, s.FirstRow))).Concat(parameters)
            .Where(r => path == r.Key || path.StartsWith(r.Key + ".", StringComparison.Ordinal))
            .OrderByDescending(r => r.Key.Length).ToList();
        if (roots.Count == 0) throw new InvalidOperationException("Unknown data in the report: [" + path + "]");
        object value = roots[0].Value;
        foreach (string member in path.Substring(roots[0].Key.Length).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (value == null) return null;
            if (value is IList list && int.TryParse(member, out int index))
            {
                value = index >= 0 && index < list.Count ? list[index] : null;
                continue;
            }
            var property = value.GetType().GetProperties().FirstOrDefault(p => p.Name == member && p.GetIndexParameters().Length == 0);
            var field = value.GetType().GetField(member);
            if (property == null && field == null) throw new InvalidOperationException("Unknown data in the report: [" + path + "]");
            value = property != null ? property.GetValue(value, null) : field.GetValue(value);
        }
        return value;
    }

    private static string Format(object value, string format)
    {
        if (value == null || value is string) return (string) value ?? "";
        if (value is DateTime date && format == null) format = date.TimeOfDay == TimeSpan.Zero ? "dd.MM.yyyy" : "dd.MM.yyyy HH:mm";
        if (value is IFormattable formattable) return formattable.ToString(format, CultureInfo.CurrentCulture);
        if (value is IEnumerable list) return string.Join("; ", list.Cast<object>().Select(o => Format(o, format)));
        return value.ToString();
    }
}
