using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.exception;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using log4net;

namespace JalvaTor.Carnet.Forms.actionForm
{
    /// <summary>
    /// Confirms a status change of a certificate (issue, spoil) with a comment and carries it
    /// out: the certificate is sent to the central server and stored with its new status. A
    /// refusal shows the server's reason; the status then stays as it was. OK when done.
    /// </summary>
    public class ActionForm : Form
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(ActionForm));
        private readonly Certificate currentModel;
        private readonly CertificateStatus newStatus;
        private readonly UserProfile currentUser;

        private TableLayoutPanel tableLayoutPanel1;
        private Label lbCaution;
        private Label label1;
        private RichTextBox tbComment;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btnAction;
        private Button btnCancel;

        public event CertificateChangedEventHandler CertificateChanged;
        public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        public ActionForm(Certificate certificate, CertificateStatus newStatus, UserProfile user)
        {
            CultureInfo culture = new CultureInfo(Program.appSettings.Culture);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            currentModel = certificate;
            this.newStatus = newStatus;
            currentUser = user;
            // The status code keys the texts of the dialog and of a failure.
            Tag = (int)newStatus;
            InitializeComponent();
        }

        private void btnAction_Click(object sender, EventArgs e)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                DialogResult = DialogResult.None;
                return;
            }
            try
            {
                string comment = tbComment.Text.Trim();
                switch (newStatus)
                {
                    case CertificateStatus.Issued:
                        CertificateManager.Instance.DoIssue(currentModel, currentUser.Login, arm, currentModel.CertificateStatus, comment);
                        break;
                    case CertificateStatus.Corrupt:
                        CertificateManager.Instance.DoCorrupt(currentModel, currentUser.Login, arm, currentModel.CertificateStatus, comment);
                        break;
                    default:
                        throw new AppException("error_certificate_statuschange." + (int)Tag);
                }
            }
            catch (AppSyncValidateException ex)
            {
                log.Error(ex.GetErrorDescription(), ex);
                ErrorMessage.Show("message_error", ex.GetErrorDescription());
                DialogResult = DialogResult.Cancel;
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog("message_error", ex.Message, ex);
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("message_error", "error_certificate_statuschange." + (int)Tag, ex);
                DialogResult = DialogResult.Cancel;
            }
            finally
            {
                OnCertificateChanged();
                Close();
            }
        }

        public virtual void OnCertificateChanged()
        {
            if (CertificateChanged != null)
                CertificateChanged(this, new EventArgs());
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActionForm));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lbCaution = new Label();
            this.label1 = new Label();
            this.tbComment = new RichTextBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.btnAction = new Button();
            this.btnCancel = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lbCaution, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbComment, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            resources.ApplyResources(this.lbCaution, "lbCaution");
            this.lbCaution.Name = "lbCaution";
            this.lbCaution.Text = string.Format(resources.GetString("caution." + Tag), currentModel.ReferenceNo);
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.tbComment, "tbComment");
            this.tbComment.Name = "tbComment";
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnAction, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.btnAction.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnAction, "btnAction");
            this.btnAction.Name = "btnAction";
            this.btnAction.Text = resources.GetString("action." + Tag);
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new EventHandler(this.btnAction_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, "$this");
            this.Text = resources.GetString("caption." + Tag);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
