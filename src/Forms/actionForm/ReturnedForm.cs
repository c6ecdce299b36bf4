/*
 * Records the return of a certificate in a modal dialog: the user picks a return date and writes a
 * comment. The OK button writes the date, the trimmed comment and the current user's login onto
 * the certificate. It then passes the certificate and the current arm to
 * CertificateListAction.DoReturned. When an arm is found, the click handler raises
 * CertificateChanged and closes the form whatever the outcome. Failures are shown and logged, and
 * the dialog result is switched to Cancel.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using log4net;

namespace JalvaTor.Carnet.Forms.actionForm
{
    public class ReturnedForm : Form
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(ReturnedForm));
        /// <summary>
        /// The certificate being returned; btnAction_Click fills its return fields and then
        /// replaces it with the object DoReturned gives back.
        /// </summary>
        private Certificate currentModel;
        private CertificateListAction currentAction;
        private JalvaTor.Framework.model.UserProfile currentUser;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private RichTextBox tbComment;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btnAction;
        private Button btnCancel;
        private TableLayoutPanel tableLayoutPanel3;
        private PictureBox pbAlert;
        private Label lbCaution;
        private TableLayoutPanel tableLayoutPanel4;
        private Label label1;
        private DateTimePicker dtReturned;
        
        /// <summary>
        /// Raised on an OK click once an arm is found, after success and failure alike, so
        /// listeners can reload the certificate.
        /// </summary>
        public event CertificateChangedEventHandler CertificateChanged;
        public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Chains to the private constructor first, so the culture is set and the controls exist
        /// before the fields are assigned.
        /// </summary>
        public ReturnedForm(Certificate certificate, JalvaTor.Framework.model.UserProfile user)
            : this()
        {
            currentModel = certificate;
            currentAction = new CertificateListAction();
            currentUser = user;
            // The status code kept in Tag becomes the suffix of the error resource key in
            // btnAction_Click.
            Tag = (int)CertificateStatus.RETURNED;
        }

        private ReturnedForm()
        {
            // The culture must be set before InitializeComponent, because ApplyResources looks up
            // texts and layout for the thread's current UI culture at that moment.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
        }

        private void SetCultureInfo(String culture)
        {
            // CurrentCulture drives formatting, such as the short date shown by dtReturned;
            // CurrentUICulture decides which resources are loaded.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(culture);
        }

        private void btnAction_Click(object sender, EventArgs e)
        {
            var arm = GlobalContextService.GetCurrentArm();
            // Without an arm the certificate is left untouched and the handler returns before the
            // try block, so no event is raised and Close is not called.
            if (arm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return;
            }

            try
            {
                currentModel.Returned = dtReturned.Value;
                currentModel.ReturnComment = tbComment.Text.Trim();
                currentModel.ReturnExpert = currentUser.Login;
                // The returned object replaces currentModel and is handed back to the action, so
                // both hold the saved state.
                currentModel = currentAction.DoReturned(currentModel, arm);
                currentAction.setModel(currentModel);
            }
            catch (AppValidateException ex)
            {
                ErrorMessage.ShowAndLog("message_error", ex.Message, ex);
                // btnAction carries DialogResult.OK, so each failure path overrides it with Cancel
                // to tell the caller the return did not go through.
                this.DialogResult = DialogResult.Cancel;
            }
            catch (AppSyncException ex)
            {
                ErrorMessage.ShowAndLog("message_error", ex.Message, ex);
                this.DialogResult = DialogResult.Cancel;
            }
            catch (AppException ex)
            {
                // The numeric Tag (the status code of a return, set by the constructor) is
                // appended to the resource key: "error_certificate_statuschange.7".
                ErrorMessage.ShowAndLog("message_error", "error_certificate_statuschange." + (int)Tag, ex);
                this.DialogResult = DialogResult.Cancel;
            }
            catch (System.Exception ex)
            {
                ErrorMessage.ShowAndLog("message_error", "error_certificate_statuschange." + (int)Tag, ex);
                this.DialogResult = DialogResult.Cancel;
            }
            finally
            {
                // Runs on success and after every caught failure, so listeners are notified and
                // the form closes in both cases.
                OnCertificateChanged();
                Close();
            }
        }

        public virtual void OnCertificateChanged()
        {
            if (CertificateChanged != null)
                CertificateChanged(this, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReturnedForm));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tbComment = new RichTextBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.btnAction = new Button();
            this.btnCancel = new Button();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.pbAlert = new PictureBox();
            this.lbCaution = new Label();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.label1 = new Label();
            this.dtReturned = new DateTimePicker();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)(this.pbAlert)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tbComment, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tbComment
            // 
            resources.ApplyResources(this.tbComment, "tbComment");
            this.tbComment.Name = "tbComment";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.btnAction, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // btnAction
            // 
            this.btnAction.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnAction, "btnAction");
            this.btnAction.Name = "btnAction";
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new EventHandler(this.btnAction_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.pbAlert, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.lbCaution, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // pbAlert
            // 
            resources.ApplyResources(this.pbAlert, "pbAlert");
            this.pbAlert.InitialImage = null;
            this.pbAlert.Name = "pbAlert";
            this.pbAlert.TabStop = false;
            // 
            // lbCaution
            // 
            resources.ApplyResources(this.lbCaution, "lbCaution");
            this.lbCaution.Name = "lbCaution";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.dtReturned, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dtReturned
            // 
            resources.ApplyResources(this.dtReturned, "dtReturned");
            this.dtReturned.Format = DateTimePickerFormat.Short;
            this.dtReturned.Name = "dtReturned";
            // 
            // ReturnedForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReturnedForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((ISupportInitialize)(this.pbAlert)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
