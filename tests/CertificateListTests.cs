using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CentralServer;
using JalvaTor.Carnet.Forms.certificate;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using Xunit;
using static JalvaTor.Framework.util.xml.PojoClasses;

namespace Carnet.Tests
{
    /// <summary>
    /// The certificate list side as the main window opens it, behind the key check: a
    /// workstation of its own (chamber AB, range 1..20) whose key names the central server
    /// stand-in started here, and its user "expert".
    /// </summary>
    [Collection("database")]
    public class CertificateListTests : IDisposable
    {
        private readonly Server server;
        private readonly Arm arm;
        private readonly UserProfile user;
        private readonly string year = DateUtilImpl.Get2LastNumOfYear();
        private readonly CertificateManager manager = CertificateManager.Instance;

        public CertificateListTests(TestDatabase db)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string data = Path.Combine(Path.GetTempPath(), "carnet-list-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            server = new Server(port, data);
            server.Start();
            arm = StartTests.StoreArm();
            arm.ArmIcod = new ArmIcod
            {
                IcodInfo = new IcodInfo { armKey = "key" + arm.Id, armNr = arm.Idx, belmevelNrStr = "AB", serverAddr = "127.0.0.1", serverPort = port }
            };
            arm.ArmSettings.SetValue("ReferenceNrStart", 1);
            arm.ArmSettings.SetValue("ReferenceNrEnd", 20);
            GlobalContextService.SetCurrentArm(arm);
            user = UserProfileManager.Instance.createModel(new UserProfile { Login = "expert", Arm = arm });
            user.UserSettings.ItemCountOnPage = 2;
            user.UserSettings.GridFontSize = 7;
            GlobalContextService.SetCurrentUser(user);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>A stored certificate of the workstation with a country and a goods line.</summary>
        private Certificate Stored(int number, CertificateStatus status, string expert = "expert", string chamber = "AB")
        {
            Certificate certificate = new Certificate
            {
                ReferenceNo = "RU/" + chamber + "/" + year + "/" + number.ToString("0000"), Status = (int)status, Arm = arm,
                Expert = expert, HolderString = "Владелец " + number, Sender = "Экспортер " + number, Currency = "EUR"
            };
            certificate.Countries.Add(new CountryItem { Title = "Франция", Code = "FR", Idx = 1 });
            certificate.Items.Add(new CertificateItem { ItemOrder = "1", Title = "Товар " + number, ItemCount = "2", Weight = "3", Cost = "4", Country = "RU" });
            manager.createModel(certificate);
            return manager.updateModelWithoutValidate(certificate);
        }

        private static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        private static void Call(object form, string handler, EventArgs e = null)
        {
            TestDatabase.Invoke(form, handler, form, e ?? EventArgs.Empty);
        }

        private static List<string> NewFiles(string pattern, Action action)
        {
            List<string> before = Directory.GetFiles(Path.GetTempPath(), pattern).ToList();
            action();
            return Directory.GetFiles(Path.GetTempPath(), pattern).Except(before).ToList();
        }

        [Fact]
        public void StatisticsCountIssuedCarnetsOfThePeriodAndExportersPrintedAndExported()
        {
            Stored(1, CertificateStatus.Issued);
            Stored(2, CertificateStatus.ReplacedIssued);
            Stored(3, CertificateStatus.New);
            FrmCertificateStat form = new FrmCertificateStat();
            form.Show();
            DataGridView stat = Get<DataGridView>(form, "dgvStat");
            Func<Dictionary<string, string>> counts = () => stat.Columns.Cast<DataGridViewColumn>()
                .ToDictionary(c => c.HeaderText, c => (string)stat.Rows[0].Cells[c.Index].Value);

            Call(form, "btnSearch_Click");
            Assert.Equal(new Dictionary<string, string> { { "ВЫДАН", "1" }, { "ВЫДАН ВЗАМЕН", "1" }, { "ВСЕГО", "2" } }, counts());
            Assert.Equal("АРМ № " + arm.Idx, stat.Rows[0].HeaderCell.Value);

            Get<DataGridView>(form, "dgvExporter").Rows[0].Cells[0].Value = "экспортер 2";
            Call(form, "btnSearch_Click");
            Assert.Equal(new Dictionary<string, string> { { "ВЫДАН ВЗАМЕН", "1" }, { "ВСЕГО", "1" } }, counts());

            string preview = Dialogs.Answer(() => Call(form, "btnPrint_Click")).Single();
            Assert.Contains("Экспортеры:", preview);
            Assert.Contains("ВЫДАН ВЗАМЕН", preview);
            Assert.DoesNotContain("Товары:", preview);
            string excel = NewFiles("*.xls", () => Call(form, "btnToExcel_Click")).Single();
            Assert.Contains("ВСЕГО", File.ReadAllText(excel));
        }
    }
}
