/*
 * Main MDI window of the program. It applies the configured culture, reads the current workstation
 * and user from the global context, and enables or disables menu items and navigation buttons by
 * checking each control's Tag string as a permission key. The handlers for the certificate list,
 * search, sync, settings, users and statistics activate an open child of that exact type, or
 * create and wire a new one. On load it opens settings or the certificate list, then either starts
 * registration sync when the key has expired or starts a background version check. Background
 * workers fill search data after an import, show restore progress, sync certificates and check
 * versions, and closing the window closes the session and writes an archive.
 */
namespace JalvaTor.Carnet.Forms
{
    using action;
    using actionForms;
    using admin;
    using admin.synchronization;
    using certificate;
    using events;
    using Framework.action;
    using Framework.exception;
    using Framework.manager;
    using Framework.model;
    using Framework.security;
    using Framework.service;
    using Framework.util;
    using manager;
    using messages;
    using models;
    using reference;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using util.enums;
    using util.exception;
    using util.helper;

    /// <summary>
    /// Child forms are never kept in fields; they are found again through MdiChildren. Permission
    /// state lives in currentUser, which is replaced on load, on settings changes and after a new
    /// Icod is saved.
    /// </summary>
    public class FrmMainForm : Form
    {
        /// <summary>
        /// One static logger shared by every instance of this form.
        /// </summary>
        protected static readonly log4net.ILog log =
            log4net.LogManager.GetLogger(typeof(FrmMainForm));
        /// <summary>
        /// Resources for this form's type, used for the restore dialog filter and the confirmation
        /// texts; created in the constructor after InitializeComponent, so every handler can use
        /// it.
        /// </summary>
        private ResourceManager localRm;

        /// <summary>
        /// Set by InitForm and replaced by the result of InitDefaultUserSettings in Load and
        /// OnReopenCertificatesForm; every permission check reads it.
        /// </summary>
        private UserProfile currentUser;
        /// <summary>
        /// Set by InitForm and OnSavedNewIcod; the sync and version-check workers read it on their
        /// own threads.
        /// </summary>
        private Arm currentArm;

        /// <summary>
        /// Lets background code run SetEnabled on the UI thread through Invoke.
        /// </summary>
        private delegate void SetEnabledDelegate(bool enable);
        public FrmMainForm()
        {
            // Culture must be set before InitializeComponent, because ApplyResources there reads
            // texts for the current UI culture.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();

            // Help file path relative to the program directory; menuUserManual opens it.
            helpProvider1.HelpNamespace = AppDomain.CurrentDomain.BaseDirectory + "Data\\helpCarnet.chm";

            localRm = new ResourceManager(typeof(FrmMainForm));
            // InitForm walks mainMenu and leftNavigatePanel, so it must run after
            // InitializeComponent has created them.
            InitForm();
        }

        #region EVENTS
        #region MENUSTRIP EVENTS
        private void menuPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the navigation button share one path, so a change in
            // btnPrint_Click affects both.
            btnPrint_Click(sender, e);
        }
        #endregion

        #region NAVIGATE BUTTON CLICKED
        /// <summary>
        /// Reuses an open certificate list or creates one wired by InitCertificateListForm, then
        /// opens its search form; unlike btnList_Click it neither maximizes the form nor reloads
        /// the list.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            bool isMdiEdit = IsExistChildForm(typeof(FrmCertificates));
            FrmCertificates form;
            if (isMdiEdit)
            {
                form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
                if (form == null)
                {
                    return;
                }
                this.ActivateMdiChild(form);
            }
            else
            {
                // не найдено ни одной открытой формы
                form = new FrmCertificates();
                InitCertificateListForm(form);
            }
            form.Show();
            form.ShowSearchForm();
           
        }
        #endregion
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Matches the exact runtime type through Equals, so a subclass of the requested type does
        /// not match; returns the first match, or null when there is none.
        /// </summary>
        private Form GetMdiChildForm(Type type)
        {
            IEnumerable<Form> foundform = MdiChildren.Where((form) => form.GetType().Equals(type));
            if (foundform == null || foundform.Count() == 0)
            {
                return null;
            }
            return foundform.First();
        }

        /// <summary>
        /// Uses the same exact-type match as GetMdiChildForm; callers call both, so MdiChildren is
        /// scanned twice for each action.
        /// </summary>
        private bool IsExistChildForm(Type type)
        {
            IEnumerable<Form> foundform = MdiChildren.Where((form) => form.GetType().Equals(type));
            return ((foundform != null) && (foundform.Count() > 0)) ? true : false;
        }

        // init form private methods
        private void InitForm()
        {
            currentArm = GlobalContextService.GetCurrentArm();
            if (currentArm == null)
            {
                log.Error(@"error_current_armundefined");
                MessageBox.Show(@"error_current_armundefined", @"error", MessageBoxButtons.OK);
                Application.Exit();
            }

            currentUser = GlobalContextService.GetCurrentUser();
            if (currentUser == null)
            {
                log.Error(@"error_current_userundefined");
                MessageBox.Show(@"error_current_userundefined", @"error", MessageBoxButtons.OK);
                Application.Exit();
            }

            // Navigation buttons are checked before the menu; controls without a Tag keep the
            // Enabled state set in the designer.
            InitNavigationPanel(currentUser);
            InitMainMenu(currentUser);
        }

        /// <summary>
        /// Looks only at the first control of each page (tableLayoutPanel1 here) and its direct
        /// children; pages without controls are skipped. For example btnSearch, tagged
        /// "frm_search", ends up enabled only when IsPermitted("frm_search") is true, while labels
        /// have no Tag and stay enabled.
        /// </summary>
        private void InitNavigationPanel(UserProfile user)
        {
            foreach (Ascend.Windows.Forms.NavigationPanePage page in leftNavigatePanel.NavigationPages)
            {
                if (page.Controls.Count == 0)
                {
                    continue;
                }
                foreach (Control control in page.Controls[0].Controls)
                {
                    if (control.Tag != null)
                    {
                        // The cast throws InvalidCastException if a Tag holds anything other than
                        // a string.
                        control.Enabled = user.IsPermitted((string)control.Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Covers three levels: top menus, their drop-downs and one level below. For example
        /// menuCreateArchive (Tag "ldb_create_archive") sits under menuArchives under the file
        /// menu, at the third level. The foreach casts every top item to ToolStripMenuItem, so
        /// another kind of top-level item would throw.
        /// </summary>
        private void InitMainMenu(UserProfile user)
        {
            foreach (ToolStripMenuItem menu in mainMenu.Items)
            {
                if (menu.Tag != null)
                {
                    menu.Enabled = user.IsPermitted((string)menu.Tag);
                }
                foreach (ToolStripItem item in menu.DropDownItems)
                {
                    // Separators fail this type test and are skipped together with anything below
                    // them.
                    if (item is ToolStripMenuItem)
                    {
                        if (item.Tag != null)
                        {
                            item.Enabled = user.IsPermitted((string)item.Tag);
                        }

                        foreach (ToolStripItem subItem in ((ToolStripMenuItem)item).DropDownItems)
                        {
                            // Untagged sub-items such as modifyArmToolStripMenuItem stay enabled
                            // whatever the user's rights.
                            if (subItem is ToolStripMenuItem && (subItem.Tag != null))
                            {
                                subItem.Enabled = user.IsPermitted((string)subItem.Tag);
                            }
                        }
                    }
                }
            }
        }

        // event handling

        private void listToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards to the navigation button handler with fresh EventArgs.
            btnList_Click(sender, new EventArgs());
        }

        private void menuGoodsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Creates a new list on every click; no open instance is looked up, so repeated clicks
            // open several windows.
            FrmCountryList form = new FrmCountryList
            {
                MdiParent = this
            };

            form.Show();
        }





        private void FrmMainForm_Load(object sender, EventArgs e)
        {
            // The refreshed profile replaces currentUser before the permission check below.
            currentUser =
                    UserSettingsHelper.InitDefaultUserSettings(currentUser.UserSettings, currentUser);

            if (currentUser.IsPermitted("frm_certificates"))
            {
                try
                {                
                    // Without an archive path the settings window is shown as a modal dialog owned
                    // by this form, and Load waits here until it closes.
                    if (String.IsNullOrEmpty(ArmSettingsHelper.ArchiveFilePath))
                    {
                        FrmSettings formSettings = new FrmSettings() { WindowState = FormWindowState.Maximized };                   
                        formSettings.ShowDialog(this);
                  
                    }
                    else
                    {
                        FrmCertificates form = new FrmCertificates();
                        InitCertificateListForm(form);
                        form.WindowState = FormWindowState.Maximized;
                        form.Show();
                    }
                }
                catch (Exception ex)
                {                
                    throw ex;
                }
            }

            // EndOfDay moves the expiry to the end of its day, so the key stays valid for that
            // whole day. With an expiry at 10:00 on some day, at 18:00 that day the end of day is
            // still later and the version check runs; on the next day the comparison is negative
            // and registration sync opens.
            if (DateUtil.EndOfDay(currentArm.ArmIcod.IcodInfo.keyExpiration).CompareTo(DateTime.Now) < 0)
            {
                // Registration mode; SavedNewIcod leads to OnSavedNewIcod, which authenticates
                // again and reapplies permissions.
                FrmSynchronization formSync = new FrmSynchronization((uint)SynchronizationType.Registration);
                formSync.MdiParent = this;
                formSync.WindowState = FormWindowState.Maximized;
                formSync.SavedNewIcod += new FrmSynchronization.SavedNewIcodEventHandler(OnSavedNewIcod);
                formSync.Show();
            }
            else
            {
                // The version check runs only while the key is still valid. Load can run more than
                // once (after a restore); a check still running is not
                // started again.
                if (!bwCheckVersion.IsBusy)
                {
                    bwCheckVersion.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Opens a new holder list for the Sender type on each click; a failure while creating or
        /// showing it is logged and shown instead of leaving the handler.
        /// </summary>
        private void menuHolders_Click(object sender, EventArgs e)
        {
            try
            {
                FrmHolderList frm =
                    new FrmHolderList((uint)CounterpartType.Sender)
                    {
                        MdiParent = this
                    };
                frm.Show();
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog(@"ошибка при открытии справочника держатели", ex);
            }
        }

        /// <summary>
        /// Opens a new list for the Recipient type on each click, without a try block.
        /// </summary>
        private void menuCustomer_Click(object sender, EventArgs e)
        {
            FrmRepresentativeList frm =
                new FrmRepresentativeList((uint)CounterpartType.Recipient) { MdiParent = this };
            frm.Show();
        }

        private void menuFillContragentListToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets both formatting culture and UI culture, on the calling thread only; an unknown
        /// culture name makes the CultureInfo constructor throw.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        private void menuPackagesToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void menuSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards to the search button handler.
            btnSearch_Click(sender, e);
        }

        /// <summary>
        /// Import is allowed only while the certificate table for the current workstation is empty;
        /// otherwise a warning is shown and nothing is opened. The import dialog is modal, and its
        /// finished event is handled by OnImoportFromCbdFinished.
        /// </summary>
        private void menuImportFromCdbToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CertificateListAction caction = new CertificateListAction();
            if (!caction.IsEmptyCertificateTable(GlobalContextService.GetCurrentArm()))
            {
                ErrorMessage.Show(@"message_warning", @"warning_databaseisnotempty");
                return;
            }

            FrmImportDataFromCdb frmImport = new FrmImportDataFromCdb();
            frmImport.ImoportFromCbdFinished +=
                new FrmImportDataFromCdb.ImoportFromCbdFinishedEventHandler(OnImoportFromCbdFinished);
            frmImport.ShowDialog();
        }

        private void OnImoportFromCbdFinished(object sender, RestoreFromCbdFinishedEventArgs e)
        {
            // The certificate list is opened or refreshed first, whether or not any certificates
            // came back.
            btnList_Click(sender, new EventArgs());
            // Only an exact List<Certificate> goes on, since the worker casts its argument to that
            // type; null or any other collection type ends here.
            if ((e.Certificates == null)
                || (e.Certificates.GetType() != typeof(List<Certificate>)))
            {
                return;
            }

            // RunWorkerAsync throws InvalidOperationException if backgroundWorker is still busy
            // from an earlier import.
            backgroundWorker.RunWorkerAsync(e.Certificates);
        }

        /// <summary>
        /// Reuses an open sync form or creates one in Register mode wired to OnSavedNewIcod;
        /// maximize and show apply in both cases.
        /// </summary>
        private void menuSyncToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isMdiEdit = IsExistChildForm(typeof(FrmSynchronization));
            FrmSynchronization form;
            if (isMdiEdit)
            {
                form = (FrmSynchronization)GetMdiChildForm(typeof(FrmSynchronization));
                if (form == null)
                {
                    return;
                }
                this.ActivateMdiChild(form);
            }
            else
            {
                // не найдено ни одной открытой формы
                form = new FrmSynchronization((uint)SynchronizationType.Register);
                form.MdiParent = this;
                form.SavedNewIcod += new FrmSynchronization.SavedNewIcodEventHandler(OnSavedNewIcod);
            }
            form.WindowState = FormWindowState.Maximized;
            form.Show();
        }

        /// <summary>
        /// Does nothing while no certificate list is open; otherwise activates it and forwards to
        /// its own edit handler. View and print follow the same pattern.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            bool isMdiSearch = IsExistChildForm(typeof(FrmCertificates));
            if (!isMdiSearch)
            {
                return;
            }
            FrmCertificates mdi_childSearch = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (mdi_childSearch == null)
            {
                return;
            }
            this.ActivateMdiChild(mdi_childSearch);
            mdi_childSearch.btnEditWe_Click(sender, new EventArgs());
        }

        private void menuEditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnEdit_Click(sender, new EventArgs());
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            bool isMdiSearch = IsExistChildForm(typeof(FrmCertificates));
            if (!isMdiSearch)
            {
                return;
            }
            FrmCertificates mdi_childSearch = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (mdi_childSearch == null)
            {
                return;
            }
            this.ActivateMdiChild(mdi_childSearch);
            mdi_childSearch.btnViewWe_Click(sender, new EventArgs());
        }

        private void menuViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnView_Click(sender, new EventArgs());
        }

        /// <summary>
        /// An open list is reloaded through GetAllCertificateList before it is activated; a new
        /// list is only wired and shown here.
        /// </summary>
        private void btnList_Click(object sender, EventArgs e)
        {
            bool isMdiSearch = IsExistChildForm(typeof(FrmCertificates));
            FrmCertificates form;
            if (isMdiSearch)
            {
                form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
                if (form == null)
                {
                    return;
                }
                form.GetAllCertificateList();
                this.ActivateMdiChild(form);
            }
            else
            {
                // не найдено ни одной открытой формы
                form = new FrmCertificates();
                InitCertificateListForm(form);
            }
            form.WindowState = FormWindowState.Maximized;
            form.Show();
        }


        private void menuExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on open forms, so the archive in
            // ArchiveBeforeFinish is still written.
            Application.Exit();
        }

        private void FrmMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the main window ends the whole application, including any other top-level
            // windows.
            Application.Exit();
        }

        /// <summary>
        /// The ItemCountChange handler is attached only when the settings form is created, so a
        /// reused form is not subscribed a second time.
        /// </summary>
        private void menuSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isSettingsOpened = IsExistChildForm(typeof(FrmSettings));
            FrmSettings form;
            if (isSettingsOpened)
            {
                form = (FrmSettings)GetMdiChildForm(typeof(FrmSettings));
                if (form == null)
                {
                    return;
                }
                this.ActivateMdiChild(form);
            }
            else
            {
                // не найдено ни одной открытой формы
                form = new FrmSettings();
                form.MdiParent = this;
                form.ItemCountChange += new FrmSettings.ItemCountChangeEventHandler(OnReopenCertificatesForm);
            }
            form.WindowState = FormWindowState.Maximized;
            form.Show();
        }

        /// <summary>
        /// The users form gets currentArm at creation; unlike most admin forms it is not maximized.
        /// </summary>
        private void menuUsersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isMdiEdit = IsExistChildForm(typeof(FrmUsers));
            FrmUsers form;
            if (isMdiEdit)
            {
                form = (FrmUsers)GetMdiChildForm(typeof(FrmUsers));
                if (form == null)
                {
                    return;
                }
                this.ActivateMdiChild(form);
            }
            else
            {
                // не найдено ни одной открытой формы
                form =
                    new FrmUsers(currentArm){ MdiParent = this };
            }
            form.Show();
        }

        private void menuFillGoodsListToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            bool isMdiSearch = IsExistChildForm(typeof(FrmCertificates));
            if (!isMdiSearch)
            {
                return;
            }
            FrmCertificates mdi_childSearch = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (mdi_childSearch == null)
            {
                return;
            }
            this.ActivateMdiChild(mdi_childSearch);
            mdi_childSearch.btnPrint_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Unlike edit, view and print, this opens a certificate list when none exists, then
        /// forwards the original arguments to its column handler. Both the navigation button and
        /// the admin menu item route here.
        /// </summary>
        private void btnColumnsVisible_Click(object sender, EventArgs e)
        {
            bool isMdiSearch = IsExistChildForm(typeof(FrmCertificates));
            FrmCertificates form;
            if (isMdiSearch)
            {
                form = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
                if (form == null)
                {
                    return;
                }
                this.ActivateMdiChild(form);
            }
            else
            {
                // не найдено ни одной открытой формы
                form = new FrmCertificates();
                InitCertificateListForm(form);
            }
            form.WindowState = FormWindowState.Maximized;
            form.Show();
            form.btnColumnVisible_Click(sender, e);
        }

        /// <summary>
        /// Opens the current user in password-update mode as a modal dialog owned by this form.
        /// </summary>
        private void menuChangePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmUser frmUser = new FrmUser(currentUser, (uint)UserActionType.UpdatePassword);
            frmUser.Owner = this;
            frmUser.ShowDialog();
        }
        // emulate modal form
        public void OnEmulateModalFormStart(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;// чтобы заголовок бВЫл показан
            Application.DoEvents();
            mainMenu.Enabled = false;
            leftNavigatePanel.Enabled = false;
        }

        /// <summary>
        /// Re-enables both areas. No counter is kept, so a single End undoes any number of Starts.
        /// </summary>
        public void OnEmulateModalFormEnd(object sender, EventArgs e)
        {
            mainMenu.Enabled = true;
            leftNavigatePanel.Enabled = true;
        }

        /// <summary>
        /// Re-reads the workstation after a new Icod is saved. Authentication is repeated with the
        /// stored login and password against it, then InitForm reloads workstation and user and
        /// reapplies every permission. A failure is only logged, and the enabled controls stay as
        /// they were.
        /// </summary>
        public void OnSavedNewIcod(object sender, EventArgs e)
        {
            currentArm = GlobalContextService.GetCurrentArm();
            if (currentArm == null)
            {
                log.Error(@"error_current_armundefined");
                MessageBox.Show(@"error_current_armundefined", @"error", MessageBoxButtons.OK);
                return;
            }
            try
            {
                Authenticator authenticator  = Authenticator.Instance;
                authenticator.Authenticate(
                    currentUser.Login,
                    currentUser.Password,
                    currentArm,
                    false);
                InitForm();
            }
            catch (Exception ex)
            {
                log.Error(@"error_update_user_permissions", ex);
            }
        }
        #endregion

        /// <summary>
        /// Sets the MDI parent and subscribes three events; call it exactly once per new list,
        /// because each call adds the handlers again.
        /// </summary>
        private void InitCertificateListForm(FrmCertificates form)
        {
            form.MdiParent = this;
            form.EmulateModalFormStart += new FrmCertificates.EmulateModalFormStartEventHandler(OnEmulateModalFormStart);
            form.EmulateModalFormEnd += new FrmCertificates.EmulateModalFormEndEventHandler(OnEmulateModalFormEnd);
            form.SyncCertificate += new FrmCertificates.SyncCertificateEventHandler(OnSyncCertificate);
        }

        private void modifyArmToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void ChildFormsMaximumSizeChanged()
        {
        }

        private void ChildFormsClose()
        {
            // MdiChildren returns a fresh array, so closing forms inside this loop does not
            // disturb the iteration.
            // The certificate list is not reopened here: the restore that closes every form runs
            // Load itself once the database is replaced.
            foreach (Form frm in this.MdiChildren)
            {
                frm.Close();
            }
        }

        private void menuCreateArchiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The folder picker starts at the computer root; the archive goes into the chosen
            // folder, and both exception kinds are logged and shown with the same key.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    ArchiveManager amgr = ArchiveManager.Instance;
                    amgr.CreateArchive(folderBrowserDialog.SelectedPath,
                         Program.appSettings.AppType);
                }
                catch (AppException aex)
                {
                    ErrorMessage.ShowAndLog(@"error_create_archive", aex);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog(@"error_create_archive", ex);
                }
            }
        }

        /// <summary>
        /// Restore is allowed only while the certificate table is empty. Order matters: children
        /// are closed, DoEvents lets them finish closing, the progress worker starts, the restore
        /// runs on the UI thread, and Load runs again to reopen the list and repeat the key check.
        /// </summary>
        private void menuRestoreFromArchiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CertificateListAction caction = new CertificateListAction();
            if (!caction.IsEmptyCertificateTable(GlobalContextService.GetCurrentArm()))
            {
                ErrorMessage.Show(@"message_warning", @"warning_databaseisnotempty");
                return;
            }

            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The file filter text comes from this form's resources.
            openFileDialog.Filter = localRm.GetString(@"label_opendialog_zip_file");
            openFileDialog.InitialDirectory = ArmSettingsHelper.ArchiveFilePath;
            openFileDialog.CheckPathExists = true;
            openFileDialog.CheckFileExists = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    ChildFormsClose();

                    Application.DoEvents();

                    // The argument is the resource key that bwRestoreArchive_DoWork passes to
                    // FrmProgress as its label.
                    bwRestoreArchive.RunWorkerAsync(@"label_restore_from_archive");

                    ArchiveManager amgr = ArchiveManager.Instance;
                    amgr.RestoreFromArchive(openFileDialog.FileName);
                   
                    this.FrmMainForm_Load(this, new EventArgs());

                    // CancelAsync only sets CancellationPending on the worker that FrmProgress
                    // received; the finally block sets it again on both success and failure.
                    bwRestoreArchive.CancelAsync();
                }
                catch (AppException aex)
                {
                    ErrorMessage.ShowAndLog(@"error_restore_archive", aex);
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog(@"error_restore_archive", ex);
                }
                finally
                {
                    bwRestoreArchive.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Reuses an open statistics form or creates one; MDI parent and maximized state are set on
        /// both paths.
        /// </summary>
        private void menuStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool isMdiEdit = IsExistChildForm(typeof(FrmCertificateStat));
            FrmCertificateStat form;
            if (isMdiEdit)
            {
                form = (FrmCertificateStat)GetMdiChildForm(typeof(FrmCertificateStat));
                if (form == null)
                {
                    return;
                }
                this.ActivateMdiChild(form);
            }
            else
            {
                // не найдено ни одной открытой формы
                form = new FrmCertificateStat();
            }
            form.MdiParent = this;
            form.WindowState = FormWindowState.Maximized;
            try
            {                
                form.Show();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs on a worker thread. Invoke waits until the UI thread has disabled search, so search
        /// stays off while FillSearchCertificate fills its data. Exceptions are caught here, so the
        /// completed handler always runs and turns search back on.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CertificateManager cm = new CertificateManager();
            List<Certificate> certIdxs = (List<Certificate>)e.Argument;
            SetEnabledDelegate setter = new SetEnabledDelegate(this.SetEnabled);
            this.Invoke(setter, new object[] { false });

            try
            {
                cm.FillSearchCertificate(certIdxs);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(@"error_background_searchcertificate_fill", ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog(@"error_background_searchcertificate_fill", ex);
            }
        }
        /// <summary>
        /// Touches only the search button and the search menu item.
        /// </summary>
        private void SetEnabled(bool enable)
        {
            btnSearch.Enabled = enable;
            menuSearchToolStripMenuItem.Enabled = enable;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Re-enables search whether the fill succeeded or failed.
            SetEnabledDelegate setter = new SetEnabledDelegate(this.SetEnabled);
            this.Invoke(setter, new object[] { true });
        }

        /// <summary>
        /// After an OK confirmation, deletes certificates for the current workstation with the end
        /// of today as the date passed in. Errors are shown in a message box, and an open
        /// certificate list is still reloaded afterwards.
        /// </summary>
        private void cleanCertificateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show(localRm.GetString("label_cleandb_certificates"),
                localRm.GetString("message_warning"),
                MessageBoxButtons.OKCancel);

            if (dr == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                CertificateListAction catlist = new CertificateListAction();
                catlist.DeleteCertificates(GlobalContextService.GetCurrentArm(), DateUtil.EndOfDay(DateTime.Now));
            }
            catch (AppException aex)
            {
                MessageBox.Show(this, aex.Message, @"message_error", MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, @"message_error", MessageBoxButtons.OK);
            }

            FrmCertificates childForm = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (childForm == null)
            {
                return;
            }
            childForm.GetAllCertificateList();
        }

        /// <summary>
        /// The worker thread stays inside ShowDialog until FrmProgress closes, while the restore
        /// itself runs on the UI thread.
        /// </summary>
        private void bwRestoreArchive_DoWork(object sender, DoWorkEventArgs e)
        {
            FrmProgress frm = new FrmProgress((BackgroundWorker)sender, (string)e.Argument);
            frm.ShowDialog();
        }

        /// <summary>
        /// After confirmation, deletes certificates, then clears user profiles, workstations and
        /// Belmevel records. An AppException is shown, and the application keeps running. On
        /// success the session is closed and Environment.Exit ends the process at once, which skips
        /// FormClosing, so no archive is written on that exit.
        /// </summary>
        private void fullCleanDBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show(localRm.GetString("label_fullcleandb"),
                localRm.GetString("message_warning"),
                MessageBoxButtons.OKCancel);

            if (dr == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                CertificateListAction catlist = new CertificateListAction();
                catlist.DeleteCertificates(GlobalContextService.GetCurrentArm(), DateUtil.EndOfDay(DateTime.Now));

                UserProfileListAction uplist = new UserProfileListAction();
                uplist.Clear();
                ArmListAction alist = new ArmListAction();
                alist.Clear();
                BelmevelListAction tlist = new BelmevelListAction();
                tlist.Clear();
            }
            catch (AppException aex)
            {
                ErrorMessage.ShowAndLog(aex.Message, aex);
                return;
            }

            NHibernateSessionManager.Instance.CloseSession();
            System.Environment.Exit(-1);           
        }

        private void menuAboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmAbout frmAbout = new FrmAbout();
            frmAbout.ShowDialog();
        }

        /// <summary>
        /// Acts only while a certificate list is open: it closes the list, reloads user settings
        /// and opens a new maximized list if the user still has "frm_certificates". With no list
        /// open, even the settings are not reloaded.
        /// </summary>
        private void OnReopenCertificatesForm(object sender, EventArgs e)
        {
            FrmCertificates childForm = (FrmCertificates)GetMdiChildForm(typeof(FrmCertificates));
            if (childForm != null)
            {
                childForm.Close();
                currentUser =
                   UserSettingsHelper.InitDefaultUserSettings(currentUser.UserSettings, currentUser);
                if (currentUser.IsPermitted("frm_certificates"))
                {
                    FrmCertificates form = new FrmCertificates();
                    InitCertificateListForm(form);                    
                    form.WindowState = FormWindowState.Maximized;
                    form.Show();
                }
            }
        }

        /// <summary>
        /// Lets the user pick an .xsd file, starting in the program directory. The schema is looked
        /// up by file name alone, the whole file is read and encrypted, and then a new record is
        /// created or the stored content is replaced.
        /// </summary>
        private void loadXsdSchemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath));
            OpenFileDialog openFileDialog = new OpenFileDialog() { Title = "Select xsd scheme", Filter = "Xsd scheme|*.xsd", InitialDirectory = dir.FullName };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {                    
                    FileInfo fi = new FileInfo(openFileDialog.FileName);
                    if (!fi.Exists)
                    {
                        return;
                    }
                    IXsdSchemaManager xsdMng = new XsdSchemaManager();
                    // Only the name is compared, so a file with the same name taken from another
                    // folder overwrites the stored schema.
                    XsdSchema xsd = xsdMng.GetXsdSchemaByFileName(fi.Name);
                    byte[] content;
                    using (FileStream fs = new FileStream(fi.DirectoryName + "\\" + fi.Name, FileMode.Open, FileAccess.Read))
                    {
                        content = new byte[fs.Length];
                        fs.Read(content, 0, content.Length);
                    }
                    // Only the encrypted bytes are stored, never the plain file content.
                    byte[] encryptContent = AESDecryptor.Encrypt(content);
                    if (xsd == null)
                    {
                        xsd = new XsdSchema();
                        xsd.FileContent = new byte[encryptContent.Length];
                        xsd.FileContent = encryptContent;
                        xsd.FileName = fi.Name;
                        xsd = xsdMng.createModel(xsd);                       
                    }
                    else
                    {
                        xsd.FileContent = new byte[encryptContent.Length];
                        xsd.FileContent = encryptContent;
                        xsd = xsdMng.updateModel(xsd);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage.ShowAndLog("error_load_xsd", ex);
                }
            }
        }

        /// <summary>
        /// Runs on every close of the main form. Without a configured path it falls back to a
        /// "backup" folder under the program directory and creates it. The file name is built from
        /// the application type, the three-digit Belmevel index and the two-digit workstation index:
        /// type A, Belmevel 7 and workstation 3 give "A_007_03.zip".
        /// </summary>
        private void ArchiveBeforeFinish()
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
            {
                ErrorMessage.Show(@"message_error", @"error_current_armundefined");
                return;
            }

            try
            {
                string archivepath = ArmSettingsHelper.ArchiveFilePath;
                if (String.IsNullOrEmpty(archivepath))
                {
                    archivepath = AppDomain.CurrentDomain.BaseDirectory + "backup";
                    DirectoryInfo di = new DirectoryInfo(archivepath);
                    if (!di.Exists)
                    {
                        di.Create();
                    }
                }

                ArchiveManager amgr = ArchiveManager.Instance;
                amgr.CreateArchive(archivepath,
                     Program.appSettings.AppType + "_" + arm.Belmevel.Idx.ToString("000") + "_" + arm.Idx.ToString("00") + ".zip");
            }
            catch (AppException aex)
            {
                ErrorMessage.ShowAndLog(aex.Message, aex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog(@"error_archive_beforefinish", ex);
            }
        }

        private void FrmMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The NHibernate session is closed before the archive is created.
            NHibernateSessionManager.Instance.CloseSession();
            ArchiveBeforeFinish();
        }


        /// <summary>
        /// Raised by a certificate list; RunWorkerAsync throws InvalidOperationException if a sync
        /// is still running.
        /// </summary>
        private void OnSyncCertificate(object sender, EventArgs e)
        {
            syncWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread using currentArm. It only syncs when unsynced certificates
        /// exist; an AppException from the sync leads to a warning that counts again what is left.
        /// </summary>
        private void syncWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (CertificateManager.Instance.IsExistsUnsync(currentArm))
            {
                SynchronizationManager syncMan = new SynchronizationManager(currentArm);
                try
                {
                    syncMan.DoSyncCertificate(CertificateManager.Instance.GetUnsyncCertificates(currentArm));
                }
                catch (AppException ae)
                {
                    UnsyncWarningMessage(ae);
                }
            }
        }

        /// <summary>
        /// Warns only if unsynced records remain after the failure. The count fills the resource
        /// text's placeholder, and the listing of the certificates follows after a newline.
        /// </summary>
        private void UnsyncWarningMessage(AppException ae)
        {
            ICertificateManager cm = new CertificateManager();
            if (cm.IsExistsUnsync(currentArm))
            {
                int? recCount = cm.GetUnsyncCount(currentArm);

                ErrorMessage.ShowAndLog("message_warning",
                    String.Format(GlobalContextService.GetGlobalResourseManager().GetString("warning_exists_unsync"), recCount)
                    + " \n" + cm.GetUnsyncCertificatesToString(currentArm), ae);
            }
        }



        private void menuUserManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the compiled help file whose path was set in the constructor.
            Help.ShowHelp(this, helpProvider1.HelpNamespace);
        }

        /// <summary>
        /// Runs on a worker thread. If AppSyncNewVersion derives from AppException, its clause must
        /// stay first; its message is used as a resource key and formatted with the new version.
        /// Any other AppException is only logged.
        /// </summary>
        private void bwCheckVersion_DoWork(object sender, DoWorkEventArgs e)
        {
            SynchronizationManager syncMan = new SynchronizationManager(currentArm);
            try
            {
                syncMan.CheckVersion();
            }
            catch (AppSyncNewVersion ae)
            {
                ErrorMessage.Show("message_warning", String.Format(GlobalContextService.GetGlobalResourseManager().GetString(ae.Message), ae.NewVerion));
            }
            catch (AppException ae)
            {
                log.Error(ae.Message, ae);                
            }
        }

        private void menuUsage_Click(object sender, EventArgs e)
        {
            // Opens a new usage list in edit mode on each click.
            FrmUsageList frm =
                 new FrmUsageList((uint)FormActionMode.EDIT) { MdiParent = this };
            frm.Show();
        }

        /// <summary>
        /// Designer dispose pattern: the components container is disposed only when called through
        /// Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem certificateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuChangePasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuExitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSearchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuEditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuPrintToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuAdminToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuUsersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSyncToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuStatisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuUserManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuAboutToolStripMenuItem;
        /// <summary>
        /// Its first page holds tableLayoutPanel1, the only container that InitNavigationPanel
        /// inspects.
        /// </summary>
        private Ascend.Windows.Forms.NavigationPane leftNavigatePanel;
        private Ascend.Windows.Forms.NavigationPanePage navigationPanePage1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lbSearch;
        private System.Windows.Forms.Label lbEdit;
        private System.Windows.Forms.Label lbPrint;
        private System.Windows.Forms.Label lbView;
        private System.Windows.Forms.Label lbList;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnList;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnView;
        private System.Windows.Forms.ToolStripMenuItem menuWindowsToolStripMenuItem;
        public System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnColumnsVisible;
        private System.Windows.Forms.Label lbColumnsVisible;
        private System.Windows.Forms.ToolStripMenuItem menuArchives;
        private System.Windows.Forms.ToolStripMenuItem menuCreateArchiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuRestoreFromArchiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuImportFromCdbToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuReferences;
        private System.Windows.Forms.ToolStripMenuItem menuHolders;
        private System.Windows.Forms.ToolStripMenuItem menuRepresentative;
        private System.Windows.Forms.ToolStripMenuItem menuGoodsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuPackagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuFillReferences;
        private System.Windows.Forms.ToolStripMenuItem menuFillContragentListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuFillGoodsListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuColumnsVisibleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modifyArmToolStripMenuItem;
        /// <summary>
        /// Fills search data after an import; supports cancellation, but DoWork never checks for
        /// it.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.ToolStripMenuItem cleanCertificateToolStripMenuItem;
        /// <summary>
        /// Carries only the progress dialog during a restore; the restore itself runs on the UI
        /// thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwRestoreArchive;
        private System.Windows.Forms.ToolStripMenuItem fullCleanDBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadXsdSchemeToolStripMenuItem;
        /// <summary>
        /// Syncs unsynced certificates when a certificate list raises SyncCertificate.
        /// </summary>
        private System.ComponentModel.BackgroundWorker syncWorker;
        private System.Windows.Forms.HelpProvider helpProvider1;
        /// <summary>
        /// Checks for a newer version from Load while the key is still valid.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwCheckVersion;
        private System.Windows.Forms.ToolStripMenuItem menuUsage;

        /// <summary>
        /// Designer setup. The Tag strings set here are the permission keys that
        /// InitNavigationPanel and InitMainMenu pass to IsPermitted, and items without a Tag stay
        /// enabled. The Windows menu is the MDI window list, and Load, FormClosing and FormClosed
        /// are wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMainForm));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuChangePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuArchives = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCreateArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRestoreFromArchiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImportFromCdbToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyArmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuReferences = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHolders = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRepresentative = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGoodsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPackagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUsage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFillReferences = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFillContragentListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFillGoodsListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanCertificateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fullCleanDBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadXsdSchemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.certificateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAdminToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUsersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuColumnsVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUserManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWindowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftNavigatePanel = new Ascend.Windows.Forms.NavigationPane();
            this.navigationPanePage1 = new Ascend.Windows.Forms.NavigationPanePage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnColumnsVisible = new System.Windows.Forms.Button();
            this.lbColumnsVisible = new System.Windows.Forms.Label();
            this.btnList = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.lbList = new System.Windows.Forms.Label();
            this.lbPrint = new System.Windows.Forms.Label();
            this.lbView = new System.Windows.Forms.Label();
            this.lbEdit = new System.Windows.Forms.Label();
            this.lbSearch = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.bwRestoreArchive = new System.ComponentModel.BackgroundWorker();
            this.syncWorker = new System.ComponentModel.BackgroundWorker();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.bwCheckVersion = new System.ComponentModel.BackgroundWorker();
            this.mainMenu.SuspendLayout();
            this.leftNavigatePanel.SuspendLayout();
            this.navigationPanePage1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.certificateToolStripMenuItem,
            this.menuAdminToolStripMenuItem,
            this.menuHelpToolStripMenuItem,
            this.menuWindowsToolStripMenuItem});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.MdiWindowListItem = this.menuWindowsToolStripMenuItem;
            this.mainMenu.Name = "mainMenu";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuChangePasswordToolStripMenuItem,
            this.toolStripSeparator1,
            this.menuArchives,
            this.toolStripSeparator2,
            this.menuReferences,
            this.toolStripSeparator3,
            this.menuFillReferences,
            this.toolStripSeparator4,
            this.menuExitToolStripMenuItem,
            this.cleanCertificateToolStripMenuItem,
            this.fullCleanDBToolStripMenuItem,
            this.loadXsdSchemeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // menuChangePasswordToolStripMenuItem
            // 
            this.menuChangePasswordToolStripMenuItem.Name = "menuChangePasswordToolStripMenuItem";
            resources.ApplyResources(this.menuChangePasswordToolStripMenuItem, "menuChangePasswordToolStripMenuItem");
            this.menuChangePasswordToolStripMenuItem.Tag = "change_password";
            this.menuChangePasswordToolStripMenuItem.Click += new System.EventHandler(this.menuChangePasswordToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuArchives
            // 
            this.menuArchives.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCreateArchiveToolStripMenuItem,
            this.menuRestoreFromArchiveToolStripMenuItem,
            this.menuImportFromCdbToolStripMenuItem,
            this.modifyArmToolStripMenuItem});
            this.menuArchives.Name = "menuArchives";
            resources.ApplyResources(this.menuArchives, "menuArchives");
            // 
            // menuCreateArchiveToolStripMenuItem
            // 
            this.menuCreateArchiveToolStripMenuItem.Name = "menuCreateArchiveToolStripMenuItem";
            resources.ApplyResources(this.menuCreateArchiveToolStripMenuItem, "menuCreateArchiveToolStripMenuItem");
            this.menuCreateArchiveToolStripMenuItem.Tag = "ldb_create_archive";
            this.menuCreateArchiveToolStripMenuItem.Click += new System.EventHandler(this.menuCreateArchiveToolStripMenuItem_Click);
            // 
            // menuRestoreFromArchiveToolStripMenuItem
            // 
            this.menuRestoreFromArchiveToolStripMenuItem.Name = "menuRestoreFromArchiveToolStripMenuItem";
            resources.ApplyResources(this.menuRestoreFromArchiveToolStripMenuItem, "menuRestoreFromArchiveToolStripMenuItem");
            this.menuRestoreFromArchiveToolStripMenuItem.Tag = "ldb_restore_from_archive";
            this.menuRestoreFromArchiveToolStripMenuItem.Click += new System.EventHandler(this.menuRestoreFromArchiveToolStripMenuItem_Click);
            // 
            // menuImportFromCdbToolStripMenuItem
            // 
            this.menuImportFromCdbToolStripMenuItem.Name = "menuImportFromCdbToolStripMenuItem";
            resources.ApplyResources(this.menuImportFromCdbToolStripMenuItem, "menuImportFromCdbToolStripMenuItem");
            this.menuImportFromCdbToolStripMenuItem.Tag = "cdb_import";
            this.menuImportFromCdbToolStripMenuItem.Click += new System.EventHandler(this.menuImportFromCdbToolStripMenuItem_Click);
            // 
            // modifyArmToolStripMenuItem
            // 
            this.modifyArmToolStripMenuItem.Name = "modifyArmToolStripMenuItem";
            resources.ApplyResources(this.modifyArmToolStripMenuItem, "modifyArmToolStripMenuItem");
            this.modifyArmToolStripMenuItem.Click += new System.EventHandler(this.modifyArmToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuReferences
            // 
            this.menuReferences.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHolders,
            this.menuRepresentative,
            this.menuGoodsToolStripMenuItem,
            this.menuPackagesToolStripMenuItem,
            this.menuUsage});
            this.menuReferences.Name = "menuReferences";
            resources.ApplyResources(this.menuReferences, "menuReferences");
            // 
            // menuHolders
            // 
            this.menuHolders.Name = "menuHolders";
            resources.ApplyResources(this.menuHolders, "menuHolders");
            this.menuHolders.Tag = "sender_exporter";
            this.menuHolders.Click += new System.EventHandler(this.menuHolders_Click);
            // 
            // menuRepresentative
            // 
            this.menuRepresentative.Name = "menuRepresentative";
            resources.ApplyResources(this.menuRepresentative, "menuRepresentative");
            this.menuRepresentative.Tag = "recipient_importer";
            this.menuRepresentative.Click += new System.EventHandler(this.menuCustomer_Click);
            // 
            // menuGoodsToolStripMenuItem
            // 
            this.menuGoodsToolStripMenuItem.Name = "menuGoodsToolStripMenuItem";
            resources.ApplyResources(this.menuGoodsToolStripMenuItem, "menuGoodsToolStripMenuItem");
            this.menuGoodsToolStripMenuItem.Tag = "goods_list";
            this.menuGoodsToolStripMenuItem.Click += new System.EventHandler(this.menuGoodsToolStripMenuItem_Click);
            // 
            // menuPackagesToolStripMenuItem
            // 
            this.menuPackagesToolStripMenuItem.Name = "menuPackagesToolStripMenuItem";
            resources.ApplyResources(this.menuPackagesToolStripMenuItem, "menuPackagesToolStripMenuItem");
            this.menuPackagesToolStripMenuItem.Tag = "packages_list";
            this.menuPackagesToolStripMenuItem.Click += new System.EventHandler(this.menuPackagesToolStripMenuItem_Click);
            // 
            // menuUsage
            // 
            this.menuUsage.Name = "menuUsage";
            resources.ApplyResources(this.menuUsage, "menuUsage");
            this.menuUsage.Click += new System.EventHandler(this.menuUsage_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuFillReferences
            // 
            this.menuFillReferences.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFillContragentListToolStripMenuItem,
            this.menuFillGoodsListToolStripMenuItem});
            this.menuFillReferences.Name = "menuFillReferences";
            resources.ApplyResources(this.menuFillReferences, "menuFillReferences");
            // 
            // menuFillContragentListToolStripMenuItem
            // 
            this.menuFillContragentListToolStripMenuItem.Name = "menuFillContragentListToolStripMenuItem";
            resources.ApplyResources(this.menuFillContragentListToolStripMenuItem, "menuFillContragentListToolStripMenuItem");
            this.menuFillContragentListToolStripMenuItem.Tag = "fill_contragent_list";
            this.menuFillContragentListToolStripMenuItem.Click += new System.EventHandler(this.menuFillContragentListToolStripMenuItem_Click);
            // 
            // menuFillGoodsListToolStripMenuItem
            // 
            this.menuFillGoodsListToolStripMenuItem.Name = "menuFillGoodsListToolStripMenuItem";
            resources.ApplyResources(this.menuFillGoodsListToolStripMenuItem, "menuFillGoodsListToolStripMenuItem");
            this.menuFillGoodsListToolStripMenuItem.Tag = "fill_goods_list";
            this.menuFillGoodsListToolStripMenuItem.Click += new System.EventHandler(this.menuFillGoodsListToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuExitToolStripMenuItem
            // 
            resources.ApplyResources(this.menuExitToolStripMenuItem, "menuExitToolStripMenuItem");
            this.menuExitToolStripMenuItem.Name = "menuExitToolStripMenuItem";
            this.menuExitToolStripMenuItem.Click += new System.EventHandler(this.menuExitToolStripMenuItem_Click);
            // 
            // cleanCertificateToolStripMenuItem
            // 
            this.cleanCertificateToolStripMenuItem.Name = "cleanCertificateToolStripMenuItem";
            resources.ApplyResources(this.cleanCertificateToolStripMenuItem, "cleanCertificateToolStripMenuItem");
            this.cleanCertificateToolStripMenuItem.Click += new System.EventHandler(this.cleanCertificateToolStripMenuItem_Click);
            // 
            // fullCleanDBToolStripMenuItem
            // 
            this.fullCleanDBToolStripMenuItem.Name = "fullCleanDBToolStripMenuItem";
            resources.ApplyResources(this.fullCleanDBToolStripMenuItem, "fullCleanDBToolStripMenuItem");
            this.fullCleanDBToolStripMenuItem.Click += new System.EventHandler(this.fullCleanDBToolStripMenuItem_Click);
            // 
            // loadXsdSchemeToolStripMenuItem
            // 
            this.loadXsdSchemeToolStripMenuItem.Name = "loadXsdSchemeToolStripMenuItem";
            resources.ApplyResources(this.loadXsdSchemeToolStripMenuItem, "loadXsdSchemeToolStripMenuItem");
            this.loadXsdSchemeToolStripMenuItem.Click += new System.EventHandler(this.loadXsdSchemeToolStripMenuItem_Click);
            // 
            // certificateToolStripMenuItem
            // 
            this.certificateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSearchToolStripMenuItem,
            this.menuEditToolStripMenuItem,
            this.menuViewToolStripMenuItem,
            this.menuPrintToolStripMenuItem,
            this.listToolStripMenuItem});
            this.certificateToolStripMenuItem.Name = "certificateToolStripMenuItem";
            resources.ApplyResources(this.certificateToolStripMenuItem, "certificateToolStripMenuItem");
            // 
            // menuSearchToolStripMenuItem
            // 
            resources.ApplyResources(this.menuSearchToolStripMenuItem, "menuSearchToolStripMenuItem");
            this.menuSearchToolStripMenuItem.Name = "menuSearchToolStripMenuItem";
            this.menuSearchToolStripMenuItem.Tag = "frm_search";
            this.menuSearchToolStripMenuItem.Click += new System.EventHandler(this.menuSearchToolStripMenuItem_Click);
            // 
            // menuEditToolStripMenuItem
            // 
            resources.ApplyResources(this.menuEditToolStripMenuItem, "menuEditToolStripMenuItem");
            this.menuEditToolStripMenuItem.Name = "menuEditToolStripMenuItem";
            this.menuEditToolStripMenuItem.Tag = "certificate_update";
            this.menuEditToolStripMenuItem.Click += new System.EventHandler(this.menuEditToolStripMenuItem_Click);
            // 
            // menuViewToolStripMenuItem
            // 
            resources.ApplyResources(this.menuViewToolStripMenuItem, "menuViewToolStripMenuItem");
            this.menuViewToolStripMenuItem.Name = "menuViewToolStripMenuItem";
            this.menuViewToolStripMenuItem.Tag = "certificate_view";
            this.menuViewToolStripMenuItem.Click += new System.EventHandler(this.menuViewToolStripMenuItem_Click);
            // 
            // menuPrintToolStripMenuItem
            // 
            resources.ApplyResources(this.menuPrintToolStripMenuItem, "menuPrintToolStripMenuItem");
            this.menuPrintToolStripMenuItem.Name = "menuPrintToolStripMenuItem";
            this.menuPrintToolStripMenuItem.Tag = "certificate_print";
            this.menuPrintToolStripMenuItem.Click += new System.EventHandler(this.menuPrintToolStripMenuItem_Click);
            // 
            // listToolStripMenuItem
            // 
            resources.ApplyResources(this.listToolStripMenuItem, "listToolStripMenuItem");
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            this.listToolStripMenuItem.Tag = "frm_certificates";
            this.listToolStripMenuItem.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
            // 
            // menuAdminToolStripMenuItem
            // 
            this.menuAdminToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuUsersToolStripMenuItem,
            this.menuSettingsToolStripMenuItem,
            this.menuSyncToolStripMenuItem,
            this.menuStatisticsToolStripMenuItem,
            this.menuColumnsVisibleToolStripMenuItem});
            this.menuAdminToolStripMenuItem.Name = "menuAdminToolStripMenuItem";
            resources.ApplyResources(this.menuAdminToolStripMenuItem, "menuAdminToolStripMenuItem");
            // 
            // menuUsersToolStripMenuItem
            // 
            resources.ApplyResources(this.menuUsersToolStripMenuItem, "menuUsersToolStripMenuItem");
            this.menuUsersToolStripMenuItem.Name = "menuUsersToolStripMenuItem";
            this.menuUsersToolStripMenuItem.Tag = "admin_users";
            this.menuUsersToolStripMenuItem.Click += new System.EventHandler(this.menuUsersToolStripMenuItem_Click);
            // 
            // menuSettingsToolStripMenuItem
            // 
            resources.ApplyResources(this.menuSettingsToolStripMenuItem, "menuSettingsToolStripMenuItem");
            this.menuSettingsToolStripMenuItem.Name = "menuSettingsToolStripMenuItem";
            this.menuSettingsToolStripMenuItem.Tag = "admin_settings";
            this.menuSettingsToolStripMenuItem.Click += new System.EventHandler(this.menuSettingsToolStripMenuItem_Click);
            // 
            // menuSyncToolStripMenuItem
            // 
            resources.ApplyResources(this.menuSyncToolStripMenuItem, "menuSyncToolStripMenuItem");
            this.menuSyncToolStripMenuItem.Name = "menuSyncToolStripMenuItem";
            this.menuSyncToolStripMenuItem.Tag = "admin_sync";
            this.menuSyncToolStripMenuItem.Click += new System.EventHandler(this.menuSyncToolStripMenuItem_Click);
            // 
            // menuStatisticsToolStripMenuItem
            // 
            resources.ApplyResources(this.menuStatisticsToolStripMenuItem, "menuStatisticsToolStripMenuItem");
            this.menuStatisticsToolStripMenuItem.Name = "menuStatisticsToolStripMenuItem";
            this.menuStatisticsToolStripMenuItem.Tag = "admin_statistics";
            this.menuStatisticsToolStripMenuItem.Click += new System.EventHandler(this.menuStatisticsToolStripMenuItem_Click);
            // 
            // menuColumnsVisibleToolStripMenuItem
            // 
            this.menuColumnsVisibleToolStripMenuItem.Name = "menuColumnsVisibleToolStripMenuItem";
            resources.ApplyResources(this.menuColumnsVisibleToolStripMenuItem, "menuColumnsVisibleToolStripMenuItem");
            this.menuColumnsVisibleToolStripMenuItem.Tag = "admin_columns_settings";
            this.menuColumnsVisibleToolStripMenuItem.Click += new System.EventHandler(this.btnColumnsVisible_Click);
            // 
            // menuHelpToolStripMenuItem
            // 
            this.menuHelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuUserManualToolStripMenuItem,
            this.menuAboutToolStripMenuItem});
            this.menuHelpToolStripMenuItem.Name = "menuHelpToolStripMenuItem";
            resources.ApplyResources(this.menuHelpToolStripMenuItem, "menuHelpToolStripMenuItem");
            // 
            // menuUserManualToolStripMenuItem
            // 
            resources.ApplyResources(this.menuUserManualToolStripMenuItem, "menuUserManualToolStripMenuItem");
            this.menuUserManualToolStripMenuItem.Name = "menuUserManualToolStripMenuItem";
            this.menuUserManualToolStripMenuItem.Click += new System.EventHandler(this.menuUserManualToolStripMenuItem_Click);
            // 
            // menuAboutToolStripMenuItem
            // 
            resources.ApplyResources(this.menuAboutToolStripMenuItem, "menuAboutToolStripMenuItem");
            this.menuAboutToolStripMenuItem.Name = "menuAboutToolStripMenuItem";
            this.menuAboutToolStripMenuItem.Click += new System.EventHandler(this.menuAboutToolStripMenuItem_Click);
            // 
            // menuWindowsToolStripMenuItem
            // 
            this.menuWindowsToolStripMenuItem.Name = "menuWindowsToolStripMenuItem";
            resources.ApplyResources(this.menuWindowsToolStripMenuItem, "menuWindowsToolStripMenuItem");
            // 
            // leftNavigatePanel
            // 
            this.leftNavigatePanel.ButtonActiveGradientHighColor = System.Drawing.Color.FromArgb(255, 225, 155);
            this.leftNavigatePanel.ButtonActiveGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.leftNavigatePanel.ButtonBorderColor = System.Drawing.SystemColors.MenuHighlight;
            this.leftNavigatePanel.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.leftNavigatePanel.ButtonForeColor = System.Drawing.SystemColors.ControlText;
            this.leftNavigatePanel.ButtonGradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.leftNavigatePanel.ButtonGradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.leftNavigatePanel.ButtonHighlightGradientHighColor = System.Drawing.Color.White;
            this.leftNavigatePanel.ButtonHighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.leftNavigatePanel.CaptionBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.leftNavigatePanel.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.leftNavigatePanel.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.leftNavigatePanel.CaptionGradientHighColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.leftNavigatePanel.CaptionGradientLowColor = System.Drawing.SystemColors.ActiveCaption;
            this.leftNavigatePanel.Controls.Add(this.navigationPanePage1);
            this.leftNavigatePanel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.leftNavigatePanel, "leftNavigatePanel");
            this.leftNavigatePanel.FooterGradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.leftNavigatePanel.FooterGradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.leftNavigatePanel.FooterHeight = 30;
            this.leftNavigatePanel.FooterHighlightGradientHighColor = System.Drawing.Color.White;
            this.leftNavigatePanel.FooterHighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.leftNavigatePanel.Name = "leftNavigatePanel";
            this.leftNavigatePanel.NavigationPages.AddRange(new Ascend.Windows.Forms.NavigationPanePage[] {
            this.navigationPanePage1});
            this.leftNavigatePanel.VisibleButtonCount = 1;
            // 
            // navigationPanePage1
            // 
            this.navigationPanePage1.ActiveGradientHighColor = System.Drawing.Color.FromArgb(255, 225, 155);
            this.navigationPanePage1.ActiveGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            resources.ApplyResources(this.navigationPanePage1, "navigationPanePage1");
            this.navigationPanePage1.BackColor = System.Drawing.SystemColors.Info;
            this.navigationPanePage1.ButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.navigationPanePage1.ButtonForeColor = System.Drawing.SystemColors.ControlText;
            this.navigationPanePage1.Controls.Add(this.tableLayoutPanel1);
            this.navigationPanePage1.GradientHighColor = System.Drawing.SystemColors.ButtonHighlight;
            this.navigationPanePage1.GradientLowColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.navigationPanePage1.HighlightGradientHighColor = System.Drawing.Color.White;
            this.navigationPanePage1.HighlightGradientLowColor = System.Drawing.Color.FromArgb(255, 165, 78);
            this.navigationPanePage1.Image = null;
            this.navigationPanePage1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.navigationPanePage1.ImageFooter = null;
            this.navigationPanePage1.ImageIndex = -1;
            this.navigationPanePage1.ImageIndexFooter = -1;
            this.navigationPanePage1.ImageKey = "";
            this.navigationPanePage1.ImageKeyFooter = "";
            this.navigationPanePage1.ImageList = null;
            this.navigationPanePage1.ImageListFooter = null;
            this.navigationPanePage1.Key = "navigationPanePage1";
            this.navigationPanePage1.Name = "navigationPanePage1";
            this.navigationPanePage1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.navigationPanePage1.ToolTipText = null;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnColumnsVisible, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.lbColumnsVisible, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.btnList, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.btnPrint, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnView, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.btnEdit, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbList, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lbPrint, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.lbView, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lbEdit, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbSearch, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnSearch, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnColumnsVisible
            // 
            resources.ApplyResources(this.btnColumnsVisible, "btnColumnsVisible");
            this.btnColumnsVisible.Name = "btnColumnsVisible";
            this.btnColumnsVisible.Tag = "frm_certificates";
            this.btnColumnsVisible.UseVisualStyleBackColor = true;
            this.btnColumnsVisible.Click += new System.EventHandler(this.btnColumnsVisible_Click);
            // 
            // lbColumnsVisible
            // 
            resources.ApplyResources(this.lbColumnsVisible, "lbColumnsVisible");
            this.lbColumnsVisible.Name = "lbColumnsVisible";
            // 
            // btnList
            // 
            resources.ApplyResources(this.btnList, "btnList");
            this.btnList.Name = "btnList";
            this.btnList.Tag = "frm_certificates";
            this.btnList.UseVisualStyleBackColor = true;
            this.btnList.Click += new System.EventHandler(this.btnList_Click);
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Tag = "certificate_print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnView
            // 
            resources.ApplyResources(this.btnView, "btnView");
            this.btnView.Name = "btnView";
            this.btnView.Tag = "certificate_view";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Tag = "certificate_update";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // lbList
            // 
            resources.ApplyResources(this.lbList, "lbList");
            this.lbList.Name = "lbList";
            // 
            // lbPrint
            // 
            resources.ApplyResources(this.lbPrint, "lbPrint");
            this.lbPrint.Name = "lbPrint";
            // 
            // lbView
            // 
            resources.ApplyResources(this.lbView, "lbView");
            this.lbView.Name = "lbView";
            // 
            // lbEdit
            // 
            resources.ApplyResources(this.lbEdit, "lbEdit");
            this.lbEdit.Name = "lbEdit";
            // 
            // lbSearch
            // 
            resources.ApplyResources(this.lbSearch, "lbSearch");
            this.lbSearch.Name = "lbSearch";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Tag = "frm_search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // bwRestoreArchive
            // 
            this.bwRestoreArchive.WorkerSupportsCancellation = true;
            this.bwRestoreArchive.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwRestoreArchive_DoWork);
            // 
            // syncWorker
            // 
            this.syncWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.syncWorker_DoWork);
            // 
            // bwCheckVersion
            // 
            this.bwCheckVersion.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwCheckVersion_DoWork);
            // 
            // FrmMainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.leftNavigatePanel);
            this.Controls.Add(this.mainMenu);
            this.DoubleBuffered = true;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "FrmMainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmMainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMainForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMainForm_FormClosing);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.leftNavigatePanel.ResumeLayout(false);
            this.navigationPanePage1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
