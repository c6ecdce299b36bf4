/*
 * Runs three data exchange jobs for the current arm: online synchronization through
 * SynchronizationManager.DoSync, writing a synchronization file through RecoveryManager, and
 * saving server data to an archive through DoRestore. Each job runs on the UI thread, and a
 * BackgroundWorker started just before it only shows a modal FrmProgress on its own thread;
 * CancelAsync is called once the job returns. The job buttons are disabled while a job runs, and
 * the shared RunWorkerCompleted handler enables them again. Load creates the manager and
 * subscribes to its events, whose handlers write into rtbLog and call Application.DoEvents so the
 * log repaints while the UI thread is busy. After a synchronization that leaves an existing update
 * file, the updater is started and the application exits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.util.exception;
using static JalvaTor.Framework.events.InternetSyncEventArgs;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using log4net;

namespace JalvaTor.Carnet.Forms.admin.synchronization
{
    public class FrmSynchronization : System.Windows.Forms.Form
    {
        private ResourceManager localRm;
        /// <summary>
        /// Mode given by the caller; only 0 enables the file and archive buttons.
        /// </summary>
        private uint formMode;
        /// <summary>
        /// Created on Load and used by btnStart and btnFromCdb; its events write into rtbLog.
        /// </summary>
        private SynchronizationManager synchronizationManager;

        public static readonly ILog log = LogManager.GetLogger(
            MethodInfo.GetCurrentMethod().DeclaringType);
        private readonly IGlobalResourceManager globalRm;

        private IContainer components;
        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tlpHeader;
        private Button btnStart;
        private Button btnInterrupt;
        private Button btnInFile;
        private Button btnFromCdb;
        private RichTextBox rtbLog;
        /// <summary>
        /// Each worker only hosts the progress dialog for one job; the jobs themselves run on the
        /// UI thread.
        /// </summary>
        private BackgroundWorker bgwFromCbd;
        private BackgroundWorker bgwSync;
        private BackgroundWorker bgwInFile;

        public FrmSynchronization(uint formMode)
            : this()
        {
            this.formMode = formMode;
        }

        private FrmSynchronization()
        {
            InitializeComponent();
            // localRm reads this form's own resource texts, and globalRm the application-wide
            // ones.
            localRm = new ResourceManager(typeof(FrmSynchronization));
            globalRm = GlobalContextService.GetGlobalResourseManager();
        }

        private void InitForm()
        {
            // RunWorkerCompleted sets these two the same way.
            btnInFile.Enabled = (formMode == 0);
            btnFromCdb.Enabled = (formMode == 0);
        }

        private void FrmSynchronization_Load(object sender, EventArgs e)
        {
            InitForm();
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
            }
            // The three subscriptions made here feed the log while the manager's jobs run.
            synchronizationManager = new SynchronizationManager(arm);
            synchronizationManager.HelloResponse += OnHelloResponse;
            synchronizationManager.SaveNewIcod += OnSaveNewIcod;
            synchronizationManager.ErrorXsd += OnErrorXsd;
        }

       private void OnHelloResponse(object sender, HelloResponseEventArgs e)
        {
            // Each server message goes on its own line, followed by one blank line; DoEvents
            // repaints the log because the UI thread is busy with the job.
            foreach (string msg in e.Response.msgList)
            {
                rtbLog.AppendText(msg + Environment.NewLine);
            };
            rtbLog.AppendText(Environment.NewLine);
            Application.DoEvents();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            rtbLog.Clear();
            // The log is cleared and the start line is written before the arm check, so a missing
            // arm still leaves that line in the log.
            rtbLog.AppendText(globalRm.GetString("label_start_synchronization") + Environment.NewLine + Environment.NewLine);

            try
            {
                Arm arm = GlobalContextService.GetCurrentArm();
                if (arm == null)
                {
                    ErrorMessage.Show("message_error", "error_current_armundefined");
                    return;
                }

                // The buttons stay disabled until RunWorkerCompleted; starting a BackgroundWorker
                // that is still busy would throw InvalidOperationException.
                btnStart.Enabled = false;
                btnFromCdb.Enabled = false;
                btnInFile.Enabled = false;

                // The worker only shows the progress dialog; DoSync below blocks the UI thread
                // until synchronization ends.
                this.bgwSync.RunWorkerAsync("label_synchronization");
                synchronizationManager.DoSync();

                rtbLog.AppendText(globalRm.GetString("label_finish_synchronization") + Environment.NewLine + Environment.NewLine);
                // Signals the progress worker once DoSync has returned; the finally block sends
                // the same signal on the failure paths.
                bgwSync.CancelAsync();

                // An update is applied only when the manager left a non-empty path and the file
                // exists; the user is told before the updater starts.
                if (!String.IsNullOrEmpty(synchronizationManager.ProgramUpdateFilePath))
                {
                    FileInfo fi = new FileInfo(synchronizationManager.ProgramUpdateFilePath);
                    if (fi.Exists)
                    {
                        MessageBox.Show(
                            globalRm.GetString("label_update_arm_program"),
                            globalRm.GetString("message_warning"),
                            MessageBoxButtons.OK);
                        ExecuteUpdateProgram(synchronizationManager.ProgramUpdateFilePath);
                    }
                }
            }
            catch (AppSyncCertificateChangeException ex)
            {
                rtbLog.AppendText(globalRm.GetString("error_sync_##_cantupdate_certificate") + Environment.NewLine);
                // Besides the message, the exception's error string is written into the log.
                rtbLog.AppendText(ex.GetErrorString().ToString());
                ErrorMessage.ShowAndLog("error_sync_##_cantupdate_certificate", ex);
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_synchronization", ex);
            }
            finally
            {
                bgwSync.CancelAsync();
            }
            Application.DoEvents();
        }

        private void ExecuteUpdateProgram(string programUpdateFilePath)
        {
            Process updaterProcess = new Process();
            // Updater.exe is looked up beside the running executable; the update file path is
            // quoted so that a path with spaces stays one argument, and the application name
            // follows it.
            updaterProcess.StartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\Updater.exe";
            updaterProcess.StartInfo.Arguments = "\"" + programUpdateFilePath + "\" " + Program.GetApplicationName();
            try
            {
                updaterProcess.Start();
            }
            catch (Exception)
            {
                // If the updater cannot start, the exception reaches btnStart_Click's handlers and
                // the application keeps running.
                throw;
            }
            // Only after a successful start is the database session closed and the process ended
            // with exit code -1, leaving the updater running on its own.
            NHibernateSessionManager.Instance.CloseSession();
            Environment.Exit(-1);
        }

        private void btnInFile_Click(object sender, EventArgs e)
        {
            rtbLog.Clear();
            try
            {
                Arm arm = GlobalContextService.GetCurrentArm();
                if (arm == null)
                {
                    ErrorMessage.Show("message_error", "error_current_armundefined");
                    return;
                }

                // The send folder beside the application is created if needed and only serves as
                // the dialog's starting folder; any folder may be chosen.
                DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "send");
                if (!di.Exists)
                {
                    di.Create();
                }

                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
                {
                    SelectedPath = di.FullName,
                    ShowNewFolderButton = true,
                    Description = localRm.GetString("select_folder_for_synchronization_file")
                };
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    btnStart.Enabled = false;
                    btnFromCdb.Enabled = false;
                    btnInFile.Enabled = false;
                    // DoEvents repaints the disabled buttons before the blocking save starts on
                    // the UI thread.
                    Application.DoEvents();
                    this.bgwInFile.RunWorkerAsync("label_save_infile");
                    RecoveryManager recoveryManager = new RecoveryManager();                    
                    recoveryManager.SaveSynchronizationFile(arm, folderBrowserDialog.SelectedPath);
                    bgwInFile.CancelAsync();
                    rtbLog.AppendText(localRm.GetString("label_synchronization_file_created") + " " + folderBrowserDialog.SelectedPath + Environment.NewLine + Environment.NewLine);
                    Application.DoEvents();
                }
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_infile_savedata", ex);
            }
            finally
            {
                bgwInFile.CancelAsync();
            }
        }

        private void btnFromCdb_Click(object sender, EventArgs e)
        {
            rtbLog.Clear();
            try
            {
                DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "download");
                if (!di.Exists)
                {
                    di.Create();
                }

                // The dialog proposes the name DataFromServer with the cod extension, and the
                // filter text comes from this form's resources.
                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    Title = localRm.GetString("select_folder_for_archive"),
                    InitialDirectory = di.FullName,
                    FileName = "DataFromServer",
                    Filter = localRm.GetString("archive_file_ext"),
                    DefaultExt = "cod"
                };
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    btnStart.Enabled = false;
                    btnFromCdb.Enabled = false;
                    btnInFile.Enabled = false;
                    Application.DoEvents();
                    this.bgwFromCbd.RunWorkerAsync("label_fromcdb_file");
                    // DoRestore receives the full path chosen in the dialog and blocks the UI
                    // thread until it returns.
                    synchronizationManager.DoRestore(saveFileDialog.FileName);
                    bgwFromCbd.CancelAsync();
                    rtbLog.AppendText(localRm.GetString("label_data_downloaded_file") + " " + saveFileDialog.FileName + Environment.NewLine + Environment.NewLine);
                    Application.DoEvents();
                }
            }
            catch (AppException ex)
            {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
            catch (Exception ex)
            {
                ErrorMessage.ShowAndLog("error_getdate_fromcbd", ex);
            }
            finally
            {
                bgwFromCbd.CancelAsync();
            }
        }
        public event SavedNewIcodEventHandler SavedNewIcod;
        public delegate void SavedNewIcodEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Handler for the manager's SaveNewIcod event; it writes the arm's icod bytes to
        /// Data\i.cod beside the executable and then raises SavedNewIcod.
        /// </summary>
        public void OnSaveNewIcod(object sender, EventArgs e)
        {
            rtbLog.AppendText(globalRm.GetString("label_trytosave_icodfile") + Environment.NewLine + Environment.NewLine);
            Application.DoEvents();

            string filePath = Path.GetDirectoryName(Application.ExecutablePath) + "\\Data\\i.cod";
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm == null)
            {
                ErrorMessage.Show("message_error", "error_current_armundefined");
                return;
            }

            // FileMode.Create overwrites an existing i.cod, and the whole byte array is written in
            // one call.
            FileStream icodFile = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            icodFile.Write(arm.ArmIcod.Icod, 0, arm.ArmIcod.Icod.Length);
            icodFile.Close();

            rtbLog.AppendText(globalRm.GetString("label_saved_icodfile_successfully") + " " + filePath + Environment.NewLine + Environment.NewLine);
            Application.DoEvents();
            // SavedNewIcod is raised only after the file was written; a missing arm returns before
            // this point.
            OnSavedNewIcod();
        }

        // Invoke the SavedNewIcod event; called whenever new icod saved
        public virtual void OnSavedNewIcod()
        {
            if (SavedNewIcod != null)
                SavedNewIcod(this, new EventArgs());
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker's thread: ShowDialog blocks that thread until FrmProgress closes,
            // and only then does the worker finish and RunWorkerCompleted fire on the UI thread.
            FrmProgress frmPrg = new FrmProgress((BackgroundWorker)sender, (string)e.Argument, 1);
            frmPrg.ShowDialog();
        }

        /// <summary>
        /// All three workers share this handler, and it enables the buttons again no matter which
        /// worker finished, the file buttons only in formMode 0 as on Load.
        /// </summary>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnStart.Enabled = true;
            btnFromCdb.Enabled = (formMode == 0);
            btnInFile.Enabled = (formMode == 0);
        }

        private void OnErrorXsd(object sender, string msg)
        {
            // Appends a fixed prefix and the manager's message, then a blank line.
            rtbLog.AppendText("Ошибка при обновлении xsd-файла. "+msg + Environment.NewLine + Environment.NewLine);
            Application.DoEvents();
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmSynchronization));
            this.tlpMain = new TableLayoutPanel();
            this.tlpHeader = new TableLayoutPanel();
            this.btnStart = new Button();
            this.btnInterrupt = new Button();
            this.btnInFile = new Button();
            this.btnFromCdb = new Button();
            this.rtbLog = new RichTextBox();
            this.bgwFromCbd = new BackgroundWorker();
            this.bgwSync = new BackgroundWorker();
            this.bgwInFile = new BackgroundWorker();
            this.tlpMain.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.tlpHeader, 0, 0);
            this.tlpMain.Controls.Add(this.rtbLog, 0, 1);
            this.tlpMain.Name = "tlpMain";
            // 
            // tlpHeader
            // 
            resources.ApplyResources(this.tlpHeader, "tlpHeader");
            this.tlpHeader.Controls.Add(this.btnStart, 0, 0);
            this.tlpHeader.Controls.Add(this.btnInterrupt, 1, 0);
            this.tlpHeader.Controls.Add(this.btnInFile, 2, 0);
            this.tlpHeader.Controls.Add(this.btnFromCdb, 3, 0);
            this.tlpHeader.Name = "tlpHeader";
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Name = "btnStart";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnInterrupt
            // 
            resources.ApplyResources(this.btnInterrupt, "btnInterrupt");
            this.btnInterrupt.Name = "btnInterrupt";
            this.btnInterrupt.UseVisualStyleBackColor = true;
            // 
            // btnInFile
            // 
            resources.ApplyResources(this.btnInFile, "btnInFile");
            this.btnInFile.Name = "btnInFile";
            this.btnInFile.UseVisualStyleBackColor = true;
            this.btnInFile.Click += new EventHandler(this.btnInFile_Click);
            // 
            // btnFromCdb
            // 
            resources.ApplyResources(this.btnFromCdb, "btnFromCdb");
            this.btnFromCdb.Name = "btnFromCdb";
            this.btnFromCdb.UseVisualStyleBackColor = true;
            this.btnFromCdb.Click += new EventHandler(this.btnFromCdb_Click);
            // 
            // rtbLog
            // 
            this.rtbLog.BackColor = System.Drawing.SystemColors.Info;
            this.rtbLog.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.rtbLog, "rtbLog");
            this.rtbLog.Name = "rtbLog";
            this.rtbLog.ReadOnly = true;
            // 
            // bgwFromCbd
            // 
            this.bgwFromCbd.WorkerSupportsCancellation = true;
            this.bgwFromCbd.DoWork += new DoWorkEventHandler(this.DoWork);
            this.bgwFromCbd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            // 
            // bgwSync
            // 
            this.bgwSync.WorkerSupportsCancellation = true;
            this.bgwSync.DoWork += new DoWorkEventHandler(this.DoWork);
            this.bgwSync.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            // 
            // bgwInFile
            // 
            this.bgwInFile.WorkerSupportsCancellation = true;
            this.bgwInFile.DoWork += new DoWorkEventHandler(this.DoWork);
            this.bgwInFile.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            // 
            // FrmSynchronization
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "FrmSynchronization";
            this.Load += new EventHandler(this.FrmSynchronization_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
