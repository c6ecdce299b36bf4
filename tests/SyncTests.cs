using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
        private static int lastNumber = 100;
        private readonly string data = Path.Combine(Path.GetTempPath(), "carnet-cdb-" + Guid.NewGuid().ToString("N"));
        private readonly Server server;
        private readonly Arm arm;
        private readonly CertificateManager certificates = CertificateManager.Instance;

        public SyncTests(TestDatabase db)
        {
            Directory.CreateDirectory(Path.Combine(data, "files"));
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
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
            File.WriteAllText(Path.Combine(data, "versions.txt"), "program Carnet.zip " + arm.Version + "\n");
        }

        public void Dispose()
        {
            server.Dispose();
        }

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
            string file = Path.Combine(data, "arms", "AB_" + arm.Idx, certificate.BlankNo + ".xml");
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        private static T Control<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Waits (handling the window's messages) until the button is enabled again, clicks it
        /// and answers the dialogs it opens: file and folder choosers
        /// are accepted as proposed, message boxes read and closed. Returns the messages.
        /// </summary>
        private static List<string> Click(Form form, string button)
        {
            List<string> messages = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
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
            for (int i = 0; i < 200 && !target.Enabled; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            timer.Start();
            try
            {
                target.PerformClick();
            }
            finally
            {
                timer.Stop();
            }
            return messages;
        }

        [Fact]
        public void SynchronizationWindowSyncsAndSavesFiles()
        {
            Certificate issued = Stored((int)CertificateStatus.Issued);
            File.AppendAllText(Path.Combine(data, "versions.txt"), "Usage.xml 2\n");
            File.WriteAllText(Path.Combine(data, "files", "Usage.xml"), "<usages><usage title=\"Выставки и ярмарки\"/></usages>");

            FrmSynchronization form = new FrmSynchronization(0);
            form.Show();
            Assert.Empty(Click(form, "btnStart"));

            string log = Control<RichTextBox>(form, "rtbLog").Text;
            Assert.Contains("карнетов этого АРМ в ЦБД: 0", log);
            Assert.Contains(GlobalContextService.GetGlobalResourseManager().GetString("label_finish_synchronization"), log);
            Assert.Equal(1, Reload(issued).Sync);
            Assert.Contains("Образцы тканей", AtServer(issued));
            Assert.Equal("Выставки и ярмарки", UsageManager.Instance.getList(null, null, null).RetList.Single().Title);
            Assert.Equal(2, ArmFileVersionManager.Instance.GetArmFileVersion(arm, "Usage.xml").Version);

            string send = AppDomain.CurrentDomain.BaseDirectory + "send";
            Assert.Empty(Click(form, "btnInFile"));
            string file = Directory.GetFiles(send, "AB_01_*.cod").OrderBy(f => f).Last();
            Assert.Contains(issued.ReferenceNo, Encoding.UTF8.GetString(AESDecryptor.Decrypt(File.ReadAllBytes(file), arm.ArmIcod.IcodInfo.armKey)));

            string download = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "download", "DataFromServer.cod");
            if (File.Exists(download))
                File.Delete(download);
            Assert.Empty(Click(form, "btnFromCdb"));
            byte[] restore = File.ReadAllBytes(download);
            Assert.Contains("Образцы тканей", Encoding.UTF8.GetString(AESDecryptor.Decrypt(restore, arm.ArmIcod.IcodInfo.armKey)));
            form.Close();
        }

        [Fact]
        public void ExpiredKeyRenewalIsRefusedAndShown()
        {
            arm.ArmIcod.IcodInfo.keyExpiration = DateTime.Today.AddDays(-1);
            FrmSynchronization form = new FrmSynchronization(1);
            form.Show();
            Assert.False(Control<Button>(form, "btnInFile").Enabled);

            List<string> messages = Click(form, "btnStart");

            Assert.Contains(messages, m => m.Contains("Продление ключа АРМ отклонено"));
            form.Close();
        }
    }
}
