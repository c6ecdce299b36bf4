using System;
using System.Windows.Forms;

namespace JalvaTor.Carnet.Forms.controls
{
    public partial class CertificateItemString
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора—не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateItemString));
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            this.bsCertificateItem = new System.Windows.Forms.BindingSource(this.components);
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tbCountry = new System.Windows.Forms.TextBox();
            this.tbCost = new System.Windows.Forms.TextBox();
            this.tbWeight = new System.Windows.Forms.TextBox();
            this.tlpGrafa4 = new System.Windows.Forms.TableLayoutPanel();
            this.tbItemOrder = new JalvaTor.Carnet.Forms.controls.PromptedTextBox();
            this.tbTitle = new System.Windows.Forms.RichTextBox();
            this.tbItemCount = new System.Windows.Forms.TextBox();
            this.m_ErrorProvider = new JalvaTor.Carnet.Forms.controls.ErrorProvider(this.components);
            this.m_WarningProvider = new JalvaTor.Carnet.Forms.controls.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.tlpGrafa4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WarningProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tbCountry, 5, 0);
            this.tlpMain.Controls.Add(this.tbCost, 4, 0);
            this.tlpMain.Controls.Add(this.tbWeight, 3, 0);
            this.tlpMain.Controls.Add(this.tlpGrafa4, 0, 0);
            this.tlpMain.Controls.Add(this.tbTitle, 1, 0);
            this.tlpMain.Controls.Add(this.tbItemCount, 2, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpMain, System.Drawing.Color.FromArgb(192, 192, 255));
            this.tlpMain.Name = "tlpMain";
            // 
            // tbCountry
            // 
            this.tbCountry.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbCountry.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbCountry, "tbCountry");
            this.m_WarningProvider.SetErrorBackColor(this.tbCountry, System.Drawing.Color.FromArgb(192, 192, 255));
            this.tbCountry.Name = "tbCountry";
            this.tbCountry.ReadOnly = true;
            this.tbCountry.Tag = "Country";
            // 
            // tbCost
            // 
            this.tbCost.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbCost.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbCost, "tbCost");
            this.m_WarningProvider.SetErrorBackColor(this.tbCost, System.Drawing.Color.FromArgb(192, 192, 255));
            this.tbCost.Name = "tbCost";
            // 
            // tbWeight
            // 
            this.tbWeight.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbWeight.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbWeight, "tbWeight");
            this.m_WarningProvider.SetErrorBackColor(this.tbWeight, System.Drawing.Color.FromArgb(192, 192, 255));
            this.tbWeight.Name = "tbWeight";
            // 
            // tlpGrafa4
            // 
            resources.ApplyResources(this.tlpGrafa4, "tlpGrafa4");
            this.tlpGrafa4.Controls.Add(this.tbItemOrder, 0, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpGrafa4, System.Drawing.Color.FromArgb(192, 192, 255));
            this.tlpGrafa4.Name = "tlpGrafa4";
            // 
            // tbItemOrder
            // 
            this.tbItemOrder.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbItemOrder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbItemOrder, "tbItemOrder");
            this.m_ErrorProvider.SetErrorBackColor(this.tbItemOrder, System.Drawing.Color.FromArgb(255, 192, 192));
            this.m_WarningProvider.SetErrorBackColor(this.tbItemOrder, System.Drawing.Color.FromArgb(192, 192, 255));
            this.tbItemOrder.FocusSelect = true;
            this.tbItemOrder.Name = "tbItemOrder";
            this.tbItemOrder.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbItemOrder.PromptForeColor = System.Drawing.SystemColors.GrayText;
            this.tbItemOrder.PromptText = "№ П/П";
            this.tbItemOrder.Tag = "ItemOrder";
            // 
            // tbTitle
            // 
            this.tbTitle.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbTitle, "tbTitle");
            this.m_WarningProvider.SetErrorBackColor(this.tbTitle, System.Drawing.Color.FromArgb(192, 192, 255));
            this.m_ErrorProvider.SetErrorBackColor(this.tbTitle, System.Drawing.Color.FromArgb(255, 192, 192));
            this.tbTitle.MinimumSize = new System.Drawing.Size(0, 42);
            this.tbTitle.Name = "tbTitle";
            this.tlpMain.SetRowSpan(this.tbTitle, 2);
            this.tbTitle.Tag = "Title";
            this.tbTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbBox_KeyDown);
            this.tbTitle.Validated += new System.EventHandler(this.tbTitle_Validated);
            this.tbTitle.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.richTextBox_ContentsResized);
            // 
            // tbItemCount
            // 
            this.tbItemCount.BackColor = System.Drawing.Color.LemonChiffon;
            this.tbItemCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tbItemCount, "tbItemCount");
            this.m_WarningProvider.SetErrorBackColor(this.tbItemCount, System.Drawing.Color.FromArgb(192, 192, 255));
            this.tbItemCount.Name = "tbItemCount";
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // m_WarningProvider
            // 
            this.m_WarningProvider.ContainerControl = this;
            this.m_WarningProvider.DefaultErrorColor = System.Drawing.Color.FromArgb(192, 192, 255);
            // 
            // CertificateItemString
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tlpMain);
            this.m_WarningProvider.SetErrorBackColor(this, System.Drawing.Color.FromArgb(192, 192, 255));
            this.MaximumSize = new System.Drawing.Size(970, 0);
            this.MinimumSize = new System.Drawing.Size(970, 44);
            this.Name = "CertificateItemString";
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificateItem)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpGrafa4.ResumeLayout(false);
            this.tlpGrafa4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WarningProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private BindingSource bsCertificate;
        public BindingSource bsCertificateItem;
        private ErrorProvider m_ErrorProvider;

        public TableLayoutPanel tlpMain;

        private TableLayoutPanel tlpGrafa4;

        private PromptedTextBox tbItemOrder;
        private ErrorProvider m_WarningProvider;
        private TextBox tbWeight;
        private TextBox tbItemCount;
        private TextBox tbCost;
        private TextBox tbCountry;
        private RichTextBox tbTitle;
    }
}
