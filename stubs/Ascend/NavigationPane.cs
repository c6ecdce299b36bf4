// Stand-in for the Ascend.Windows.Forms library (not served by this machine's NuGet), written from
// the project's callers: a navigation pane that shows its pages under a caption, with the
// appearance properties the designers set. Only what the program uses.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ascend.Windows.Forms
{
    /// <summary>
    /// A pane of pages: the selected page fills the pane below a caption with its text.
    /// </summary>
    public class NavigationPane : Panel
    {
        private readonly Label caption = new Label();

        public NavigationPane()
        {
            NavigationPages = new NavigationPanePageCollection(this);
            caption.Dock = DockStyle.Top;
            caption.Height = 28;
            caption.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(caption);
        }

        public NavigationPanePageCollection NavigationPages { get; private set; }

        /// <summary>
        /// In this stub these button and footer values are only stored and nothing draws them,
        /// because it paints no page buttons and no footer. The Ascend pane paints its page buttons
        /// and footer with these values.
        /// </summary>
        public Color ButtonActiveGradientHighColor { get; set; }
        public Color ButtonActiveGradientLowColor { get; set; }
        public Color ButtonBorderColor { get; set; }
        public Font ButtonFont { get; set; }
        public Color ButtonForeColor { get; set; }
        public Color ButtonGradientHighColor { get; set; }
        public Color ButtonGradientLowColor { get; set; }
        public Color ButtonHighlightGradientHighColor { get; set; }
        public Color ButtonHighlightGradientLowColor { get; set; }
        public Color CaptionBorderColor { get; set; }
        public Color FooterGradientHighColor { get; set; }
        public Color FooterGradientLowColor { get; set; }
        public int FooterHeight { get; set; }
        public Color FooterHighlightGradientHighColor { get; set; }
        public Color FooterHighlightGradientLowColor { get; set; }
        public int VisibleButtonCount { get; set; }

        public Font CaptionFont
        {
            get { return caption.Font; }
            set { caption.Font = value; }
        }

        public Color CaptionForeColor
        {
            get { return caption.ForeColor; }
            set { caption.ForeColor = value; }
        }

        /// <summary>
        /// This value is only stored here. The caption is filled with the flat low colour, whereas
        /// the Ascend caption paints a gradient between the two colours.
        /// </summary>
        public Color CaptionGradientHighColor { get; set; }

        public Color CaptionGradientLowColor
        {
            get { return caption.BackColor; }
            set { caption.BackColor = value; }
        }

        /// <summary>Shows the page, with its text in the caption.</summary>
        internal void Select(NavigationPanePage page)
        {
            foreach (NavigationPanePage other in NavigationPages)
            {
                other.Visible = other == page;
            }
            caption.Text = page.Text;
            page.TextChanged += (sender, e) => caption.Text = page.Text;
        }
    }

    /// <summary>The pages of a pane; the first one added is shown.</summary>
    public class NavigationPanePageCollection : List<NavigationPanePage>
    {
        private readonly NavigationPane owner;

        internal NavigationPanePageCollection(NavigationPane owner)
        {
            this.owner = owner;
        }

        public new void AddRange(IEnumerable<NavigationPanePage> pages)
        {
            foreach (NavigationPanePage page in pages)
            {
                Add(page);
                page.Dock = DockStyle.Fill;
                owner.Controls.Add(page);
                page.BringToFront();
            }
            if (Count > 0)
            {
                owner.Select(this[0]);
            }
        }
    }

    /// <summary>A page of a navigation pane.</summary>
    public class NavigationPanePage : Panel
    {
        public Color ActiveGradientHighColor { get; set; }
        public Color ActiveGradientLowColor { get; set; }
        public Font ButtonFont { get; set; }
        public Color ButtonForeColor { get; set; }
        public Color GradientHighColor { get; set; }
        public Color GradientLowColor { get; set; }
        public Color HighlightGradientHighColor { get; set; }
        public Color HighlightGradientLowColor { get; set; }
        public Image Image { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public Image ImageFooter { get; set; }
        public int ImageIndex { get; set; }
        public int ImageIndexFooter { get; set; }
        public string ImageKey { get; set; }
        public string ImageKeyFooter { get; set; }
        public ImageList ImageList { get; set; }
        public ImageList ImageListFooter { get; set; }
        public string Key { get; set; }
        public ContentAlignment TextAlign { get; set; }
        public string ToolTipText { get; set; }
    }
}
