using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
using JalvaTor.Carnet.Forms.admin.synchronization;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util;
using JalvaTor.Carnet.util.exception;
using JalvaTor.Carnet.util.xml;
using JalvaTor.Framework.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using Xunit;
using Timer = System.Windows.Forms.Timer;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace Carnet.Tests
{
    /// <summary>
    /// Synchronisation with the central server stand-in, started here on a free port of this
    /// machine, which the workstation's key record names. Each test has its own workstation and
    /// its own server data.
    /// </summary>
    [Collection("database")]
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// Static and increased with Interlocked, so every certificate stored in this process gets
        /// a distinct reference number; the first one ends in 0101.
        /// </summary>
        private static int lastNumber = 100;
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each test instance gets its own
        /// folder.
        /// </summary>
        private readonly string data = Path.Combine(Path.GetTempPath(), "carnet-cdb-" + Guid.NewGuid().ToString("N"));
        private readonly Server server;
        private readonly Arm arm;
        private readonly CertificateManager certificates = CertificateManager.Instance;

        public SyncTests(TestDatabase db)
        {
            // The files subfolder is created before the server starts on this folder.
            Directory.CreateDirectory(Path.Combine(data, "files"));
            int port = TestDatabase.FreePort();
            server = new Server(port, data);
            server.Start();
            arm = StartTests.StoreArm();
            arm.ArmIcod = new ArmIcod
            {
                IcodInfo = new IcodInfo
                {
                    armKey = "key" + arm.Id, armNr = arm.Idx, belmevelNrStr = "AB", serverAddr = "127.0.0.1",
                    serverPort = port, keyExpiration = DateTime.Today.AddYears(1)
                }
            };
            GlobalContextService.SetCurrentArm(arm);
            // The program line carries the arm's own version ("2.3"), so a version check finds
            // nothing newer unless a test overwrites this file.
            File.WriteAllText(Path.Combine(data, "versions.txt"), "program Carnet.zip " + arm.Version + "\n");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Creates the certificate, then saves it again without validation and returns the result
        /// of that update, which the tests then work with.
        /// </summary>
        private Certificate Stored(int status)
        {
            Certificate certificate = new Certificate
            {
                ReferenceNo = "RU/AB/" + DateUtilImpl.Get2LastNumOfYear() + "/" + Interlocked.Increment(ref lastNumber).ToString("0000"),
                Status = status, Arm = arm
            };
            certificate.Countries.Add(new CountryItem { Title = "Франция", Code = "FR", Idx = 1 });
            certificate.Items.Add(new CertificateItem { ItemOrder = "1", Title = "Образцы тканей" });
            certificates.createModel(certificate);
            return certificates.updateModelWithoutValidate(certificate);
        }

        private Certificate Reload(Certificate certificate)
        {
            return certificates.findModelById(certificate.Id);
        }

        /// <summary>The certificate as the central server keeps it, or null.</summary>
        private string AtServer(Certificate certificate)
        {
            // The server files certificates by blank number under the chamber and arm number; with
            // Idx 1 the folder is arms/AB_1.
            string file = Path.Combine(data, "arms", "AB_" + arm.Idx, certificate.BlankNo + ".xml");
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        private static T Control<T>(Form form, string name)
        {
            // Reads a non-public instance field by name; the cast throws if the field has a
            // different type.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Waits (handling the window's messages) until the button is enabled again, clicks it
        /// and answers the dialogs it opens: file and folder choosers
        /// are accepted as proposed, message boxes read and closed. Returns the messages.
        /// </summary>
        /// <summary>Waits (at most 10 s) for a worker's completion to enable the button again.</summary>
        private static void WaitEnabled(Button button)
        {
            // Checks at most 200 times with 50 ms pauses, about 10 s in all, and returns without
            // error if the button is still disabled. DoEvents lets the worker's completion, which
            // is raised on the UI thread, run and enable the button.
            for (int i = 0; i < 200 && !button.Enabled; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The Windows Forms timer ticks on the UI thread only while a message loop runs, here the
        /// loop of a modal dialog that PerformClick opens. Each tick records the text of any open
        /// message box and presses its OK, Save or Yes button; dialogs without such a button stay
        /// open. An empty result means no message box appeared.
        /// </summary>
        private static List<string> Click(Form form, string button)
        {
            List<string> messages = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The modal forms are copied to a list first, so the open-forms collection is not
                // enumerated while dialogs close.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null)
                        messages.Add((string)text.GetValue(open));
                    Button accept = open.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK" || b.Text == "Save" || b.Text == "Yes");
                    if (accept != null)
                        open.BeginInvoke(new Action(accept.PerformClick));
                }
            };
            Button target = Control<Button>(form, button);
            // Waits first, so a worker from an earlier click has finished before this one starts.
            WaitEnabled(target);
            timer.Start();
            try
            {
                target.PerformClick();
            }
            finally
            {
                // Stopped in finally, so the timer never answers dialogs opened by later code.
                timer.Stop();
            }
            return messages;
        }

        /// <summary>
        /// The window's workers only show the wait box (FrmProgress) on a second GUI thread while
        /// the window works. Under Mono two GUI threads at once can corrupt the native heap and end
        /// the test host, so here the workers run without the box and just enable the buttons again.
        /// </summary>
        private static FrmSynchronization WithoutWaitBox(FrmSynchronization form)
        {
            MethodInfo doWork = typeof(FrmSynchronization).GetMethod("DoWork", BindingFlags.Instance | BindingFlags.NonPublic);
            // Delegates compare equal when their target and method match, so removing this new
            // delegate unsubscribes the handler the form added; if none was added, removal does
            // nothing.
            DoWorkEventHandler waitBox = (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), form, doWork);
            foreach (string worker in new[] { "bgwSync", "bgwInFile", "bgwFromCbd" })
                Control<BackgroundWorker>(form, worker).DoWork -= waitBox;
            return form;
        }

        [Fact]
        public void SynchronizationWindowSyncsAndSavesFiles()
        {
            Certificate issued = Stored((int)CertificateStatus.Issued);
            // The reference lists the stand-in ships with (stubs/CentralServer/data).
            string shipped = Path.Combine(Environment.GetEnvironmentVariable("CARNET_REPO"), "stubs", "CentralServer", "data");
            // Appended, so the arm's program line stays first and the shipped reference list
            // versions follow it.
            File.AppendAllText(Path.Combine(data, "versions.txt"), File.ReadAllText(Path.Combine(shipped, "versions.txt")));
            foreach (string list in Directory.GetFiles(Path.Combine(shipped, "files")))
                File.Copy(list, Path.Combine(data, "files", Path.GetFileName(list)));

            FrmSynchronization form = WithoutWaitBox(new FrmSynchronization(0));
            form.Show();
            // No message box may appear during a successful synchronisation.
            Assert.Empty(Click(form, "btnStart"));

            string log = Control<RichTextBox>(form, "rtbLog").Text;
            // The server's data was empty at the start, so the log reports none of this
            // workstation's carnets at the central database.
            Assert.Contains("карнетов этого АРМ в ЦБД: 0", log);
            Assert.Contains(GlobalContextService.GetGlobalResourseManager().GetString("label_finish_synchronization"), log);
            // A Sync value of 1 marks a certificate the server has taken.
            Assert.Equal(1, Reload(issued).Sync);
            Assert.Contains("Образцы тканей", AtServer(issued));
            Assert.Contains("Выставки и ярмарки", UsageManager.Instance.getList(null, null, null).RetList.Select(u => u.Title));
            Assert.Equal("euro", JalvaTor.Carnet.manager.CurrencyManager.Instance.GetCurrencyByCode("EUR").Title);
            Assert.Contains("FRANCE", CountryManager.Instance.getList(null, null, null).RetList.Select(c => c.TitleEn));
            // The country list version from the shipped versions.txt is recorded for this arm once
            // the list is stored.
            Assert.Equal(1, ArmFileVersionManager.Instance.GetArmFileVersion(arm, "Country.xml").Version);

            string send = AppDomain.CurrentDomain.BaseDirectory + "send";
            Assert.Empty(Click(form, "btnInFile"));
            // File names start with the chamber and the two-digit arm number; the name that sorts
            // last is taken.
            string file = Directory.GetFiles(send, "AB_01_*.cod").OrderBy(f => f).Last();
            // The export is encrypted with the arm's key and holds UTF-8 text after decryption.
            Assert.Contains(issued.ReferenceNo, Encoding.UTF8.GetString(AESDecryptor.Decrypt(File.ReadAllBytes(file), arm.ArmIcod.IcodInfo.armKey)));

            string download = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "download", "DataFromServer.cod");
            // An old download is removed first, so reading the file afterwards proves this click
            // wrote it.
            if (File.Exists(download))
                File.Delete(download);
            Assert.Empty(Click(form, "btnFromCdb"));
            byte[] restore = File.ReadAllBytes(download);
            Assert.Contains("Образцы тканей", Encoding.UTF8.GetString(AESDecryptor.Decrypt(restore, arm.ArmIcod.IcodInfo.armKey)));
            form.Close();
        }

        [Fact]
        public void CountryListThatCannotBeStoredFailsTheSyncAndIsFetchedAgain()
        {
            // Announces a country list version newer than the one recorded, so the synchronisation
            // fetches the list below.
            File.AppendAllText(Path.Combine(data, "versions.txt"), "Country.xml 2\n");
            // The second entry has a three-letter code, while the other country codes in these
            // tests have two letters; the test expects storing this list to fail.
            File.WriteAllText(Path.Combine(data, "files", "Country.xml"), "<countries><country code=\"DE\" title=\"ГЕРМАНИЯ\" titleEn=\"GERMANY\"/>"
                + "<country code=\"GBR\" title=\"ВЕЛИКОБРИТАНИЯ\" titleEn=\"UNITED KINGDOM\"/></countries>");

            Assert.ThrowsAny<AppException>(() => new SynchronizationManager(arm).DoSync());
            // The recorded version stays 0, so the next synchronisation requests the list again.
            Assert.Equal(0, ArmFileVersionManager.Instance.GetArmFileVersion(arm, "Country.xml").Version);
        }

        /// <summary>The language list a synchronisation hands to the language reference.</summary>
        [Fact]
        public void LanguageListReplacesTheLanguagesAndRecordsItsVersion()
        {
            // The version record for the language list exists before the update.
            ArmFileVersionManager.Instance.createModel(new ArmFileVersion { Arm = arm, FileName = "Language.xml" });
            string xml = "<languages><language title=\"Русский\"/><language title=\"Английский\"/></languages>";

            LanguageManager.Instance.UpdateReference(arm, new InternetSyncEventArgs.ReferenceFileRecieveEventArgs(
                new MemoryStream(Encoding.UTF8.GetBytes(xml)), new FileVersion { name = "Language.xml", version = "1" }));

            // Ordinal order compares code points: А (U+0410) comes before Р (U+0420). Exactly
            // these two titles remain, so the earlier languages were replaced.
            Assert.Equal(new[] { "Английский", "Русский" }, LanguageManager.Instance.getList(null, null, null).RetList.Select(l => l.Title).OrderBy(t => t, StringComparer.Ordinal));
            // The version string "1" from the received file is recorded as the number 1.
            Assert.Equal(1, ArmFileVersionManager.Instance.GetArmFileVersion(arm, "Language.xml").Version);
        }

        [Fact]
        public void ExpiredKeyRenewalIsRefusedAndShown()
        {
            // The key expired yesterday, so a renewal request is due.
            arm.ArmIcod.IcodInfo.keyExpiration = DateTime.Today.AddDays(-1);
            FrmSynchronization form = WithoutWaitBox(new FrmSynchronization(1));
            form.Show();
            // With an expired key the file export button is disabled from the start.
            Assert.False(Control<Button>(form, "btnInFile").Enabled);

            List<string> messages = Click(form, "btnStart");

            Assert.Contains(messages, m => m.Contains("Продление ключа АРМ отклонено"));
            WaitEnabled(Control<Button>(form, "btnStart"));
            // The Start button comes back once the worker ends, but the file export stays disabled
            // after the refusal.
            Assert.False(Control<Button>(form, "btnInFile").Enabled);
            form.Close();
        }

        [Fact]
        public void BackgroundSyncMarksWhatTheServerTookAsSynced()
        {
            Certificate issued = Stored((int)CertificateStatus.Issued), spoiled = Stored((int)CertificateStatus.Corrupt);
            Assert.True(certificates.IsExistsUnsync(arm));

            // Sends the unsynced certificates found above in one call, both the issued one and the
            // spoiled one.
            new SynchronizationManager(arm).DoSyncCertificate(certificates.GetUnsyncCertificates(arm));

            Assert.Equal(1, Reload(issued).Sync);
            Assert.Equal(1, Reload(spoiled).Sync);
            Assert.Contains("cbdStatus=\"8\"", AtServer(spoiled));
            // With both marked as synced, no unsynced certificate remains for the arm.
            Assert.False(certificates.IsExistsUnsync(arm));
        }

        [Fact]
        public void VersionCheckAnnouncesOnlyANewerProgramAndSyncFetchesIt()
        {
            // The versions are equal, so no exception is thrown here.
            new SynchronizationManager(arm).CheckVersion();

            // 9.1 is newer than the arm's 2.3; the zip holds plain text so the download can be
            // compared exactly.
            File.WriteAllText(Path.Combine(data, "versions.txt"), "program Carnet.zip 9.1\n");
            File.WriteAllText(Path.Combine(data, "files", "Carnet.zip"), "program 9.1");
            SynchronizationManager manager = new SynchronizationManager(arm);
            // The exception carries the resource key and the announced version string.
            AppSyncNewVersion e = Assert.Throws<AppSyncNewVersion>(() => manager.CheckVersion());
            Assert.Equal("new_verion_avaliable", e.Message);
            Assert.Equal("9.1", e.NewVerion);

            // Accepted, the synchronisation downloads the program file for the updater.
            manager.DoSync();
            // The downloaded program file is stored at ProgramUpdateFilePath.
            Assert.Equal("program 9.1", File.ReadAllText(manager.ProgramUpdateFilePath));
        }

        [Fact]
        public void IssueReturnAndSpoilReachTheServer()
        {
            Certificate carnet = Stored((int)CertificateStatus.New), other = Stored((int)CertificateStatus.Issued);

            // Issuing changes the local status and sends the certificate, so the server's copy
            // appears at once.
            certificates.DoIssue(carnet, "Иванов", arm, CertificateStatus.New, "выдан");
            Assert.Equal((int)CertificateStatus.Issued, Reload(carnet).Status);
            Assert.Contains("cbdStatus=\"1\"", AtServer(carnet));

            // The return fields are set only in memory; DoReturned is what stores and sends them.
            carnet.Returned = DateTime.Today;
            carnet.ReturnExpert = "Петров";
            carnet.ReturnComment = "возвращен";
            certificates.DoReturned(carnet, arm);
            Assert.Contains("returnExpert=\"Петров\"", AtServer(carnet));

            // Spoiling an issued certificate is sent straight away, which is why Sync is 1 without
            // a separate synchronisation.
            certificates.DoCorrupt(other, "Петров", arm, CertificateStatus.Issued, "испорчен");
            Assert.Equal((int)CertificateStatus.Corrupt, Reload(other).Status);
            Assert.Equal(1, Reload(other).Sync);

            // The server closed the returned carnet: the next synchronisation brings that change.
            new SynchronizationManager(arm).DoSync();
            Assert.Equal((int)CertificateStatus.ANULLATED, Reload(carnet).Status);
            // The change id from the server is stored in the arm's last sync record.
            Assert.Equal(1, new ArmSyncInfoManager().GetLastArmSyncInfo(arm).LastChangeId);
        }

        [Fact]
        public void SimProjectIsDownloadedByItsNumber()
        {
            // The project is never stored locally; it exists only as XML in the server's sim
            // folder under number 77.
            Certificate project = new Certificate { ReferenceNo = "RU/AB/" + DateUtilImpl.Get2LastNumOfYear() + "/0001" };
            project.Items.Add(new CertificateItem { ItemOrder = "1", Title = "Оборудование для выставки" });
            Directory.CreateDirectory(Path.Combine(data, "sim"));
            File.WriteAllText(Path.Combine(data, "sim", "77.xml"), XmlBuilder.BuildCertificate(project));
            SynchronizationManager manager = new SynchronizationManager(arm);

            manager.DoSimProject("77");
            // The downloaded project is kept in the manager's simProject field.
            Assert.Equal("Оборудование для выставки", manager.simProject.Items.Single().Title);

            // An unknown number fails with a resource key, and the server's own text is in
            // ErrorMsgSim.
            AppSyncException e = Assert.Throws<AppSyncException>(() => manager.DoSimProject("78"));
            Assert.Equal("info_sim_response_error", e.Message);
            Assert.Contains("78 не найден", e.ErrorMsgSim.message);
        }

        [Fact]
        public void RefusalsRollBackAndFaultsAreReported()
        {
            Certificate taken = Stored((int)CertificateStatus.New), copy = Stored((int)CertificateStatus.New);
            // The duplicate reference number is set only in memory; DoIssue's validation rejects
            // it before anything is sent.
            copy.ReferenceNo = taken.ReferenceNo;
            Assert.Equal("error_certificate_validate_referenceNo_exsist", Assert.Throws<AppValidateException>(
                () => certificates.DoIssue(copy, "Иванов", arm, CertificateStatus.New, "выдан")).Message);

            Certificate foreign = Stored((int)CertificateStatus.New);
            // The chamber segment is replaced and saved without validation, so the server receives
            // a reference of another chamber and refuses it.
            foreign.ReferenceNo = foreign.ReferenceNo.Replace("RU/AB/", "RU/XX/");
            certificates.updateModelWithoutValidate(foreign);
            AppSyncValidateException refused = Assert.Throws<AppSyncValidateException>(
                () => certificates.DoIssue(foreign, "Иванов", arm, CertificateStatus.New, "выдан"));
            Assert.Contains("Карнет не может быть выдан.", refused.GetErrorDescription());
            Assert.Contains("не принадлежит палате AB", refused.GetErrorDescription());
            // After the refusal the local status is still New, so the issue was rolled back.
            Assert.Equal((int)CertificateStatus.New, Reload(foreign).Status);

            // This certificate was never sent, so the server does not know it and refuses the
            // return.
            Certificate unknown = Stored((int)CertificateStatus.Issued);
            unknown.Returned = DateTime.Today;
            Assert.Contains("не найден в ЦБД", Assert.Throws<AppSyncException>(() => certificates.DoReturned(unknown, arm)).Message);
            // The return date set in memory was not stored.
            Assert.Null(Reload(unknown).Returned);

            Certificate closed = Stored((int)CertificateStatus.Issued);
            // Sending it first lets the server know it, so the return below is accepted and closes
            // it at the server.
            new SynchronizationManager(arm).DoSyncCertificate(new List<Certificate> { closed });
            closed.Returned = DateTime.Today;
            certificates.DoReturned(closed, arm);
            Assert.Contains("закрыт в ЦБД", Assert.Throws<AppSyncException>(
                () => certificates.DoCorrupt(closed, "Петров", arm, CertificateStatus.Issued, "испорчен")).Message);
            // The refused spoiling leaves the local status at Issued.
            Assert.Equal((int)CertificateStatus.Issued, Reload(closed).Status);

            // The change the server recorded for the returned carnet names one this workstation no longer holds.
            certificates.DeleteCertificate(closed);
            AppSyncCertificateChangeException change = Assert.Throws<AppSyncCertificateChangeException>(
                () => new SynchronizationManager(arm).DoSync());
            Assert.Contains(closed.ReferenceNo, change.GetErrorString().ToString());
            // A failed synchronisation records no sync info for the arm.
            Assert.Null(new ArmSyncInfoManager().GetLastArmSyncInfo(arm));

            // With the server stopped, the synchronisation must fail with a connection exception
            // and no other exception type.
            server.Dispose();
            Assert.IsType<AppSyncConnectionException>(Assert.ThrowsAny<AppException>(() => new SynchronizationManager(arm).DoSync()));
        }
    }
}
