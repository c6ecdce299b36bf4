namespace JalvaTor.Carnet.Forms.admin
{
    partial class FrmSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbArchivePath = new System.Windows.Forms.Label();
            this.tbArchivePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lbItemCount = new System.Windows.Forms.Label();
            this.nudItemCount = new System.Windows.Forms.NumericUpDown();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudItemCount)).BeginInit();
            this.SuspendLayout();
            this.lbArchivePath.Location = new System.Drawing.Point(12, 15);
            this.lbArchivePath.Size = new System.Drawing.Size(200, 20);
            this.lbArchivePath.Text = "Папка архивов:";
            this.tbArchivePath.Location = new System.Drawing.Point(220, 12);
            this.tbArchivePath.Size = new System.Drawing.Size(300, 20);
            this.btnBrowse.Location = new System.Drawing.Point(526, 10);
            this.btnBrowse.Size = new System.Drawing.Size(30, 23);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.lbItemCount.Location = new System.Drawing.Point(12, 45);
            this.lbItemCount.Size = new System.Drawing.Size(200, 20);
            this.lbItemCount.Text = "Карнетов на странице:";
            this.nudItemCount.Location = new System.Drawing.Point(220, 42);
            this.nudItemCount.Size = new System.Drawing.Size(100, 20);
            this.nudItemCount.Minimum = 1;
            this.nudItemCount.Maximum = 100000;
            this.btnOk.Location = new System.Drawing.Point(400, 80);
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.Text = "ОК";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new System.Drawing.Point(481, 80);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Отмена";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.ClientSize = new System.Drawing.Size(570, 118);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lbArchivePath, this.tbArchivePath, this.btnBrowse, this.lbItemCount, this.nudItemCount, this.btnOk, this.btnCancel });
            this.Name = "FrmSettings";
            this.Text = "Настройки";
            ((System.ComponentModel.ISupportInitialize)(this.nudItemCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbArchivePath;
        private System.Windows.Forms.TextBox tbArchivePath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lbItemCount;
        private System.Windows.Forms.NumericUpDown nudItemCount;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
