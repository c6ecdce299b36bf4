/*
 * Checks what the program's start-up code does, using a shared database fixture that has already
 * built the starter window (db.Starter). The tests read the window's private fields through
 * TestDatabase.Field and call private static methods of the Program type through
 * TestDatabase.Invoke. Expected log lines come from the starter window's resources in the ru-RU
 * culture, so the assertions follow the resource texts rather than literals. StoreArm is also used
 * by SyncTests to create a workstation together with its chamber.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using Xunit;

namespace Carnet.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel and share the TestDatabase fixture,
    /// which xUnit passes to the constructor.
    /// </summary>
    [Collection("database")]
    public class StartTests
    {
        private readonly TestDatabase db;
        /// <summary>
        /// Looks up the resources named after FrmStarter's full type name, so the keys below must
        /// exist there.
        /// </summary>
        private readonly ResourceManager texts = new ResourceManager(typeof(FrmStarter));

        public StartTests(TestDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// Reads a non-public field of the starter window by name; the cast throws if the field
        /// does not hold a Control.
        /// </summary>
        private Control Control(string name)
        {
            return (Control)TestDatabase.Field(name).GetValue(db.Starter);
        }

        private string Text(string key)
        {
            return texts.GetString(key, new System.Globalization.CultureInfo("ru-RU"));
        }

        [Fact]
        public void StartWithoutKeyFileEndsCriticalWithClose()
        {
            // Each expected line is checked on its own with Contains, so the order of the lines in
            // the log is not tested.
            string log = Control("rtbInfo").Text;
            Assert.Contains(Text("label_app_config_progType") + " CARNET", log);
            Assert.Contains(Text("label_app_firebird_path_found"), log);
            Assert.Contains(Text("label_app_firebird_process_alreadyrunning"), log);
            Assert.Contains(Text("label_app_icod_notexist_indatadir"), log);
            Assert.Contains(Text("label_app_critical_error"), log);
            // The critical-error flag is what turns the Continue button into a Close button, as
            // the next assertion checks.
            Assert.True((bool)TestDatabase.Field("isHaveCriticalError").GetValue(db.Starter));
            Assert.Equal(Text("label_btn_close"), Control("btnContinue").Text);
            Assert.NotNull(NHibernateSessionManager.Instance.GetSession());
        }

        [Fact]
        public void NewYearResetsTheReferenceRangeOnce()
        {
            Arm arm = StoreArm();
            Type program = typeof(FrmStarter).Assembly.GetType("JalvaTor.Carnet.Program");
            // Calls the static handler with a null sender, the same way a choice event from the
            // arm list would.
            Action<Arm> choose = a => TestDatabase.Invoke(program, "OnSetCurrentArm", null, new ChooseEventArgs<Arm>(a));

            arm.ArmSettings.SetValue("ReferenceNrStart", 100);
            // Worked example: the range is 100 and is marked as last modified a year ago, so
            // choosing the arm should reset it to 1 and stamp the current year.
            arm.ArmSettings.SetValue("RangeModifyYear", DateTime.Now.Year - 1);
            ArmManager.Instance.SaveArmSettings(arm);
            choose(arm);
            Arm stored = Reload(arm);
            Assert.Equal(1, stored.ArmSettings.GetInt("ReferenceNrStart"));
            Assert.Equal(DateTime.Now.Year, stored.ArmSettings.GetInt("RangeModifyYear"));
            Assert.Same(arm, GlobalContextService.GetCurrentArm());

            // Second round: the year is now current, so the stored 100 must survive; the reset
            // happens once per year.
            arm.ArmSettings.SetValue("ReferenceNrStart", 100);
            ArmManager.Instance.SaveArmSettings(arm);
            choose(arm);
            Assert.Equal(100, Reload(arm).ArmSettings.GetInt("ReferenceNrStart"));

            AppException e = Assert.Throws<AppException>(() => choose(null));
            Assert.Equal("error_current_armundefined", e.Message);
        }

        [Theory]
        [InlineData("NumLocale", "error_parse_icod_numlocale")]
        [InlineData("kend", "error_parse_icod_kend")]
        [InlineData("sport", "error_parse_icod_sport")]
        public void KeyFileWithoutARequiredFieldIsRefused(string missing, string key)
        {
            // Each attribute except the last is followed by a space, and the pattern removes a
            // name, its quoted value and that space; for "kend" it removes kend="20301231" and
            // leaves the others intact.
            string row = "tppk=\"k\" NumLocale=\"1\" kend=\"20301231\" sadr=\"localhost\" sport=\"80\" tppn=\"AB\"";
            row = System.Text.RegularExpressions.Regex.Replace(row, missing + "=\"[^\"]*\" ", "");
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<DATAPACKET><ROWDATA><ROW " + row + "/></ROWDATA></DATAPACKET>");

            // The exception message is the resource key of the missing field, not display text.
            AppParseException e = Assert.Throws<AppParseException>(() => new StarterManager().LoadIcodFromDisk(file));
            Assert.Equal(key, e.Message);
        }

        [Fact]
        public void AliasFileKeepsItsOtherLinesAndPointsTheAliasAtTheProgramsDatabase()
        {
            // Reads the Firebird default instance folder from the local machine registry; the
            // value is joined directly to the file name, so it must end with a path separator.
            string folder = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Firebird Project\Firebird Server\Instances").GetValue("DefaultInstance");
            string aliases = folder + "aliases.conf";
            System.Text.Encoding cp1251 = System.Text.Encoding.GetEncoding(1251);
            // Code page 1251 is used for writing and reading so the Cyrillic comment line
            // round-trips byte for byte.
            File.WriteAllLines(aliases, new[] { "# Базы данных", "CARNETdb = C:\\old.fdb" }, cp1251);
            try
            {
                // The assertions expect the comment line to be unchanged, the existing alias to
                // point at the program's own database file, and no lines to be added.
                TestDatabase.Invoke(typeof(FrmStarter).Assembly.GetType("JalvaTor.Carnet.Program"), "changeAlias");
                string[] lines = File.ReadAllLines(aliases, cp1251);
                Assert.Equal("# Базы данных", lines[0]);
                Assert.EndsWith("\\Data\\DBCARNET.FDB", lines[1]);
                Assert.Equal(2, lines.Length);
            }
            finally
            {
                File.Delete(aliases);
            }
        }

        /// <summary>
        /// The chamber is saved before the arm in the same transaction because the arm references
        /// it. The session is then closed, so the returned arm is detached and later reads use a
        /// fresh session.
        /// </summary>
        internal static Arm StoreArm()
        {
            Belmevel belmevel = new Belmevel { BelmevelNr = "AB", Title = "Test chamber" };
            Arm arm = new Arm { Idx = 1, Version = "2.3", Belmevel = belmevel };
            var session = NHibernateSessionManager.Instance.GetSession();
            using (var tx = session.BeginTransaction())
            {
                session.Save(belmevel);
                session.Save(arm);
                tx.Commit();
            }
            NHibernateSessionManager.Instance.CloseSession();
            return arm;
        }

        private static Arm Reload(Arm arm)
        {
            // The settings are loaded onto the found instance separately, so assertions see what
            // was stored rather than the values set in memory.
            Arm stored = ArmManager.Instance.findModelById(arm.Id);
            ArmManager.Instance.LoadArmSettings(stored);
            return stored;
        }
    }
}
