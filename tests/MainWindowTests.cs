/*
 * Tests the login form, the main window and the windows its menus open, on a workstation that the
 * constructor stores with a one-year key record and default settings. Most tests store their own
 * user, point the archive folder setting at a temp folder, open FrmMainForm and hide it at the
 * end. Dialogs.Answer and ReferenceListTests.Drive answer or work the windows the called handlers
 * open, and private handlers are reached by name through ReferenceListTests.Call and
 * TestDatabase.Invoke. The full-clean test runs this assembly's Main in a child process against
 * another database, because that action ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms;
using JalvaTor.Carnet.Forms.admin;
using JalvaTor.Carnet.Forms.admin.synchronization;
using JalvaTor.Carnet.Forms.certificate;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.helper;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.security;
using JalvaTor.Framework.service;
using FirebirdSql.Data.FirebirdClient;
using Xunit;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace Carnet.Tests
{
    /// <summary>
    /// The main window and what it opens, from the state a passed key check leaves: a stored
    /// workstation with its key record, made current, and a user of it.
    /// </summary>
    [Collection("database")]
    public class MainWindowTests
    {
        private readonly Arm arm;

        public MainWindowTests(TestDatabase db)
        {
            arm = StartTests.StoreArm();
            // The armKey "key" is also the string
            // ImportFromTheCentralDatabaseStoresItsCertificatesAsSynced encrypts its packet with.
            arm.ArmIcod = new ArmIcod
            {
                Arm = arm, Created = DateTime.Now, KeyExpiration = DateTime.Today.AddYears(1),
                IcodInfo = new IcodInfo { armKey = "key", armNr = arm.Idx, belmevelNrStr = "AB", serverAddr = "127.0.0.1", serverPort = 9, keyExpiration = DateTime.Today.AddYears(1) }
            };
            // The key record is saved and flushed and its session closed before the default
            // settings are filled in.
            NHibernateSessionManager.Instance.GetSession().Save(arm.ArmIcod);
            NHibernateSessionManager.Instance.GetSession().Flush();
            NHibernateSessionManager.Instance.CloseSession();
            ArmSettingsHelper.InitDefaultArmSettings(arm.ArmSettings, arm);
        }

        private UserProfile StoreUser(string login, string permissions = null)
        {
            // Every stored user has the password "secret". When permissions are given, they are
            // names separated by semicolons, as in PermissionsEnableThePaneAndTheMenus.
            UserProfile user = new UserProfile { Login = login, Password = "secret", Arm = arm, Permissions = permissions };
            UserProfileManager.Instance.createModel(user);
            return user;
        }

        private void SetArchivePath(string path)
        {
            arm.ArmSettings.SetValue("ArchiveFilePath", path);
            // The setting is also saved through ArmManager, not only set on the object.
            ArmManager.Instance.SaveArmSettings(arm);
        }

        private static FrmMainForm OpenMain()
        {
            FrmMainForm main = new FrmMainForm();
            // Show raises Load, and DoEvents then handles the messages it queued before the test
            // inspects the window.
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>The main window's version check, once the run Load started has ended.</summary>
        private static System.ComponentModel.BackgroundWorker VersionCheckDone(FrmMainForm main)
        {
            System.ComponentModel.BackgroundWorker check = Item<System.ComponentModel.BackgroundWorker>(main, "bwCheckVersion");
            // Spins the message loop until bwCheckVersion is idle, so its completion runs on this
            // thread before the test goes on. There is no timeout.
            while (check.IsBusy)
            {
                Application.DoEvents();
            }
            return check;
        }

        private static T Item<T>(Form form, string field)
        {
            // Reads a form's member by name through ReferenceListTests.Get.
            return ReferenceListTests.Get<T>(form, field);
        }

        [Fact]
        public void LoginRefusesAWrongPasswordThenOpensTheMainWindow()
        {
            SetArchivePath(Path.GetTempPath());
            StoreUser("operator");
            FrmLogin login = new FrmLogin(true);
            Item<TextBox>(login, "tbLogin").Text = "operator";
            Item<TextBox>(login, "tbPassword").Text = "wrong";
            // A wrong password shows exactly one message box, and no visible main window appears.
            Assert.Single(Dialogs.Answer(() => ReferenceListTests.Call(login, "btnOk_Click")));
            Assert.False(Application.OpenForms.OfType<FrmMainForm>().Any(f => f.Visible));

            Item<TextBox>(login, "tbPassword").Text = "secret";
            ReferenceListTests.Call(login, "btnOk_Click");
            // Last takes the most recently opened main window, since OpenForms can still hold main
            // windows that earlier tests only hid.
            FrmMainForm main = Application.OpenForms.OfType<FrmMainForm>().Last();
            Assert.Equal("operator", GlobalContextService.GetCurrentUser().Login);
            Assert.Contains(main.MdiChildren, f => f is FrmCertificates);
            main.Hide();
        }

        [Fact]
        public void FirstLoginOfAWorkstationWithoutUsersCreatesTheUser()
        {
            SetArchivePath(Path.GetTempPath());
            FrmLogin login = new FrmLogin(false);
            Item<TextBox>(login, "tbLogin").Text = "first";
            Item<TextBox>(login, "tbPassword").Text = "pass";
            ReferenceListTests.Call(login, "btnOk_Click");
            // The workstation's only user is the one made from the typed login.
            Assert.Equal("first", Assert.Single(UserProfileManager.Instance.GetUserListByArm(arm)).Login);
            Application.OpenForms.OfType<FrmMainForm>().Last().Hide();
        }

        [Fact]
        public void PermissionsEnableThePaneAndTheMenus()
        {
            SetArchivePath(Path.GetTempPath());
            // This user is granted only frm_certificates and frm_search. btnSearch and the list
            // menu come on, while btnEdit and the users menu stay off.
            GlobalContextService.SetCurrentUser(StoreUser("clerk", "frm_certificates;frm_search"));
            FrmMainForm main = OpenMain();
            Assert.True(Item<Button>(main, "btnSearch").Enabled);
            Assert.False(main.btnEdit.Enabled);
            Assert.False(Item<ToolStripMenuItem>(main, "menuUsersToolStripMenuItem").Enabled);
            Assert.True(Item<ToolStripMenuItem>(main, "listToolStripMenuItem").Enabled);
            Assert.Contains(main.MdiChildren, f => f is FrmCertificates);
            main.Hide();
        }

        [Fact]
        public void WithoutArchiveFolderSettingsOpenAndAnExpiredKeyOpensRegistration()
        {
            // The key expires yesterday and no archive folder is set here. FrmSettings opens
            // during OpenMain and Drive closes it, after which FrmSynchronization is open instead
            // of the certificate list.
            arm.ArmIcod.IcodInfo.keyExpiration = DateTime.Today.AddDays(-1);
            GlobalContextService.SetCurrentUser(StoreUser("admin"));
            FrmMainForm main = null;
            ReferenceListTests.Drive<FrmSettings>(() => main = OpenMain(), settings => settings.Close());
            Assert.DoesNotContain(main.MdiChildren, f => f is FrmCertificates);
            Assert.Contains(main.MdiChildren, f => f is FrmSynchronization);
            main.Hide();
        }

        [Fact]
        public void RestoreAndImportAreRefusedWhileCertificatesExist()
        {
            SetArchivePath(Path.GetTempPath());
            GlobalContextService.SetCurrentUser(StoreUser("archivist"));
            // With a certificate stored, each of the two handlers shows one message box.
            CertificateManager.Instance.createModel(new Certificate { Arm = arm, Status = 12, ReferenceNo = "RU/AB/26/0100" });
            FrmMainForm main = OpenMain();
            Assert.Single(Dialogs.Answer(() => ReferenceListTests.Call(main, "menuRestoreFromArchiveToolStripMenuItem_Click")));
            Assert.Single(Dialogs.Answer(() => ReferenceListTests.Call(main, "menuImportFromCdbToolStripMenuItem_Click")));
            main.Hide();
        }

        [Fact]
        public void SettingsChangeThePageSizeAndReopenTheList()
        {
            SetArchivePath(Path.GetTempPath());
            UserProfile user = StoreUser("reader");
            GlobalContextService.SetCurrentUser(user);
            FrmMainForm main = OpenMain();
            FrmCertificates before = main.MdiChildren.OfType<FrmCertificates>().Single();
            // Settings opens as an MDI child, not as a modal window, so it is worked directly.
            ReferenceListTests.Call(main, "menuSettingsToolStripMenuItem_Click");
            FrmSettings settings = main.MdiChildren.OfType<FrmSettings>().Single();
            Item<NumericUpDown>(settings, "nudItemCount").Value = 50;
            ReferenceListTests.Call(settings, "btnOk_Click");
            Assert.Equal(50, user.UserSettings.ItemCountOnPage);
            FrmCertificates after = main.MdiChildren.OfType<FrmCertificates>().Single();
            // After OK the list is a new FrmCertificates instance, and the user's page size is 50.
            Assert.NotSame(before, after);
            main.Hide();
        }

        [Fact]
        public void CleanCertificatesDeletesTheWorkstationsCertificates()
        {
            SetArchivePath(Path.GetTempPath());
            GlobalContextService.SetCurrentUser(StoreUser("cleaner"));
            CertificateManager.Instance.createModel(new Certificate { Arm = arm, Status = 12, ReferenceNo = "RU/AB/26/0200" });
            FrmMainForm main = OpenMain();
            // Whatever the clean asks is answered OK, and afterwards the workstation's certificate
            // table is empty.
            Dialogs.Answer(() => ReferenceListTests.Call(main, "cleanCertificateToolStripMenuItem_Click"));
            Assert.True(new CertificateListAction().IsEmptyCertificateTable(arm));
            main.Hide();
        }

        /// <summary>
        /// Full clean DB ends the process, so it runs in a child process (this assembly's Main) on
        /// a database of its own (CARNET_CLEAN_DB, made by scripts/test.sh).
        /// </summary>
        [Fact]
        public void FullCleanEmptiesTheDatabaseAndEndsTheProgram()
        {
            string database = Environment.GetEnvironmentVariable("CARNET_CLEAN_DB");
            // The child runs this assembly's Main under mono, with CARNET_TEST_DB naming the other
            // database.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + new Uri(typeof(MainWindowTests).Assembly.CodeBase).LocalPath + "\"") { UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["CARNET_TEST_DB"] = database;
            using (Process child = Process.Start(start))
            {
                // Standard error is read asynchronously, so a full pipe cannot stall the child
                // while the test waits up to two minutes for it.
                System.Threading.Tasks.Task<string> errors = child.StandardError.ReadToEndAsync();
                if (!child.WaitForExit(120000))
                    child.Kill();
                // The expected exit code is 255. Otherwise the child's collected standard error is
                // the failure message.
                Assert.True(child.ExitCode == 255, errors.Result);
            }
            // Only the database name in the session's own connection string is switched, so the
            // counts read the child's database.
            FbConnectionStringBuilder connection = new FbConnectionStringBuilder(
                NHibernateSessionManager.Instance.cfg.GetProperty(NHibernate.Cfg.Environment.ConnectionString)) { Database = database };
            using (FbConnection db = new FbConnection(connection.ToString()))
            {
                db.Open();
                // Each of the four tables must be empty after the full clean.
                foreach (string table in new[] { "CERTIFICATE", "USERPROFILE", "ARM", "BELMEVEL" })
                    Assert.Equal(0, Convert.ToInt32(new FbCommand("select count(*) from " + table, db).ExecuteScalar()));
            }
        }

        /// <summary>The child process: the main window's Full clean DB, answered OK.</summary>
        [STAThread]
        public static void Main()
        {
            // The child prepares its workstation through the same constructor a test instance
            // uses.
            MainWindowTests test = new MainWindowTests(new TestDatabase());
            test.SetArchivePath(Path.GetTempPath());
            GlobalContextService.SetCurrentUser(test.StoreUser("cleaner"));
            CertificateManager.Instance.createModel(new Certificate { Arm = test.arm, Status = 12, ReferenceNo = "RU/AB/26/0500" });
            FrmMainForm main = OpenMain();
            // The menu item is clicked and every window it opens is answered OK. The process is
            // expected to end inside this call.
            Dialogs.Answer(() => Item<ToolStripMenuItem>(main, "fullCleanDBToolStripMenuItem").PerformClick());
        }

        [Fact]
        public void ExitMakesTheArchiveInTheArchiveFolder()
        {
            // A folder named after the workstation id keeps this archive apart from other tests'
            // archives.
            string folder = Path.Combine(Path.GetTempPath(), "carnet-exit-" + arm.Id);
            Directory.CreateDirectory(folder);
            SetArchivePath(folder);
            GlobalContextService.SetCurrentUser(StoreUser("leaver"));
            FrmMainForm main = OpenMain();
            // ArchiveBeforeFinish is called by name and is expected to write CARNET_000_01.zip
            // into the archive folder.
            TestDatabase.Invoke(main, "ArchiveBeforeFinish");
            Assert.True(File.Exists(Path.Combine(folder, "CARNET_000_01.zip")));
            main.Hide();
        }

        /// <summary>
        /// Create archive, clean the certificates, then restore from the menu with the list open,
        /// while the version check (asking the central server stand-in) reads the database and
        /// another worker's session holds a transaction. The wait box is left out (see
        /// SyncTests.WithoutWaitBox); a message box would be closed and recorded.
        /// </summary>
        [Fact]
        public void RestoreFromArchiveBringsBackTheCleanedCertificates()
        {
            string folder = Path.Combine(Path.GetTempPath(), "carnet-archive-" + arm.Id);
            Directory.CreateDirectory(folder);
            SetArchivePath(folder);
            GlobalContextService.SetCurrentUser(StoreUser("restorer"));
            CertificateManager.Instance.createModel(new Certificate { Arm = arm, Status = 12, ReferenceNo = "RU/AB/26/0600" });
            FrmMainForm main = OpenMain();
            string archive = ArchiveManager.Instance.CreateArchive(folder, "CARNET");
            // The returned path ends in CARNET_, eight digits, an underscore, six digits and .zip.
            Assert.Matches(@"CARNET_\d{8}_\d{6}\.zip$", archive);
            Dialogs.Answer(() => ReferenceListTests.Call(main, "cleanCertificateToolStripMenuItem_Click"));
            // The version check that Load started is waited out before the restore begins.
            VersionCheckDone(main);
            // BeginTransaction runs on another thread, which ends with its transaction still open.
            // Join waits for it.
            System.Threading.Thread worker = new System.Threading.Thread(() => NHibernateSessionManager.Instance.BeginTransaction());
            worker.Start();
            worker.Join();
            // A delegate built for main's bwRestoreArchive_DoWork compares equal to the subscribed
            // one, so -= removes it from bwRestoreArchive.
            Item<System.ComponentModel.BackgroundWorker>(main, "bwRestoreArchive").DoWork -= (System.ComponentModel.DoWorkEventHandler)Delegate.CreateDelegate(typeof(System.ComponentModel.DoWorkEventHandler), main, "bwRestoreArchive_DoWork");
            System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
            Timer boxes = new Timer { Interval = 100 };
            // Unlike Dialogs.Answer, this closes every modal form, not just new ones, recording
            // its title and any msgbox_text. It is started only inside the file dialog's callback,
            // just before Open is clicked.
            boxes.Tick += (sender, e) => Application.OpenForms.OfType<Form>().Where(f => f.Modal).ToList().ForEach(f => { seen.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(f)); f.Close(); });
            // The version check now asks the port where the server over the archive folder
            // listens.
            arm.ArmIcod.IcodInfo.serverPort = TestDatabase.FreePort();
            using (CentralServer.Server server = new CentralServer.Server(arm.ArmIcod.IcodInfo.serverPort, folder))
            {
                server.Start();
                ReferenceListTests.Drive<Form>(() => ReferenceListTests.Call(main, "menuRestoreFromArchiveToolStripMenuItem_Click"), dialog =>
                {
                    EditorTests.Descendants(dialog).OfType<ComboBox>().Single(c => c.Text == "").Text = archive;
                    boxes.Start();
                    EditorTests.Descendants(dialog).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                });
            }
            boxes.Dispose();

            // No modal window appeared after the file was chosen.
            Assert.Empty(seen);
            DataGridView grid = Item<DataGridView>(main.MdiChildren.OfType<FrmCertificates>().Single(), "dgvCertificates");
            // The list shows exactly the certificate that was cleaned before the restore.
            Assert.Equal(new[] { "RU/AB/26/0600" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["ColumnReferenceNo"].Value));
            TestDatabase.Invoke(main, "ArchiveBeforeFinish");
            using (System.IO.Compression.ZipArchive exit = System.IO.Compression.ZipFile.OpenRead(Path.Combine(folder, "CARNET_000_01.zip")))
            {
                // The archive made on exit holds a DBCARNET.fbk entry that is not empty.
                Assert.NotEqual(0, exit.GetEntry("DBCARNET.fbk").Length);
            }
            main.Hide();
        }

        [Fact]
        public void UsersAreListedAndAddedAndAShortLoginIsRefused()
        {
            StoreUser("keeper");
            FrmUsers users = new FrmUsers(arm);
            users.Show();
            ReferenceListTests.Drive<FrmUser>(() => ReferenceListTests.Call(users, "btnAdd_Click"), form =>
            {
                Item<TextBox>(form, "tbLogin").Text = "ab";
                // A two-letter login is refused with one message box, and the same form then takes
                // the valid entries.
                Assert.Single(Dialogs.Answer(() => ReferenceListTests.Call(form, "btnOk_Click")));
                Item<TextBox>(form, "tbLogin").Text = "newbie";
                Item<MaskedTextBox>(form, "tbPassword1").Text = "pw";
                Item<MaskedTextBox>(form, "tbPassword2").Text = "pw";
                ReferenceListTests.Call(form, "btnOk_Click");
            });
            DataGridView grid = Item<DataGridView>(users, "dgvUsers");
            // The grid lists both users, keeper first and then newbie.
            Assert.Equal(new[] { "keeper", "newbie" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((UserProfile)r.DataBoundItem).Login));
            users.Close();
        }
        [Fact]
        public void ChangePasswordStoresTheNewPasswordOnlyWhenConfirmed()
        {
            SetArchivePath(Path.GetTempPath());
            UserProfile user = StoreUser("changer");
            GlobalContextService.SetCurrentUser(user);
            FrmMainForm main = OpenMain();
            ReferenceListTests.Drive<FrmUser>(() => ReferenceListTests.Call(main, "menuChangePasswordToolStripMenuItem_Click"), form =>
            {
                // When a user changes their own password, the login box is disabled.
                Assert.False(Item<TextBox>(form, "tbLogin").Enabled);
                Item<MaskedTextBox>(form, "tbPassword1").Text = "fresh";
                Item<MaskedTextBox>(form, "tbPassword2").Text = "typo";
                // Passwords that do not match are refused with one message box.
                Assert.Single(Dialogs.Answer(() => ReferenceListTests.Call(form, "btnOk_Click")));
                Item<MaskedTextBox>(form, "tbPassword1").Text = "fresh";
                Item<MaskedTextBox>(form, "tbPassword2").Text = "fresh";
                ReferenceListTests.Call(form, "btnOk_Click");
            });
            // The session is closed before Authenticate checks the new password.
            NHibernateSessionManager.Instance.CloseSession();
            Assert.Equal(user.Id, Authenticator.Instance.Authenticate("changer", "fresh", arm, false).Id);
            main.Hide();
        }

        [Fact]
        public void AboutShowsTheProgramsVersion()
        {
            SetArchivePath(Path.GetTempPath());
            GlobalContextService.SetCurrentUser(StoreUser("curious"));
            FrmMainForm main = OpenMain();
            string about = Assert.Single(Dialogs.Answer(() => ReferenceListTests.Call(main, "menuAboutToolStripMenuItem_Click")));
            // The single About box must mention 2.3.
            Assert.Contains("2.3", about);
            main.Hide();
        }
        [Fact]
        public void ImportFromTheCentralDatabaseStoresItsCertificatesAsSynced()
        {
            SetArchivePath(Path.GetTempPath());
            GlobalContextService.SetCurrentUser(StoreUser("importer"));
            Certificate sent = new Certificate { Arm = arm, Status = 7, ReferenceNo = "RU/AB/26/0300", Created = DateTime.Today };
            // The packet is UTF-8 encoded and encrypted with "key", the armKey the constructor
            // stored. The file name carries the workstation id.
            string packet = JalvaTor.Carnet.util.xml.XmlBuilder.BuildCertificatePackage(arm, new[] { sent });
            string file = Path.Combine(Path.GetTempPath(), "DataFromServer" + arm.Id + ".cod");
            File.WriteAllBytes(file, JalvaTor.Framework.util.AESDecryptor.Encrypt(System.Text.Encoding.UTF8.GetBytes(packet), "key"));
            FrmMainForm main = OpenMain();

            ReferenceListTests.Drive<FrmImportDataFromCdb>(() => ReferenceListTests.Call(main, "menuImportFromCdbToolStripMenuItem_Click"), import =>
            {
                Item<TextBox>(import, "tbFile").Text = file;
                ReferenceListTests.Call(import, "btnImport_Click");
            });

            Certificate stored = CertificateManager.Instance.GetCertificateByRefNo("RU/AB/26/0300");
            // The certificate keeps status 7, is marked as synced with 1, and belongs to this
            // workstation.
            Assert.Equal(7, stored.Status);
            Assert.Equal(1, stored.Sync);
            Assert.Equal(arm.Id, stored.Arm.Id);
            main.Hide();
        }
        [Fact]
        public void XsdSchemeIsStoredEncryptedAndReplacedByName()
        {
            SetArchivePath(Path.GetTempPath());
            GlobalContextService.SetCurrentUser(StoreUser("schemer"));
            string file = Path.Combine(Path.GetTempPath(), "scheme" + arm.Id + ".xsd");
            FrmMainForm main = OpenMain();
            // The same file name is loaded twice with different content. One record is expected,
            // holding the second content.
            foreach (string content in new[] { "<xs:schema/>", "<xs:schema version=\"2\"/>" })
            {
                File.WriteAllText(file, content);
                ReferenceListTests.Drive<Form>(() => ReferenceListTests.Call(main, "loadXsdSchemeToolStripMenuItem_Click"), dialog =>
                {
                    EditorTests.Descendants(dialog).OfType<ComboBox>().Single(c => c.Text == "").Text = file;
                    EditorTests.Descendants(dialog).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                });
            }
            JalvaTor.Framework.model.XsdSchema stored = new XsdSchemaManager().GetXsdSchemaByFileName(Path.GetFileName(file));
            // The stored content decrypts back to the second schema's text.
            Assert.Equal("<xs:schema version=\"2\"/>", System.Text.Encoding.UTF8.GetString(JalvaTor.Framework.util.AESDecryptor.Decrypt(stored.FileContent)));
            main.Hide();
        }
        [Fact]
        public void NewerVersionOnTheServerIsAnnounced()
        {
            SetArchivePath(Path.GetTempPath());
            GlobalContextService.SetCurrentUser(StoreUser("updater"));
            string data = Path.Combine(Path.GetTempPath(), "carnet-version-" + arm.Id);
            Directory.CreateDirectory(Path.Combine(data, "files"));
            // versions.txt lists the program at 9.1, above the 2.3 that
            // AboutShowsTheProgramsVersion expects.
            File.WriteAllText(Path.Combine(data, "versions.txt"), "program Carnet.zip 9.1\n");
            int port = TestDatabase.FreePort();
            FrmMainForm main = OpenMain();
            // The load-time check is waited out first. The server's port goes into the key record
            // only after that, and DoWork is then called by name with the same worker.
            System.ComponentModel.BackgroundWorker check = VersionCheckDone(main);
            using (CentralServer.Server server = new CentralServer.Server(port, data))
            {
                server.Start();
                arm.ArmIcod.IcodInfo.serverPort = port;
                string seen = Assert.Single(Dialogs.Answer(() => TestDatabase.Invoke(main, "bwCheckVersion_DoWork", check, new System.ComponentModel.DoWorkEventArgs(null))));
                // The single recorded window starts with Предупреждение.
                Assert.StartsWith("Предупреждение", seen);
            }
            main.Hide();
        }
        [Fact]
        public void UnsyncedCertificatesLeftAfterTheBackgroundSyncAreNamed()
        {
            SetArchivePath(Path.GetTempPath());
            GlobalContextService.SetCurrentUser(StoreUser("syncer"));
            Certificate unsynced = new Certificate { Arm = arm, Status = 7, ReferenceNo = "RU/AB/26/0400", Created = DateTime.Today };
            CertificateManager.Instance.createModel(unsynced);
            FrmMainForm main = OpenMain();
            VersionCheckDone(main);
            // syncWorker_DoWork is called by name with a null sender and shows exactly one message
            // box. The certificate is still listed as unsynced afterwards.
            Assert.Single(Dialogs.Answer(() => TestDatabase.Invoke(main, "syncWorker_DoWork", null, new System.ComponentModel.DoWorkEventArgs(null))));
            Assert.Contains("RU/AB/26/0400", CertificateManager.Instance.GetUnsyncCertificatesToString(arm).ToString());
            main.Hide();
        }
    }
}
