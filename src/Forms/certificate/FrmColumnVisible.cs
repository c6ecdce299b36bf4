using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.messages;

namespace JalvaTor.Carnet.Forms.certificate
{
    /// <summary>
    /// The columns of the certificate list: which are shown and in what order. OK hands them to
    /// the list (at least one shown); the list keeps them in the user's settings when it closes.
    /// </summary>
    public class FrmColumnVisible : Form
    {
        private readonly FrmCertificates owner;

        private TableLayoutPanel tlpMain;
        private CheckedListBox clbColumns;
        private Button btnUp;
        private Button btnDown;
        private Button btnOk;
        private Button btnCancel;

        public FrmColumnVisible(FrmCertificates owner)
        {
            this.owner = owner;
            InitializeComponent();
            clbColumns.DisplayMember = "ColumnDisplayName";
            foreach (FrmCertificates._ColumnVisible column in owner.MainGridColumnVisible)
            {
                clbColumns.Items.Add(column, column.Visible);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        private void MoveSelected(int step)
        {
            int index = clbColumns.SelectedIndex;
            if (index < 0 || index + step < 0 || index + step >= clbColumns.Items.Count)
            {
                return;
            }
            object item = clbColumns.Items[index];
            bool isChecked = clbColumns.GetItemChecked(index);
            clbColumns.Items.RemoveAt(index);
            clbColumns.Items.Insert(index + step, item);
            clbColumns.SetItemChecked(index + step, isChecked);
            clbColumns.SelectedIndex = index + step;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (clbColumns.CheckedItems.Count == 0)
            {
                ErrorMessage.Show("message_warning", "warning_columnvisible_none");
                DialogResult = DialogResult.None;
                return;
            }
            IList<FrmCertificates._ColumnVisible> columns = new List<FrmCertificates._ColumnVisible>();
            for (int i = 0; i < clbColumns.Items.Count; i++)
            {
                FrmCertificates._ColumnVisible column = (FrmCertificates._ColumnVisible)clbColumns.Items[i];
                column.Visible = clbColumns.GetItemChecked(i);
                columns.Add(column);
            }
            owner.MainGridColumnVisible = columns;
            owner.RefreshMainGrid();
            Close();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmColumnVisible));
            this.tlpMain = new TableLayoutPanel();
            this.clbColumns = new CheckedListBox();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.clbColumns, 0, 0);
            this.tlpMain.Controls.Add(this.btnUp, 1, 0);
            this.tlpMain.Controls.Add(this.btnDown, 1, 1);
            this.tlpMain.Controls.Add(this.btnOk, 1, 3);
            this.tlpMain.Controls.Add(this.btnCancel, 1, 4);
            this.tlpMain.SetRowSpan(this.clbColumns, 5);
            this.tlpMain.Name = "tlpMain";
            resources.ApplyResources(this.clbColumns, "clbColumns");
            this.clbColumns.CheckOnClick = true;
            this.clbColumns.Name = "clbColumns";
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            this.btnOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tlpMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmColumnVisible";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
