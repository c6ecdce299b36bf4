namespace JalvaTor.Carnet.Forms.messages
{
    partial class FrmMessageCertificateInvalid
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMessageCertificateInvalid));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lbContent = new System.Windows.Forms.Label();
            this.tlpFooter = new System.Windows.Forms.TableLayoutPanel();
            this.btnEditorOpen = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lbSupportInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tlpMain.SuspendLayout();
            this.tlpFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.lbContent, 1, 1);
            this.tlpMain.Controls.Add(this.tlpFooter, 1, 5);
            this.tlpMain.Controls.Add(this.lbSupportInfo, 1, 3);
            this.tlpMain.Controls.Add(this.pictureBox1, 0, 0);
            this.tlpMain.Name = "tlpMain";
            // 
            // lbContent
            // 
            resources.ApplyResources(this.lbContent, "lbContent");
            this.lbContent.MaximumSize = new System.Drawing.Size(410, 0);
            this.lbContent.Name = "lbContent";
            // 
            // tlpFooter
            // 
            resources.ApplyResources(this.tlpFooter, "tlpFooter");
            this.tlpFooter.Controls.Add(this.btnEditorOpen, 0, 0);
            this.tlpFooter.Controls.Add(this.btnOk, 1, 0);
            this.tlpFooter.MaximumSize = new System.Drawing.Size(0, 44);
            this.tlpFooter.Name = "tlpFooter";
            // 
            // btnEditorOpen
            // 
            resources.ApplyResources(this.btnEditorOpen, "btnEditorOpen");
            this.btnEditorOpen.Name = "btnEditorOpen";
            this.btnEditorOpen.UseVisualStyleBackColor = true;
            this.btnEditorOpen.Click += new System.EventHandler(this.btnEditorOpen_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lbSupportInfo
            // 
            resources.ApplyResources(this.lbSupportInfo, "lbSupportInfo");
            this.lbSupportInfo.MaximumSize = new System.Drawing.Size(410, 0);
            this.lbSupportInfo.Name = "lbSupportInfo";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.tlpMain.SetRowSpan(this.pictureBox1, 3);
            this.pictureBox1.TabStop = false;
            // 
            // FrmMessageCertificateInvalid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMessageCertificateInvalid";
            this.Load += new System.EventHandler(this.FrmMessageCertificateInvalid_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMessageCertificateInvalid_FormClosed);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpFooter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lbContent;
        private System.Windows.Forms.Label lbSupportInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TableLayoutPanel tlpFooter;
        private System.Windows.Forms.Button btnEditorOpen;
        private System.Windows.Forms.Button btnOk;
    }
}
