using System;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.util.helper;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.security;
using JalvaTor.Framework.service;

namespace JalvaTor.Carnet.Forms
{
    /// <summary>
    /// The log-in window of the workstation's users; a user who logs in gets the main window.
    /// The starter stays hidden behind it, so closing it without logging in ends the program.
    /// </summary>
    public partial class FrmLogin : Form
    {
        /// <summary>
        /// When the workstation has no user yet, the login and password given become its first
        /// user.
        /// </summary>
        private readonly bool isHaveUsers;
        private bool loggedIn;

        public FrmLogin(bool isHaveUsers)
        {
            this.isHaveUsers = isHaveUsers;
            InitializeComponent();
            if (!isHaveUsers)
            {
                lbInfo.Text = "Пользователей нет: введённые логин и пароль станут первым пользователем.";
            }
        }

        /// <summary>
        /// Logs the user in on the current workstation, with the user's settings loaded; a wrong
        /// login or password is refused with a message.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return;
            }
            UserProfile user;
            try
            {
                user = Authenticator.Instance.Authenticate(tbLogin.Text.Trim(), tbPassword.Text, arm, !isHaveUsers);
                UserSettingsHelper.InitDefaultUserSettings(user.UserSettings, user);
            }
            catch (AppException ex)
            {
                tbPassword.Text = string.Empty;
                ErrorMessage.Show("message_error", ex.Message);
                return;
            }
            loggedIn = true;
            DialogResult = DialogResult.OK;
            new FrmMainForm().Show();
        }

        private void FrmLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!loggedIn)
            {
                Application.Exit();
            }
        }
    }
}
