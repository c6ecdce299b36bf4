using System;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;

namespace JalvaTor.Carnet.Forms.admin
{
    /// <summary>
    /// Settings of the workstation (the archive folder) and of the current user (certificates
    /// per page).
    /// </summary>
    public partial class FrmSettings : Form
    {
        public delegate void ItemCountChangeEventHandler(object sender, EventArgs e);

        /// <summary>Raised when the number of certificates per page has changed.</summary>
        public event ItemCountChangeEventHandler ItemCountChange;

        public FrmSettings()
        {
            InitializeComponent();
            Arm arm = GlobalContextService.GetCurrentArm();
            UserProfile user = GlobalContextService.GetCurrentUser();
            tbArchivePath.Text = arm.ArmSettings.GetString("ArchiveFilePath");
            nudItemCount.Value = Math.Max(nudItemCount.Minimum, Math.Min(nudItemCount.Maximum, user.UserSettings.ItemCountOnPage));
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = tbArchivePath.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                tbArchivePath.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Stores both settings; an archive folder is required.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbArchivePath.Text.Trim()))
            {
                ErrorMessage.Show("message_error", "error_archive_path_isempty");
                return;
            }
            Arm arm = GlobalContextService.GetCurrentArm();
            UserProfile user = GlobalContextService.GetCurrentUser();
            bool itemCountChanged = user.UserSettings.ItemCountOnPage != (int)nudItemCount.Value;
            try
            {
                arm.ArmSettings.SetValue("ArchiveFilePath", tbArchivePath.Text.Trim());
                ArmManager.Instance.SaveArmSettings(arm);
                user.UserSettings.ItemCountOnPage = (int)nudItemCount.Value;
                UserProfileManager.Instance.SaveUserSettings(user);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog("message_error", ex.Message, ex);
                return;
            }
            if (itemCountChanged && ItemCountChange != null)
            {
                ItemCountChange(this, EventArgs.Empty);
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
