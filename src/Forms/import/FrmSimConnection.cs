/*
 * Asks for a SIM project number and downloads that project through a SynchronizationManager built
 * for the current workstation, then hands the project to SimDownloadDocument listeners. The
 * Download button, or the Enter key, runs the whole exchange on the UI thread under a wait cursor.
 * On success the event fires first and the window then closes with OK. Any failure is shown in a
 * message box and the window stays open, so the user can correct the number and try again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.manager;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.service;

namespace JalvaTor.Carnet.Forms.import
{
    /// <summary>
    /// The window a SIM project is downloaded in: the user gives the project's number, the
    /// project comes from the central server, and SimDownloadDocument hands it to the editor.
    /// </summary>
    public class FrmSimConnection : Form
    {
        public delegate void SimDownloadDocumentEventHandler(object sender, SimDownloadDocumentEventArgs e);

        /// <summary>Raised with the downloaded project before the window closes.</summary>
        public event SimDownloadDocumentEventHandler SimDownloadDocument;

        private readonly TextBox tbNumber = new TextBox { Dock = DockStyle.Fill };

        public FrmSimConnection()
        {
            Text = "Загрузка проекта из СИМ";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 80);

            Button btnDownload = new Button { Text = "Загрузить", Width = 100 };
            Button btnCancel = new Button { Text = "Отмена", Width = 100, DialogResult = DialogResult.Cancel };
            btnDownload.Click += btnDownload_Click;
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = "Номер проекта СИМ:", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, 0);
            layout.Controls.Add(tbNumber, 1, 0);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            // The panel flows right to left, so the first button added sits at the far right:
            // Cancel on the right, Download to its left.
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnDownload);
            layout.Controls.Add(buttons, 0, 1);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = btnDownload;
            CancelButton = btnCancel;
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // A number of only spaces trims to empty and gets the warning, which has the warning
            // icon because its title is message_warning.
            string number = tbNumber.Text.Trim();
            if (number.Length == 0)
            {
                ErrorMessage.Show("message_warning", "error_sim_number_isempty");
                return;
            }
            try
            {
                UseWaitCursor = true;
                // DoSimProject greets the server named by the workstation key, then asks each
                // central database in turn until one answers; simProject is read only after it
                // returns.
                SynchronizationManager manager = new SynchronizationManager(GlobalContextService.GetCurrentArm());
                manager.DoSimProject(number);
                // The event is raised before the window closes, so a handler that throws lands in
                // the catches below and the window stays open.
                if (SimDownloadDocument != null)
                    SimDownloadDocument(this, new SimDownloadDocumentEventArgs(manager.simProject));
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (AppSyncException ex) when (ex.ErrorMsgSim != null)
            {
                // The SIM server's refusal: its own reason is shown under the message.
                ErrorMessage.ShowAndLog(ex.Message, new AppException(ex.ErrorMsgSim.message, ex));
            }
            catch (AppException ex)
            {
                // The exception's message is itself the key shown, so no reason line is added
                // under it.
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            catch (Exception ex)
            {
                // Any other failure shows the generic key with the exception's own message beneath
                // it.
                ErrorMessage.ShowAndLog("error_sim_download", ex);
            }
            finally
            {
                // Runs on every path, including a warning-free failure, so the cursor never stays
                // busy.
                UseWaitCursor = false;
            }
        }
    }
}
