/*
 * Lets the user choose between the carnet and its general list, then previews or prints the chosen
 * report. The reports come from the owning FrmCertificates, so the dialog must be shown with that
 * list as its Owner. The Owner property keeps the assigned form even if Mono's ShowDialog swaps
 * the base owner. A successful print is logged with the user's login and closes the dialog with
 * OK, while a preview leaves it open so the user can print next.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.certificate;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.model;
using log4net;

namespace JalvaTor.Carnet.Forms.printCertificate
{
    /// <summary>
    /// Prints a certificate: the carnet or its general list (annex), laid out by the list's
    /// report templates, shown first or sent to the printer. The owner is the certificate list,
    /// which prepares the reports.
    /// </summary>
    public class FrmPrintCertificate : Form
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(FrmPrintCertificate));
        private readonly Certificate certificate;
        private readonly UserProfile user;
        private Form owner;

        private TableLayoutPanel tlpMain;
        private RadioButton rbCertificate;
        private RadioButton rbAnnex;
        private Button btnPreview;
        private Button btnPrint;
        private Button btnClose;

        public FrmPrintCertificate(Certificate certificate, UserProfile user)
        {
            this.certificate = certificate;
            this.user = user;
            InitializeComponent();
            Text += " " + certificate.ReferenceNo;
        }

        /// <summary>
        /// The list that opened the dialog. Mono's ShowDialog replaces the base Owner with the
        /// main window when the main window is active, so the form set here is kept.
        /// </summary>
        public new Form Owner
        {
            // Falls back to the base owner when none was assigned through this property.
            get { return owner ?? base.Owner; }
            set { owner = value; base.Owner = value; }
        }

        private FastReport.Report PrepareReport()
        {
            // Throws InvalidCastException when the owner is not a certificate list; both click
            // handlers catch it and show their error.
            FrmCertificates list = (FrmCertificates)Owner;
            return rbAnnex.Checked ? list.PrepareAnnexPrint(certificate) : list.PrepareCertificatePrint(certificate);
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            try
            {
                using (FastReport.Report report = PrepareReport())
                {
                    report.ShowPrepared();
                }
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_cant_preview", ex);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                using (FastReport.Report report = PrepareReport())
                {
                    report.Print();
                }
                // Logged only once Print has returned without throwing; a failed print is reported
                // but not logged here.
                log.Info("Printed " + (rbAnnex.Checked ? "the general list of " : "") + certificate.ReferenceNo + " by " + user.Login);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_cant_print", ex);
            }
        }

        /// <summary>
        /// The certificate option starts checked, so the carnet is printed unless the general list
        /// is chosen. Close ends the dialog through its Cancel result and the Escape key.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmPrintCertificate));
            this.tlpMain = new TableLayoutPanel();
            this.rbCertificate = new RadioButton();
            this.rbAnnex = new RadioButton();
            this.btnPreview = new Button();
            this.btnPrint = new Button();
            this.btnClose = new Button();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.rbCertificate, 0, 0);
            this.tlpMain.Controls.Add(this.rbAnnex, 0, 1);
            this.tlpMain.Controls.Add(this.btnPreview, 0, 3);
            this.tlpMain.Controls.Add(this.btnPrint, 1, 3);
            this.tlpMain.Controls.Add(this.btnClose, 2, 3);
            this.tlpMain.SetColumnSpan(this.rbCertificate, 3);
            this.tlpMain.SetColumnSpan(this.rbAnnex, 3);
            this.tlpMain.Name = "tlpMain";
            resources.ApplyResources(this.rbCertificate, "rbCertificate");
            this.rbCertificate.Checked = true;
            this.rbCertificate.Name = "rbCertificate";
            resources.ApplyResources(this.rbAnnex, "rbAnnex");
            this.rbAnnex.Name = "rbAnnex";
            resources.ApplyResources(this.btnPreview, "btnPreview");
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Click += new EventHandler(this.btnPreview_Click);
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.tlpMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPrintCertificate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
