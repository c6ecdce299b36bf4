using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.Carnet.Forms.controls
{
    /// <summary>
    /// A text box that shows a grey prompt while it is empty and not focused, and can select its
    /// whole text when it gets the focus.
    /// </summary>
    public class PromptedTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        private string promptText = "";
        private Font promptFont;
        private Color promptForeColor = SystemColors.GrayText;

        public string PromptText
        {
            get { return promptText; }
            set { promptText = value ?? ""; Invalidate(); }
        }

        /// <summary>The prompt's font; the box's own font when not set.</summary>
        public Font PromptFont
        {
            get { return promptFont ?? Font; }
            set { promptFont = value; Invalidate(); }
        }

        public Color PromptForeColor
        {
            get { return promptForeColor; }
            set { promptForeColor = value; Invalidate(); }
        }

        /// <summary>Select the whole text when the box gets the focus.</summary>
        public bool FocusSelect { get; set; }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (FocusSelect)
                SelectAll();
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && TextLength == 0 && !Focused && promptText.Length > 0)
            {
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, promptText, PromptFont, ClientRectangle, promptForeColor,
                        TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPadding);
                }
            }
        }
    }
}
