// Stand-in for FastReport (a commercial report library, not served by this machine's NuGet),
// written from the project's callers: the exports write a report's prepared text to a file, as a
// plain PDF 1.4 or as an Excel 2003 XML spreadsheet.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace FastReport.Export
{
    public abstract class ExportBase
    {
        /// <summary>Opens the written file with the program the system has for it, if any.</summary>
        public bool OpenAfterExport { get; set; }

        internal void Export(Report report, string fileName)
        {
            using (Stream stream = File.Create(fileName)) Write(report, stream);
            if (!OpenAfterExport) return;
            try { Process.Start(fileName); }
            catch (Exception) { } // no program for it: the file is written all the same
        }

        internal abstract void Write(Report report, Stream stream);
    }
}

namespace FastReport.Export.Pdf
{
    /// <summary>
    /// Each prepared page as text pages in Courier 9 pt (standard font, not embedded) within its
    /// margins. Russian letters go through an encoding that names the Cyrillic glyphs (shown when
    /// the viewer's Courier has them); other characters beyond Latin-1 print as '?'.
    /// </summary>
    public class PDFExport : ExportBase
    {
        internal override void Write(Report report, Stream stream)
        {
            const float size = 9, leading = 11, mm = 72 / 25.4f;
            var pages = new List<string>();
            foreach (PreparedPage prepared in report.PreparedPages)
            {
                ReportPage p = prepared.Page;
                int chars = Math.Max(10, (int) ((p.PaperWidth - p.LeftMargin - p.RightMargin) * mm / (size * 0.6f)));
                int count = Math.Max(1, (int) ((p.PaperHeight - p.TopMargin - p.BottomMargin) * mm / leading));
                var lines = prepared.Lines().SelectMany(l => l.Length <= chars ? new List<string> { l } : PreparedRow.Wrap(l, chars)).ToList();
                for (int start = 0; start == 0 || start < lines.Count; start += count)
                {
                    string text = string.Concat(lines.Skip(start).Take(count).Select(l => "(" + Escape(l) + ") Tj T*\n"));
                    string content = $"BT /F1 {size} Tf {leading} TL {N(p.LeftMargin * mm)} {N((p.PaperHeight - p.TopMargin) * mm - size)} Td\n{text}ET";
                    pages.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {N(p.PaperWidth * mm)} {N(p.PaperHeight * mm)}] "
                        + $"/Resources << /Font << /F1 3 0 R >> >> /Contents {5 + pages.Count} 0 R >>");
                    pages.Add($"<< /Length {content.Length} >>\nstream\n{content}\nendstream");
                }
            }
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                $"<< /Type /Pages /Kids [{string.Join(" ", Enumerable.Range(0, pages.Count / 2).Select(i => 4 + 2 * i + " 0 R"))}] /Count {pages.Count / 2} >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding << /Type /Encoding /BaseEncoding /WinAnsiEncoding "
                    + "/Differences [168 /uni0401 184 /uni0451 /uni2116 192 "
                    + string.Join(" ", Enumerable.Range(0x410, 64).Select(c => "/uni" + c.ToString("X4"))) + "] >> >>"
            };
            objects.AddRange(pages);
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append(o.ToString("D10") + " 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            byte[] bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string N(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

        /// <summary>A PDF string in plain ASCII: the font's codes above 126 as octal escapes.</summary>
        private static string Escape(string line)
        {
            var text = new StringBuilder();
            foreach (char c in line)
            {
                int code = c >= 32 && c < 127 ? c : c >= 'А' && c <= 'я' ? 192 + c - 'А'
                    : c == 'Ё' ? 168 : c == 'ё' ? 184 : c == '№' ? 185 : c == '–' ? 150 : c == '—' ? 151 : c == '\u00A0' ? 32
                    : c >= 160 && c < 192 && c != 168 && c != 184 && c != 185 ? c : '?';
                text.Append(code == '(' || code == ')' || code == '\\' ? "\\" + (char) code
                    : code > 126 ? "\\" + Convert.ToString(code, 8) : ((char) code).ToString());
            }
            return text.ToString();
        }
    }
}

namespace FastReport.Export.Xml
{
    /// <summary>An Excel 2003 XML spreadsheet: a sheet per prepared page, a row per row, a cell per cell.</summary>
    public class XMLExport : ExportBase
    {
        internal override void Write(Report report, Stream stream)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var number = new Regex(@"^-?(0|[1-9][0-9]*)([.,][0-9]+)?$");
            new XDocument(new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
                new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss), new XAttribute("xmlns", ss.NamespaceName),
                    report.PreparedPages.Select((page, i) => new XElement(ss + "Worksheet",
                        new XAttribute(ss + "Name", string.IsNullOrEmpty(page.Page.Name) ? "Page" + (i + 1) : page.Page.Name),
                        new XElement(ss + "Table", page.Rows.Select(row => new XElement(ss + "Row", row.Cells.Select(cell =>
                            new XElement(ss + "Cell", new XElement(ss + "Data",
                                new XAttribute(ss + "Type", number.IsMatch(cell) ? "Number" : "String"),
                                number.IsMatch(cell) ? cell.Replace(',', '.') : cell)))))))))).Save(stream);
        }
    }
}

namespace FastReport.Export.Image { internal static class None { } } // imported, unused, by the editor

namespace FastReport.Export.RichText { internal static class None { } } // imported, unused, by the editor
