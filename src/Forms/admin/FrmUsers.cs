using System;
using System.Windows.Forms;
using JalvaTor.Carnet.util.enums;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;

namespace JalvaTor.Carnet.Forms.admin
{
    /// <summary>
    /// The users of a workstation: the list, and the user form to add or edit one.
    /// </summary>
    public class FrmUsers : Form
    {
        private readonly Arm arm;
        private readonly DataGridView dgvUsers = new DataGridView();

        public FrmUsers(Arm arm)
        {
            this.arm = arm;
            Text = "Пользователи";
            dgvUsers.Dock = DockStyle.Fill;
            dgvUsers.ReadOnly = true;
            dgvUsers.AllowUserToAddRows = false;
            dgvUsers.AutoGenerateColumns = false;
            dgvUsers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvUsers.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Login", HeaderText = "Логин", Width = 200 });
            dgvUsers.CellDoubleClick += (sender, e) => btnEdit_Click(sender, e);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            buttons.Controls.Add(NewButton("Добавить", btnAdd_Click));
            buttons.Controls.Add(NewButton("Изменить", btnEdit_Click));
            Controls.Add(dgvUsers);
            Controls.Add(buttons);
            RefreshList();
        }

        private static Button NewButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, Width = 100 };
            button.Click += click;
            return button;
        }

        private void RefreshList()
        {
            dgvUsers.DataSource = UserProfileManager.Instance.GetUserListByArm(arm);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            FrmUser frmUser = new FrmUser(new UserProfile { Arm = arm }, (uint)UserActionType.Add);
            frmUser.UpdateList += (s, args) => RefreshList();
            frmUser.ShowDialog(this);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (dgvUsers.CurrentRow == null)
            {
                return;
            }
            FrmUser frmUser = new FrmUser((UserProfile)dgvUsers.CurrentRow.DataBoundItem, (uint)UserActionType.UpdatePassword);
            frmUser.ShowDialog(this);
            RefreshList();
        }
    }
}
