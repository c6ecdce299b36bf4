/*
 * A modal dialog edits the rich-text title of one Usage and saves it through UsageListAction. A
 * BindingSource ties the RichTextBox's Rtf to the model's TitleRtf. The toolbar's bold and
 * font-size controls, and the custom clipboard shortcuts, each push the changed Rtf back with
 * WriteValue on the box's first binding, which InitForm creates. Both OK and Cancel raise
 * UpdateList before closing, so a listener can refresh its list.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.models;

namespace JalvaTor.Carnet.Forms.reference {
    public class FrmUsage : Form {
        private Usage currentModel;
        public UsageListAction currentAction;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bsModel;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.GroupBox gbInfo1;
        private System.Windows.Forms.RichTextBox tbTitle;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton btnBold;
        private System.Windows.Forms.ToolStripComboBox cbFontSize;

        public FrmUsage(Usage usage) {
            // The culture is set before InitializeComponent because ApplyResources loads captions
            // for the current UI culture. It changes the whole thread's culture, not only this
            // form's.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
            currentModel = usage;
            currentAction = new UsageListAction();
            InitForm();
        }

        // УСТАНАВЛИВАЕМ КУЛЬТУРУ ИНФОРМАЦИИ ДЛЯ ПРИЛОЖЕНИЯ
        private void SetCultureInfo(string culture) {
            var culture_info = new CultureInfo(culture);

            Thread.CurrentThread.CurrentCulture = culture_info;
            Thread.CurrentThread.CurrentUICulture = culture_info;
        }

        // ИНИЦИАЛИЗАЦИЯ ФОРМЫ
        private void InitForm() {

            // With a null model no binding is added, yet the editing handlers index
            // DataBindings[0] and depend on it.
            if (currentModel == null)
                return;

            this.bsModel.DataSource = currentModel;
            this.tbTitle.DataBindings.Add(new System.Windows.Forms.Binding("Rtf", this.bsModel, "TitleRtf"));
            // Keeps the selection highlighted while focus is on the toolbar, so the user sees
            // which text bold or size will change.
            this.tbTitle.HideSelection = false;
        }

        // ОК КНОПКА
        private void btnOk_Click(object sender, EventArgs e) {
            // Text is the plain text, so a title that is only whitespace is rejected even if it
            // carries formatting.
            if (string.IsNullOrEmpty(this.tbTitle.Text.Trim())) {
                messages.ErrorMessage.Show("message_warning", "warning_contragentinfo_isempty");
                return;
            }

            // bsModel raises no ListChanged notifications while the current Rtf is written into
            // TitleRtf.
            this.bsModel.RaiseListChangedEvents = false;
            this.tbTitle.DataBindings[0].WriteValue();
            this.bsModel.RaiseListChangedEvents = true;

            // Title gets the plain text while TitleRtf keeps the formatted version.
            currentModel.Title = this.tbTitle.Text;

            currentAction.setModel(currentModel);
            // A positive Id marks a stored record to update; zero or a negative Id creates a new
            // one.
            if (currentModel.Id > 0) {
                currentAction.updateModel();
            } else {
                currentAction.createModel();
            }
            OnUpdateList();
            this.Close();
        }

        // ОТМЕНА КНОПКА 
        private void btnCancel_Click(object sender, EventArgs e) {
            // The list listener is notified even though nothing was saved.
            OnUpdateList();
            this.Close();
        }

        // БОЛД ШРИФТ
        private void btnBold_Click(object sender, EventArgs e) {

            if (string.IsNullOrEmpty(tbTitle.SelectedText))
                return;

            RichTextBox rtb = this.tbTitle;
            try {
                // SelectionFont is null when the selection mixes fonts, and then the click does
                // nothing.
                if (rtb.SelectionFont != null) {
                    Font currentFont = rtb.SelectionFont;
                    // XOR toggles only the bold bit: Bold|Italic becomes Italic, and Italic
                    // becomes Italic|Bold.
                    FontStyle newFontStyle = rtb.SelectionFont.Style ^ FontStyle.Bold;
                    rtb.SelectionFont = new Font(currentFont.FontFamily, currentFont.Size, newFontStyle);
                    rtb.DataBindings[0].WriteValue();
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message.ToString(), "Error");
            }

        }
        
        // ШРИФТ
        private void cbFontSize_SelectedIndexChanged(object sender, EventArgs e) {

            if (string.IsNullOrEmpty(tbTitle.SelectedText))
                return;

            RichTextBox rtb = this.tbTitle;
            if (this.cbFontSize.SelectedItem != null) {
                float f = 0;
                // The size items come from resources. An item that does not parse as a float is
                // ignored; "12" gives 12f.
                bool isResult = float.TryParse(this.cbFontSize.SelectedItem.ToString(), out f);

                if (isResult && rtb.SelectionFont != null) {
                    Font currentFont = rtb.SelectionFont;
                    rtb.SelectionFont = new Font(currentFont.FontFamily, f, currentFont.Style);
                    rtb.DataBindings[0].WriteValue();
                }
            }
        }

        // ЭКТИВИРУЕМ КНОПКУ ШРИФТА И ВЫБОРА ШРИФТА
        private void tbTitle_SelectionChanged(object sender, EventArgs e) {

            // With nothing selected the toolbar keeps its previous state.
            if (sender == null || string.IsNullOrEmpty(tbTitle.SelectedText))
                return;

            if (this.tbTitle.SelectionFont != null) {
                this.btnBold.Checked = this.tbTitle.SelectionFont.Bold;
                // The size is truncated to an int string to match the string items, so 10.5 pt
                // looks for "10".
                this.cbFontSize.SelectedItem = (int)this.tbTitle.SelectionFont.SizeInPoints + "";
            }
        }

        // CTR + Кнопки Копировать вставить выделить 
        private void rtbBox_KeyDown(object sender, KeyEventArgs e) {

            // Pasting is taken over so that only Unicode plain text is inserted and the incoming
            // formatting is dropped.
            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.V) || (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Insert)) {
                if (sender is RichTextBox) {
                    int length = (sender as TextBoxBase).TextLength;
                    int nStart = (sender as TextBoxBase).SelectionStart;

                    (sender as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                    (sender as TextBoxBase).DataBindings[0].WriteValue();

                    int len = (sender as TextBoxBase).TextLength;
                    // The caret goes after the pasted text: with length 10, caret 4 and three
                    // characters pasted, ns = 4 + 13 - 10 = 7. It is clamped at 0 when a replaced
                    // selection shrinks the text.
                    int ns = nStart + len - length;
                    (sender as TextBoxBase).SelectionStart = ns < 0 ? 0 : ns;
                }
                // Marking the key handled stops the box's built-in handling, so the paste is not
                // done a second time.
                e.Handled = true;
            }

            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.A)) {
                if (sender is TextBoxBase) {
                    (sender as TextBoxBase).SelectAll();
                }
                e.Handled = true;

            }

            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.X) || (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Delete)) {
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0) {
                    // After the cut, the caret returns to where the removed text started.
                    int ns = (sender as TextBoxBase).SelectionStart;
                    (sender as TextBoxBase).Cut();
                    (sender as TextBoxBase).DataBindings[0].WriteValue();
                    (sender as TextBoxBase).SelectionStart = ns;
                }
                e.Handled = true;

            }

            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.C)) {

                // Copy leaves the text unchanged, so no WriteValue is needed.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0) {
                    (sender as TextBoxBase).Copy();
                }
                e.Handled = true;

            }
        }

        //обработчик события (закрытия модального окна)
        public event UpdateListEventHandler UpdateList;
        public delegate void UpdateListEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Listeners receive this form as sender and an empty EventArgs. With no subscriber nothing
        /// happens.
        /// </summary>
        public virtual void OnUpdateList() {
            if (UpdateList != null)
                UpdateList(this, new EventArgs());
        }

        protected override void Dispose(bool disposing) {
            // The components container also disposes bsModel, which was created with it.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The toolbar fills row 0, the text box row 1 and the buttons row 2. Because btnCancel is
        /// the CancelButton, Esc runs btnCancel_Click too.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUsage));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.btnBold = new System.Windows.Forms.ToolStripButton();
            this.cbFontSize = new System.Windows.Forms.ToolStripComboBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbInfo1 = new System.Windows.Forms.GroupBox();
            this.tbTitle = new System.Windows.Forms.RichTextBox();
            this.bsModel = new System.Windows.Forms.BindingSource(this.components);
            this.tlpMain.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.gbInfo1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsModel)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.toolStripMain, 0, 0);
            this.tlpMain.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tlpMain.Controls.Add(this.gbInfo1, 0, 1);
            this.tlpMain.Name = "tlpMain";
            // 
            // toolStripMain
            // 
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnBold,
            this.cbFontSize});
            this.toolStripMain.MinimumSize = new System.Drawing.Size(0, 49);
            this.toolStripMain.Name = "toolStripMain";
            // 
            // btnBold
            // 
            this.btnBold.CheckOnClick = true;
            this.btnBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.btnBold, "btnBold");
            this.btnBold.Name = "btnBold";
            this.btnBold.Click += new System.EventHandler(this.btnBold_Click);
            // 
            // cbFontSize
            // 
            this.cbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFontSize.DropDownWidth = 60;
            resources.ApplyResources(this.cbFontSize, "cbFontSize");
            this.cbFontSize.Items.AddRange(new object[] {
            resources.GetString("cbFontSize.Items"),
            resources.GetString("cbFontSize.Items1"),
            resources.GetString("cbFontSize.Items2"),
            resources.GetString("cbFontSize.Items3")});
            this.cbFontSize.Name = "cbFontSize";
            this.cbFontSize.SelectedIndexChanged += new System.EventHandler(this.cbFontSize_SelectedIndexChanged);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.btnOk, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbInfo1
            // 
            this.gbInfo1.Controls.Add(this.tbTitle);
            resources.ApplyResources(this.gbInfo1, "gbInfo1");
            this.gbInfo1.Name = "gbInfo1";
            this.gbInfo1.TabStop = false;
            // 
            // tbTitle
            // 
            this.tbTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbTitle, "tbTitle");
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbBox_KeyDown);
            this.tbTitle.SelectionChanged += new System.EventHandler(this.tbTitle_SelectionChanged);
            // 
            // FrmUsage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUsage";
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.gbInfo1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsModel)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
