using System.Drawing;
using System.Windows.Forms;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.Forms.editor
{
    /// <summary>
    /// A confirmation box: a warning text with "Да" and "Нет". ShowDialog gives OK when the user
    /// confirms, Cancel otherwise. The caption is a resource key (a text that is no key is shown
    /// as it is).
    /// </summary>
    public class FrmWarningMessage : Form
    {
        public FrmWarningMessage(string captionKey, string text)
        {
            IGlobalResourceManager texts = GlobalContextService.GetGlobalResourseManager();
            Text = texts == null || captionKey == null ? captionKey : texts.GetString(captionKey);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            Label message = new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(0, 0, 0, 12) };
            Button yes = new Button { Text = "Да", DialogResult = DialogResult.OK, Width = 90 };
            Button no = new Button { Text = "Нет", DialogResult = DialogResult.Cancel, Width = 90 };
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(no);
            buttons.Controls.Add(yes);

            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 1, RowCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            layout.Controls.Add(message, 0, 0);
            layout.Controls.Add(buttons, 0, 1);
            Controls.Add(layout);

            AcceptButton = yes;
            CancelButton = no;
        }
    }
}
