/*
 * Runs the startup checks when the application launches, then hands off to login. When the form is
 * first shown, CheckAppication runs the steps in order on the UI thread. It displays the
 * configuration, finds and starts the local Firebird server and builds the NHibernate session
 * factory, checks the Data\i.cod file against the stored Arm record, then looks up that record's
 * users. Each step writes colored lines to rtbInfo through the Print methods, which also set the
 * warning and critical flags. EndCheckAppication reads those flags to decide whether the button
 * closes the application, waits for a click, or continues at once.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using JalvaTor.Framework.exception;
using JalvaTor.Carnet.Forms.controls;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Carnet.util.xml;
using JalvaTor.Framework.util;
using System.Xml.Serialization;
using static JalvaTor.Framework.util.xml.PojoClasses;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.security;
using JalvaTor.Carnet.models;
using NHibernate.Mapping.Attributes;

#endregion

namespace JalvaTor.Carnet.Forms
{
    public partial class FrmStarter : Form
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(FrmStarter));
        /// <summary>
        /// Points at Data\DBCARNET.FDB beside the executable. CheckFirebird registers the same path
        /// with SetAliasLdb, so the two must be changed together.
        /// </summary>
        private string connectionString = "Server=localhost;Database=" + 
            Path.GetDirectoryName(Application.ExecutablePath) + @"\Data\DBCARNET.FDB" + ";User=SYSDBA;Password=YOUR_DB_PASSWORD; charset=UTF8";
        private string alias = String.Empty;
        private bool isHaveUsers;
        /// <summary>
        /// Reads this form's localized strings. A missing key gives null, which string
        /// concatenation treats as empty, so a message then shows only its appended value.
        /// </summary>
        private ResourceManager localRm;
        private Arm arm;
        /// <summary>
        /// These three flags are raised only by the Print methods and InterruptChecking. They are
        /// read once, in EndCheckAppication, with critical taking precedence over error and error
        /// over warning.
        /// </summary>
        private bool isHaveWarning;
        private bool isHaveError;
        private bool isHaveCriticalError;
        public delegate void SetCurrentArmEventHandler(object sender, ChooseEventArgs<Arm> e);
        private SetCurrentArmEventHandler setCurrentArm;
        /// <summary>
        /// The explicit accessors store subscribers in setCurrentArm, which OnSetCurrentArm
        /// invokes.
        /// </summary>
        public event SetCurrentArmEventHandler SetCurrentArm
        {
            add
            {
                setCurrentArm += value;
            }
            remove
            {
                setCurrentArm -= value;
            }
        }

        public virtual void OnSetCurrentArm(Arm arm)
        {
            // Subscribers get the Arm after btnContinue_Click has already passed it to
            // LoadArmSettings.
            if (this.setCurrentArm != null) this.setCurrentArm(this, new ChooseEventArgs<Arm>(arm));
        }

        public FrmStarter()
        {
            InitializeComponent();
            localRm = new ResourceManager(typeof(FrmStarter));
        }

        /// <summary>
        /// The checks run inside this handler, so the button stays disabled until CheckAppication
        /// returns. On a clean run that is only after the login dialog closes, because the continue
        /// path is taken synchronously from here.
        /// </summary>
        private void FrmStarter_Shown(object sender, EventArgs e)
        {
            this.btnContinue.Enabled = false;
            CheckAppication();
            this.btnContinue.Enabled = true;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // The form is hidden rather than closed, so it stays alive while FrmLogin is open
            // modally. The arm field must already be set by CheckIcod.
            this.Visible = false;
            IArmManager manager = ArmManager.Instance;
            manager.LoadArmSettings(this.arm);
            OnSetCurrentArm(this.arm);
            // isHaveUsers comes from CheckUsersByArm and tells the login form whether the Arm has
            // any user profiles.
            FrmLogin frmLogin = new FrmLogin(isHaveUsers);
            frmLogin.ShowDialog();
        }

        private void btnContinue_Click_Close(object sender, EventArgs e)
        {
            Application.Exit();
        }
        
        /// <summary>
        /// Sets the font and color for the insertion point, then inserts the text there. Each
        /// insertion leaves the caret after its own text, so messages build up in order. Info text
        /// is black; the variants below use blue, orange and red and each raises its flag.
        /// </summary>
        private void PrintInfo(string value)
        {
            Font font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            this.rtbInfo.SelectionFont = font;
            this.rtbInfo.SelectionColor = Color.Black;
            this.rtbInfo.SelectedText = value;
        }

        private void PrintWarning(string value)
        {
            Font font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            this.rtbInfo.SelectionFont = font;
            this.rtbInfo.SelectionColor = Color.Blue;
            this.rtbInfo.SelectedText = value;
            isHaveWarning = true;
        }

        private void PrintError(string value)
        {
            Font font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            this.rtbInfo.SelectionFont = font;
            this.rtbInfo.SelectionColor = Color.Orange;
            this.rtbInfo.SelectedText = value;
            isHaveError = true;
        }

        private void PrintCriticalError(string value)
        {
            Font font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            this.rtbInfo.SelectionFont = font;
            this.rtbInfo.SelectionColor = Color.Red;
            this.rtbInfo.SelectedText = value;
            isHaveCriticalError = true;
        }

        private void InterruptChecking()
        {
            // Forcing the critical flag makes EndCheckAppication switch the button to Close,
            // whatever was printed before the exception.
            this.isHaveCriticalError = true;
            EndCheckAppication();
        }

        private void CheckAppConfig()
        {
            this.lbInfo.Text = localRm.GetString("label_check_app_config");
            // DoEvents lets the label and progress bar repaint between steps, because every check
            // runs on the UI thread inside the Shown handler.
            Application.DoEvents();

            PrintInfo(localRm.GetString("label_app_config_progType") + " " + Program.appSettings.AppType + Environment.NewLine);
            this.progressBar.PerformStep();
            Application.DoEvents();

            PrintInfo(localRm.GetString("label_app_config_lang") + " " + Program.appSettings.Culture + Environment.NewLine);
            this.progressBar.PerformStep();
            Application.DoEvents();

            PrintInfo(localRm.GetString("label_app_version") + " " + Program.GetArmVersion() + Environment.NewLine);
            this.progressBar.PerformStep();
            Application.DoEvents();

            // This method makes four steps of 25 in total, taking the bar from 0 to 100 of 500.
            this.rtbInfo.AppendText(Environment.NewLine);
            this.progressBar.PerformStep();
            Application.DoEvents();
        }

        private bool CheckFirebird()
        {
            this.lbInfo.Text = localRm.GetString("label_check_app_firebird");
            this.progressBar.PerformStep();
            Application.DoEvents();

            RegistryKey key = null;
            try
            {
                // A lookup that throws is only logged. key stays null, so the case is reported as
                // the same critical "not found" message as a missing key.
                key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Firebird Project\Firebird Server\Instances");
            }
            catch(Exception ex)
            {
                log.Error("label_app_firebird_notfound", ex);
            }
            if (key == null)
            {
                PrintCriticalError(localRm.GetString("label_app_firebird_notfound") + Environment.NewLine);
                Application.DoEvents();
                return false;
            }
            // The value is used as a folder prefix and joined directly with "bin\fbserver.exe", so
            // it is expected to end with a backslash.
            string firebird_path = (string)key.GetValue("DefaultInstance");
            key.Close();
            if (String.IsNullOrEmpty(firebird_path))
            {
                PrintCriticalError(localRm.GetString("label_app_firebird_notfound") + Environment.NewLine);
                Application.DoEvents();
                return false;
            }

            PrintInfo(localRm.GetString("label_app_firebird_path_found") + " " + firebird_path + Environment.NewLine);

            // Records the server executable path before checking the process, so it is registered
            // even when starting the server then fails.
            GlobalContextService.SetDBMSExePath(firebird_path + @"bin\fbserver.exe");

            bool checkFirebird = CheckStartFbProcess(firebird_path);
            if (!checkFirebird)
            {
                return false;
            }
            GlobalContextService.SetAliasLdb(Path.GetDirectoryName(Application.ExecutablePath) + @"\Data\DBCARNET.FDB");

            // Runs only after the server process is found or started, so the session factory is
            // built against a server that has at least been launched.
            AddHibernateClass();

            return true;
        }

        private void AddHibernateClass()
        {
            NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;


            // Each call serializes the mapping attributes of one entity type and adds the result
            // to the NHibernate configuration. A type left out here is not mapped by this
            // configuration.
            sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Certificate)));
            sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Holder)));
            sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Representative)));
            sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Usage)));

            sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Country)));
            sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Currency)));
            sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Language)));
            sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Product)));
            sessionManager.cfg.AddInputStream(HbmSerializer.Default.Serialize(typeof(Address)));

            // The mappings and the connection string go into cfg before InitSessionFactory runs,
            // and the manager is published globally only afterwards.
            sessionManager.cfg.SetProperty("connection.connection_string", this.connectionString);
            sessionManager.InitSessionFactory();

            GlobalContextService.SetNHibernateSessionManager(sessionManager);
        }

        private bool CheckStartFbProcess(string firebird_path)
        {
            bool isFind = false;
            Process[] processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                // The comparison is exact and case-sensitive against the process name without
                // extension. The first match stops the scan.
                if (p.ProcessName.Equals("fbserver"))
                {
                    isFind = true;
                    break;
                }
            }

            if (!isFind)
            {
                FileInfo file = new FileInfo(firebird_path + @"bin\fbserver.exe");
                if(!file.Exists)
                {
                    PrintCriticalError(localRm.GetString("label_app_firebird_exe_notfound") + Environment.NewLine);
                    return false;
                }
                Process process = new Process();
                process.StartInfo.FileName = file.FullName;
                // The server is started with "-a" and is not waited on, so this reports success as
                // soon as Start returns without throwing.
                process.StartInfo.Arguments = "-a";
                
                try
                {
                    process.Start();
                }
                catch (Exception)
                {
                    PrintCriticalError(localRm.GetString("label_app_firebird_cant_startprocess") + Environment.NewLine);
                    return false;
                }
                PrintInfo(localRm.GetString("label_app_firebird_processstarted") + Environment.NewLine);
            }
            else
            {
                PrintInfo(localRm.GetString("label_app_firebird_process_alreadyrunning") + Environment.NewLine);
            }
            return true;
        }

        private bool CheckIcod()
        {
            this.lbInfo.Text = localRm.GetString("label_check_app_icod");
            this.progressBar.PerformStep();
            Application.DoEvents();
            // The i.cod file must sit in the Data folder next to the executable. If it is absent,
            // the check ends with a critical error before anything is parsed.
            string filename = Path.GetDirectoryName(Application.ExecutablePath) + @"\Data\i.cod";
            FileInfo icodFile = new FileInfo(filename);
            if (!icodFile.Exists)
            {
                PrintCriticalError(localRm.GetString("label_app_icod_notexist_indatadir") + Environment.NewLine);
                Application.DoEvents();
                return false;
            }
            this.progressBar.PerformStep();
            PrintInfo(localRm.GetString("label_app_icod_found_indatadir") + Environment.NewLine);
            Application.DoEvents();
            PrintInfo(localRm.GetString("label_app_icod_info") + Environment.NewLine);
            Application.DoEvents();
            // XmlParser is initialized before StarterManager reads the file.
            XmlParser.Init();
            StarterManager starter = new StarterManager();
            IcodInfo icodInfo = starter.LoadIcodFromDisk(icodFile.FullName);
            
            // The certificate type in the file must equal the type derived from the configured
            // AppType. Otherwise the check stops before any Arm record is read or written.
            if (!icodInfo.sertType.Equals(ExtentionCertificateType.GetType4Sync(Program.appSettings.AppType)))
            {
                PrintCriticalError(localRm.GetString("label_app_icod_certtype_wrong") + Environment.NewLine);
                Application.DoEvents();
                return false;
            }
            
            PrintInfo("\t" + localRm.GetString("label_app_icod_belmevelNr") + " " + icodInfo.belmevelNr + Environment.NewLine);
            Application.DoEvents();

            PrintInfo("\t" + localRm.GetString("label_app_icod_belmevelName") + " " + icodInfo.belmevelName + Environment.NewLine);
            Application.DoEvents();

            PrintInfo("\t" + localRm.GetString("label_app_icod_armNr") + " " + icodInfo.armNr + Environment.NewLine);
            Application.DoEvents();

            PrintInfo("\t" + localRm.GetString("label_app_icod_keyExpiration") + " " + 
                icodInfo.keyExpiration.ToString("dd.MM.yyyy") + Environment.NewLine);
            Application.DoEvents();

            IArmManager armManger = new ArmManager();
            arm = armManger.GetArm();

            bool bad = false;
            if (arm != null)
            {
                // Compares the file against an existing Arm. For example, a file armNr of 3
                // against an Arm Idx of 5 prints a warning and marks the check as failed.
                if (icodInfo.belmevelNrStr != arm.Belmevel.BelmevelNr)
                {
                    bad = true;
                    this.PrintWarning(localRm.GetString("label_app_armicod_belmevelNr_notequals") + Environment.NewLine);
                    Application.DoEvents();
                }
                if (icodInfo.armNr != arm.Idx)
                {
                    bad = true;
                    this.PrintWarning(localRm.GetString("label_app_armicod_armNr_notequals") + Environment.NewLine);
                    Application.DoEvents();
                }
                if (bad)
                {
                    // Printing just a newline as a critical error sets the critical flag. Without
                    // it, the false return would leave only the warning flag, and
                    // EndCheckAppication would let the user continue.
                    this.PrintCriticalError(Environment.NewLine);
                    return false;
                }
            }
            this.progressBar.PerformStep();
            if (arm == null)
            {
                // With no stored Arm, one is created from the file and the current version.
                // Otherwise the existing record is updated with them.
                this.arm = starter.AddNewArm(icodInfo, Program.GetArmVersion());
                this.PrintInfo(localRm.GetString("label_app_armicod_newarm_added") + Environment.NewLine);
                Application.DoEvents();
            }
            else
            {
                arm = starter.UpdateArm(arm, icodInfo, Program.GetArmVersion());
            }

            if (arm != null)
            {
                // Stores the file as an ArmIcod record. When one is returned, its Arm replaces the
                // field, and the version is then set on whichever Arm the field holds.
                ArmIcod ai = starter.AddNewIcod(icodInfo, icodFile.FullName);
                if (ai != null)
                    arm = ai.Arm;
                this.arm.Version = Program.GetArmVersion();
                this.PrintInfo(localRm.GetString("label_app_armicod_newicod_added") + Environment.NewLine);
                Application.DoEvents();
            }

            this.rtbInfo.AppendText(Environment.NewLine);
            // Across the success path this method makes four steps, taking the bar from 125 to
            // 225.
            this.progressBar.PerformStep();
            
            return true;
        }

        private void CheckUsersByArm()
        {
            this.lbInfo.Text = localRm.GetString("label_check_app_users");
            this.progressBar.PerformStep();
            Application.DoEvents();
            IUserProfileManager manager = new UserProfileManager();
            IList<UserProfile> list = 
                manager.GetUserListByArm(arm);
            // A null list and an empty list both count as having no users.
            this.isHaveUsers = list != null && list.Count > 0;
            this.progressBar.PerformStep();
            this.progressBar.PerformStep();
            this.progressBar.PerformStep();
        }

        /// <summary>
        /// Runs the checks in a fixed order, because CheckUsersByArm needs the arm set by CheckIcod
        /// and CheckIcod needs the session manager that CheckFirebird builds. A false result ends
        /// with EndCheckAppication; an exception shows the error and ends through
        /// InterruptChecking. Either way the remaining steps are skipped.
        /// </summary>
        private void CheckAppication()
        {
            this.progressBar.Value = 0;
            this.progressBar.Minimum = 0;
            this.progressBar.Maximum = 500;
            // At 25 per step, 20 steps would fill the bar. The full success path makes 17, leaving
            // it at 425 of 500.
            this.progressBar.Step = 25;
            if (this.progressBar.Value == this.progressBar.Maximum)
            {
                this.progressBar.Value = this.progressBar.Minimum;
            }

            CheckAppConfig();
            
            try
            {
                bool checkFirebird = CheckFirebird();
                if (!checkFirebird)
                {
                    EndCheckAppication();
                    return;
                }
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_check_localdatabase", ex);
                InterruptChecking();
                return;
            }
            
            try
            {
                bool checkIcod = CheckIcod();
                if (!checkIcod)
                {
                    EndCheckAppication();
                    return;
                }
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog("error_check_icod", ex);
                InterruptChecking();
                return;
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_check_icod", ex);
                InterruptChecking();
                return;
            }
            
            try
            {
                CheckUsersByArm();
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog("error_check_usersbyarm", ex);
                InterruptChecking();
                return;
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_check_usersbyarm", ex);
                InterruptChecking();
                return;
            }
            this.progressBar.PerformStep();
            this.progressBar.PerformStep();
            this.progressBar.PerformStep();
            this.progressBar.PerformStep();

            // On success EndCheckAppication either continues at once or waits for the user, and
            // the button then gets focus.
            this.lbInfo.Text = localRm.GetString("label_check_app_completed");
            EndCheckAppication();
            this.btnContinue.Select();
        }

        private void EndCheckAppication()
        {
            if (isHaveCriticalError)
            {
                this.rtbInfo.Visible = true;
                this.PrintCriticalError(localRm.GetString("label_app_critical_error") + Environment.NewLine);
                // Only one handler is attached per run. Here it exits the application, and the
                // button text changes to Close.
                this.btnContinue.Click += new EventHandler(btnContinue_Click_Close);
                this.btnContinue.Text = localRm.GetString("label_btn_close");
            }
            else if (isHaveError)
            {
                this.rtbInfo.Visible = true;
                this.PrintError(localRm.GetString("label_app_error") + Environment.NewLine);
                this.btnContinue.Click += new EventHandler(btnContinue_Click);
            }
            else if (isHaveWarning)
            {
                this.rtbInfo.Visible = true;
                this.PrintWarning(localRm.GetString("label_app_warning") + Environment.NewLine);
                this.btnContinue.Click += new EventHandler(btnContinue_Click);
            }
            else
            {
                this.btnContinue.Click += new EventHandler(btnContinue_Click);
                // With no flags raised, the continue handler is called directly, so login opens
                // without a click.
                btnContinue_Click(this, new EventArgs());
            }
        }

        private bool CheckStartProgramProcess()
        {
            string processName = Application.ProductName; //My program name
            Process[] processList = Process.GetProcessesByName(processName);
            // The current process is counted in the list, so more than one match means another
            // instance with the same product name is running.
            if (processList.Length > 1)  //if there is another process with the same name
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Тестовый метод. Загрузка xsd справочников с кодировкой
        /// </summary>
        private void TestLoadXsd(string filePath)
        {
            try
            {
                // A missing file is ignored silently. Otherwise the schema is found by file name
                // only, not by full path.
                FileInfo file = new FileInfo(filePath);
                if (!file.Exists)
                {
                    return;
                }
                IXsdSchemaManager xsdSchemaManager = new XsdSchemaManager();
                XsdSchema sc = xsdSchemaManager.GetXsdSchemaByFileName(file.Name);

                FileStream fs = new FileStream(file.DirectoryName + "\\" + file.Name, FileMode.Open, FileAccess.Read);
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, bytes.Length);
                fs.Close();
                // The file bytes pass through AESDecryptor.Encrypt before storage, and the result
                // either becomes a new XsdSchema record or replaces the content of the existing
                // one.
                byte[] bytes_new = AESDecryptor.Encrypt(bytes);
                if (sc == null)
                {
                    XsdSchema newSc = new XsdSchema();
                    newSc.FileContent = new byte[bytes_new.Length];
                    newSc.FileContent = bytes_new;
                    newSc.FileName = file.Name;
                    newSc = xsdSchemaManager.createModel(newSc);
                }
                else
                {
                    sc.FileContent = new byte[bytes_new.Length];
                    sc.FileContent = bytes_new;
                    sc = xsdSchemaManager.updateModel(sc);
                }
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_load_xsd", ex);
            }
        }
    }
}
