// Stand-in for FastReport (a commercial report library, not served by this machine's NuGet),
// written from the project's callers: the preview control of the editor's preview tab and the
// window of Show/ShowPrepared, both showing the prepared text read-only.
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Utils
{
    public enum UIStyle { Office2007Black }
}

namespace FastReport.Preview
{
    /// <summary>The prepared text (also its Text) below a toolbar with a print button.</summary>
    public class PreviewControl : UserControl
    {
        private readonly ToolStrip toolbar = new ToolStrip { Dock = DockStyle.Top };
        private readonly Panel page = new Panel { Dock = DockStyle.Fill };
        private readonly TextBox text = new TextBox
        {
            Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill,
            BackColor = SystemColors.Window, Font = new Font(FontFamily.GenericMonospace, 9f)
        };
        private bool toolbarVisible = true;
        private Point pageOffset;
        private Report report;

        public PreviewControl()
        {
            toolbar.Items.Add("Печать", null, (s, e) => report?.Print());
            page.Controls.Add(text);
            Controls.Add(page);
            Controls.Add(toolbar);
        }

        public bool ToolbarVisible
        {
            get { return toolbarVisible; }
            set { toolbar.Visible = toolbarVisible = value; }
        }

        /// <summary>The margin around the page, in pixels.</summary>
        public Point PageOffset
        {
            get { return pageOffset; }
            set { page.Padding = new Padding((pageOffset = value).X, value.Y, value.X, value.Y); }
        }

        public Utils.UIStyle UIStyle { get; set; }

        internal void ShowReport(Report prepared)
        {
            report = prepared;
            Text = text.Text = prepared.PreparedText();
        }
    }

    /// <summary>The window of Show and ShowPrepared; Escape closes it.</summary>
    internal class PreviewForm : Form
    {
        internal PreviewForm(Report report)
        {
            Name = "PreviewForm";
            Text = "Просмотр: " + report.ReportName;
            Size = new Size(900, 700);
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            PreviewControl preview = new PreviewControl { Dock = DockStyle.Fill };
            Controls.Add(preview);
            preview.ShowReport(report);
        }
    }
}
