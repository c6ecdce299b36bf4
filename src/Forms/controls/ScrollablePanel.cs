using System.Windows.Forms;

namespace JalvaTor.Carnet.Forms.controls
{
    /// <summary>
    /// A panel that can take the focus, so the mouse wheel scrolls it, with its scroll bars'
    /// range, position, enabling and visibility as properties. While AutoScroll is on, the panel
    /// sizes its scroll bars itself and the range, enabling and visibility are left to it.
    /// </summary>
    public class ScrollablePanel : Panel
    {
        public ScrollablePanel()
        {
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
        }

        public int AutoScrollHorizontalMaximum
        {
            get { return HorizontalScroll.Maximum; }
            set { if (!AutoScroll) HorizontalScroll.Maximum = value; }
        }

        public int AutoScrollHorizontalMinimum
        {
            get { return HorizontalScroll.Minimum; }
            set { if (!AutoScroll) HorizontalScroll.Minimum = value; }
        }

        public int AutoScrollHPos
        {
            get { return HorizontalScroll.Value; }
            set { HorizontalScroll.Value = value; }
        }

        public int AutoScrollVerticalMaximum
        {
            get { return VerticalScroll.Maximum; }
            set { if (!AutoScroll) VerticalScroll.Maximum = value; }
        }

        public int AutoScrollVerticalMinimum
        {
            get { return VerticalScroll.Minimum; }
            set { if (!AutoScroll) VerticalScroll.Minimum = value; }
        }

        public int AutoScrollVPos
        {
            get { return VerticalScroll.Value; }
            set { VerticalScroll.Value = value; }
        }

        public bool EnableAutoScrollHorizontal
        {
            get { return HorizontalScroll.Enabled; }
            set { if (!AutoScroll) HorizontalScroll.Enabled = value; }
        }

        public bool EnableAutoScrollVertical
        {
            get { return VerticalScroll.Enabled; }
            set { if (!AutoScroll) VerticalScroll.Enabled = value; }
        }

        public bool VisibleAutoScrollHorizontal
        {
            get { return HorizontalScroll.Visible; }
            set { if (!AutoScroll) HorizontalScroll.Visible = value; }
        }

        public bool VisibleAutoScrollVertical
        {
            get { return VerticalScroll.Visible; }
            set { if (!AutoScroll) VerticalScroll.Visible = value; }
        }

        /// <summary>A click on the panel itself gives it the focus, and with it the wheel.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }
}
