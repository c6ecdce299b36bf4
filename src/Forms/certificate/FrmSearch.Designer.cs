namespace JalvaTor.Carnet.Forms.certificate
{
    partial class FrmSearch
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSearch));
            this.ttChoose = new System.Windows.Forms.ToolTip(this.components);
            this.ttDelete = new System.Windows.Forms.ToolTip(this.components);
            this.ttDeleteAll = new System.Windows.Forms.ToolTip(this.components);
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpFooter = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gbRefNr = new System.Windows.Forms.GroupBox();
            this.tbRefNoNr = new System.Windows.Forms.MaskedTextBox();
            this.tbRefYear = new System.Windows.Forms.MaskedTextBox();
            this.tbRefBelmevelNr = new System.Windows.Forms.MaskedTextBox();
            this.tbRefCountry = new System.Windows.Forms.MaskedTextBox();
            this.gbExpiration = new System.Windows.Forms.GroupBox();
            this.dtExpirationTo = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dtExpirationFrom = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.cbStatus = new System.Windows.Forms.ComboBox();
            this.gbIssued = new System.Windows.Forms.GroupBox();
            this.dtIssuedTo = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.dtIssuedFrom = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.gbRepresentative = new System.Windows.Forms.GroupBox();
            this.tbRepresentative = new System.Windows.Forms.TextBox();
            this.gbHolder = new System.Windows.Forms.GroupBox();
            this.tbHolder = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.gbExpert = new System.Windows.Forms.GroupBox();
            this.tbExpert = new System.Windows.Forms.TextBox();
            this.gbUsage = new System.Windows.Forms.GroupBox();
            this.tlpMain.SuspendLayout();
            this.tlpFooter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbRefNr.SuspendLayout();
            this.gbExpiration.SuspendLayout();
            this.gbStatus.SuspendLayout();
            this.gbIssued.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.gbRepresentative.SuspendLayout();
            this.gbHolder.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.gbExpert.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tlpFooter, 0, 4);
            this.tlpMain.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tlpMain.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tlpMain.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tlpMain.Name = "tlpMain";
            // 
            // tlpFooter
            // 
            resources.ApplyResources(this.tlpFooter, "tlpFooter");
            this.tlpFooter.Controls.Add(this.btnCancel, 1, 0);
            this.tlpFooter.Controls.Add(this.btnOk, 0, 0);
            this.tlpFooter.Name = "tlpFooter";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.gbRefNr, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbExpiration, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbStatus, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gbIssued, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // gbRefNr
            // 
            this.gbRefNr.Controls.Add(this.tbRefNoNr);
            this.gbRefNr.Controls.Add(this.tbRefYear);
            this.gbRefNr.Controls.Add(this.tbRefBelmevelNr);
            this.gbRefNr.Controls.Add(this.tbRefCountry);
            resources.ApplyResources(this.gbRefNr, "gbRefNr");
            this.gbRefNr.Name = "gbRefNr";
            this.gbRefNr.TabStop = false;
            // 
            // tbRefNoNr
            // 
            resources.ApplyResources(this.tbRefNoNr, "tbRefNoNr");
            this.tbRefNoNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbRefNoNr.Name = "tbRefNoNr";
            // 
            // tbRefYear
            // 
            this.tbRefYear.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefYear, "tbRefYear");
            this.tbRefYear.Name = "tbRefYear";
            // 
            // tbRefBelmevelNr
            // 
            this.tbRefBelmevelNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefBelmevelNr, "tbRefBelmevelNr");
            this.tbRefBelmevelNr.Name = "tbRefBelmevelNr";
            this.tbRefBelmevelNr.ReadOnly = true;
            // 
            // tbRefCountry
            // 
            this.tbRefCountry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefCountry, "tbRefCountry");
            this.tbRefCountry.Name = "tbRefCountry";
            this.tbRefCountry.ReadOnly = true;
            // 
            // gbExpiration
            // 
            this.gbExpiration.Controls.Add(this.dtExpirationTo);
            this.gbExpiration.Controls.Add(this.label1);
            this.gbExpiration.Controls.Add(this.dtExpirationFrom);
            this.gbExpiration.Controls.Add(this.label7);
            resources.ApplyResources(this.gbExpiration, "gbExpiration");
            this.gbExpiration.Name = "gbExpiration";
            this.gbExpiration.TabStop = false;
            // 
            // dtExpirationTo
            // 
            this.dtExpirationTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtExpirationTo, "dtExpirationTo");
            this.dtExpirationTo.Name = "dtExpirationTo";
            this.dtExpirationTo.ShowCheckBox = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dtExpirationFrom
            // 
            this.dtExpirationFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtExpirationFrom, "dtExpirationFrom");
            this.dtExpirationFrom.Name = "dtExpirationFrom";
            this.dtExpirationFrom.ShowCheckBox = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // gbStatus
            // 
            this.gbStatus.Controls.Add(this.cbStatus);
            resources.ApplyResources(this.gbStatus, "gbStatus");
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.TabStop = false;
            // 
            // cbStatus
            // 
            this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStatus.FormattingEnabled = true;
            resources.ApplyResources(this.cbStatus, "cbStatus");
            this.cbStatus.Name = "cbStatus";
            // 
            // gbIssued
            // 
            this.gbIssued.Controls.Add(this.dtIssuedTo);
            this.gbIssued.Controls.Add(this.label3);
            this.gbIssued.Controls.Add(this.dtIssuedFrom);
            this.gbIssued.Controls.Add(this.label2);
            resources.ApplyResources(this.gbIssued, "gbIssued");
            this.gbIssued.Name = "gbIssued";
            this.gbIssued.TabStop = false;
            // 
            // dtIssuedTo
            // 
            this.dtIssuedTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtIssuedTo, "dtIssuedTo");
            this.dtIssuedTo.Name = "dtIssuedTo";
            this.dtIssuedTo.ShowCheckBox = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // dtIssuedFrom
            // 
            this.dtIssuedFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtIssuedFrom, "dtIssuedFrom");
            this.dtIssuedFrom.Name = "dtIssuedFrom";
            this.dtIssuedFrom.ShowCheckBox = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.gbRepresentative, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.gbHolder, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // gbRepresentative
            // 
            this.gbRepresentative.Controls.Add(this.tbRepresentative);
            resources.ApplyResources(this.gbRepresentative, "gbRepresentative");
            this.gbRepresentative.Name = "gbRepresentative";
            this.gbRepresentative.TabStop = false;
            // 
            // tbRepresentative
            // 
            this.tbRepresentative.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRepresentative, "tbRepresentative");
            this.tbRepresentative.Name = "tbRepresentative";
            // 
            // gbHolder
            // 
            this.gbHolder.Controls.Add(this.tbHolder);
            resources.ApplyResources(this.gbHolder, "gbHolder");
            this.gbHolder.Name = "gbHolder";
            this.gbHolder.TabStop = false;
            // 
            // tbHolder
            // 
            this.tbHolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbHolder, "tbHolder");
            this.tbHolder.Name = "tbHolder";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.gbExpert, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.gbUsage, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // gbExpert
            // 
            this.gbExpert.Controls.Add(this.tbExpert);
            resources.ApplyResources(this.gbExpert, "gbExpert");
            this.gbExpert.Name = "gbExpert";
            this.gbExpert.TabStop = false;
            // 
            // tbExpert
            // 
            this.tbExpert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbExpert, "tbExpert");
            this.tbExpert.Name = "tbExpert";
            // 
            // gbUsage
            // 
            resources.ApplyResources(this.gbUsage, "gbUsage");
            this.gbUsage.Name = "gbUsage";
            this.tableLayoutPanel3.SetRowSpan(this.gbUsage, 2);
            this.gbUsage.TabStop = false;
            // 
            // FrmSearch
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSearch";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FrmSearch_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpFooter.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.gbRefNr.ResumeLayout(false);
            this.gbRefNr.PerformLayout();
            this.gbExpiration.ResumeLayout(false);
            this.gbExpiration.PerformLayout();
            this.gbStatus.ResumeLayout(false);
            this.gbIssued.ResumeLayout(false);
            this.gbIssued.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.gbRepresentative.ResumeLayout(false);
            this.gbRepresentative.PerformLayout();
            this.gbHolder.ResumeLayout(false);
            this.gbHolder.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.gbExpert.ResumeLayout(false);
            this.gbExpert.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolTip ttChoose;
        private System.Windows.Forms.ToolTip ttDelete;
        private System.Windows.Forms.ToolTip ttDeleteAll;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpFooter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox gbRefNr;
        private System.Windows.Forms.GroupBox gbExpiration;
        private System.Windows.Forms.GroupBox gbStatus;
        private System.Windows.Forms.GroupBox gbIssued;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox gbHolder;
        private System.Windows.Forms.GroupBox gbRepresentative;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.GroupBox gbExpert;
        private System.Windows.Forms.GroupBox gbUsage;
        private System.Windows.Forms.MaskedTextBox tbRefCountry;
        private System.Windows.Forms.DateTimePicker dtExpirationTo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtExpirationFrom;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.DateTimePicker dtIssuedTo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker dtIssuedFrom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox tbRefBelmevelNr;
        private System.Windows.Forms.MaskedTextBox tbRefYear;
        private System.Windows.Forms.MaskedTextBox tbRefNoNr;
        private System.Windows.Forms.ComboBox cbStatus;
        private System.Windows.Forms.TextBox tbRepresentative;
        private System.Windows.Forms.TextBox tbHolder;
        private System.Windows.Forms.TextBox tbExpert;
    }
}
