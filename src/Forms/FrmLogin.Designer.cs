namespace JalvaTor.Carnet.Forms
{
    partial class FrmLogin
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
            this.lbInfo = new System.Windows.Forms.Label();
            this.lbLogin = new System.Windows.Forms.Label();
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lbInfo.Location = new System.Drawing.Point(12, 9);
            this.lbInfo.Size = new System.Drawing.Size(290, 30);
            this.lbLogin.Location = new System.Drawing.Point(12, 45);
            this.lbLogin.Size = new System.Drawing.Size(80, 20);
            this.lbLogin.Text = "Логин:";
            this.tbLogin.Location = new System.Drawing.Point(100, 42);
            this.tbLogin.Size = new System.Drawing.Size(200, 20);
            this.tbLogin.TabIndex = 0;
            this.lbPassword.Location = new System.Drawing.Point(12, 75);
            this.lbPassword.Size = new System.Drawing.Size(80, 20);
            this.lbPassword.Text = "Пароль:";
            this.tbPassword.Location = new System.Drawing.Point(100, 72);
            this.tbPassword.Size = new System.Drawing.Size(200, 20);
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.TabIndex = 1;
            this.btnOk.Location = new System.Drawing.Point(144, 105);
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Войти";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(225, 105);
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 142);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lbInfo, this.lbLogin, this.tbLogin, this.lbPassword, this.tbPassword, this.btnOk, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Вход в программу";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmLogin_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.Label lbLogin;
        private System.Windows.Forms.TextBox tbLogin;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
