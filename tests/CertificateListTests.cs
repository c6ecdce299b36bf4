/*
 * Drives the certificate list, its statistics and its dialogs through the real forms, against the
 * shared test database and a central server started per test. The constructor starts the server on
 * a free port with its own data folder. It then stores a workstation whose key points at that
 * server, gives it the number range first+1..first+20, saves user "expert" with two rows per page,
 * and makes both the current context. Each test stores certificates with Stored, opens the list
 * through a new main window, and works the forms through private fields and handlers found by
 * reflection. Modal answers the modal windows an action opens, WithMainActive runs an action
 * inside a message loop, and Dispose hides the main windows and stops the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CentralServer;
using JalvaTor.Carnet.Forms;
using JalvaTor.Carnet.Forms.certificate;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using Xunit;
using static JalvaTor.Framework.util.xml.PojoClasses;
using Timer = System.Windows.Forms.Timer;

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
        /// <summary>
        /// Interlocked.Add returns the new total, so successive instances get first = 5100, 5200
        /// and so on. With a step of 100 and ranges of at most 20 numbers, the reference numbers of
        /// two test instances never collide in the shared database.
        /// </summary>
        private static int lastFirst = 5000;
        /// <summary>The number before this test's range: numbers are unique in the shared database.</summary>
        private readonly int first = Interlocked.Add(ref lastFirst, 100);
        /// <summary>
        /// A singleton, so certificates stored here are the ones the forms read through the same
        /// manager.
        /// </summary>
        private readonly CertificateManager manager = CertificateManager.Instance;

        public CertificateListTests(TestDatabase db)
        {
            // The server listens on a port that is free when the test starts, and the workstation
            // key below names that port.
            int port = TestDatabase.FreePort();
            // A GUID-named temp folder gives each server its own data, so server-side state never
            // leaks between tests.
            string data = Path.Combine(Path.GetTempPath(), "carnet-list-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            server = new Server(port, data);
            server.Start();
            arm = StartTests.StoreArm();
            arm.ArmIcod = new ArmIcod
            {
                IcodInfo = new IcodInfo
                {
                    armKey = "key" + arm.Id, armNr = arm.Idx, belmevelNrStr = "AB", serverAddr = "127.0.0.1", serverPort = port,
                    keyExpiration = DateTime.Today.AddYears(1)
                }
            };
            arm.ArmSettings.SetValue("ArchiveFilePath", Path.GetTempPath());
            // The range is first+1..first+20, matching Ref(1)..Ref(20); the new-certificate test
            // later narrows the end to first+2 to exhaust it.
            arm.ArmSettings.SetValue("ReferenceNrStart", first + 1);
            arm.ArmSettings.SetValue("ReferenceNrEnd", first + 20);
            GlobalContextService.SetCurrentArm(arm);
            user = UserProfileManager.Instance.createModel(new UserProfile { Login = "expert", Arm = arm });
            // Two rows per page, so three stored certificates span two pages ("1 .. 2 из 3").
            // Tests that must select any row raise this to 10.
            user.UserSettings.ItemCountOnPage = 2;
            user.UserSettings.GridFontSize = 7;
            UserProfileManager.Instance.SaveUserSettings(user);
            GlobalContextService.SetCurrentUser(user);
        }

        public void Dispose()
        {
            // ToList snapshots OpenForms so hiding forms does not change the collection being
            // enumerated.
            foreach (FrmMainForm main in Application.OpenForms.OfType<FrmMainForm>().ToList())
                main.Hide();
            server.Dispose();
        }

        /// <summary>A stored certificate of the workstation with a country and a goods line.</summary>
        private Certificate Stored(int number, CertificateStatus status, string expert = "expert", string chamber = "AB")
        {
            // The holder and sender carry the number, so holder and exporter searches can single
            // out one certificate.
            Certificate certificate = new Certificate
            {
                ReferenceNo = Ref(number, chamber), Status = (int)status, Arm = arm,
                Expert = expert, HolderString = "Владелец " + number, Sender = "Экспортер " + number, Currency = "EUR"
            };
            // A country entry lets the certificate pass the country check; the invalid-certificate
            // test clears it to fail validation.
            certificate.Countries.Add(new CountryItem { Title = "Франция", Code = "FR", Idx = 1 });
            certificate.Items.Add(new CertificateItem { ItemOrder = "1", Title = "Товар " + number, ItemCount = "2", Weight = "3", Cost = "4", Country = "RU" });
            manager.createModel(certificate);
            // Callers use the returned model, which carries the stored Id that Reload and the
            // assertions compare against.
            return manager.updateModelWithoutValidate(certificate);
        }

        /// <summary>Sends the certificate to the server as issued, as an accepted issue does.</summary>
        private Certificate IssuedAtServer(int number)
        {
            Certificate certificate = Stored(number, CertificateStatus.New);
            // Issuing through the manager makes the server know this certificate, which is what
            // lets a later spoil be accepted. A certificate only stored locally is reported as
            // unknown by the server.
            manager.DoIssue(certificate, "expert", arm, CertificateStatus.New, "");
            return certificate;
        }

        private string Ref(int number, string chamber = "AB")
        {
            // Formats first+number with at least four digits. With first = 5100, Ref(2) is
            // "RU/AB/" + year + "/5102".
            return "RU/" + chamber + "/" + year + "/" + (first + number).ToString("0000");
        }

        private static T Get<T>(object form, string name)
        {
            // Searches instance fields of the form's runtime type, public or not. Private fields
            // declared on a base class are not found, and GetField then returns null, so GetValue
            // throws.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        private static void Call(object form, string handler, EventArgs e = null)
        {
            // Calls the named handler with the form itself as sender and EventArgs.Empty when no
            // arguments are given.
            TestDatabase.Invoke(form, handler, form, e ?? EventArgs.Empty);
        }

        /// <summary>
        /// Xlib entry points used by WithMainActive; they load only where libX11 is available.
        /// </summary>
        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")] private static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, IntPtr[] data, int count);
        [DllImport("libX11")] private static extern int XDeleteProperty(IntPtr display, IntPtr window, IntPtr property);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);

        /// <summary>
        /// Runs the action in a message loop of the thread (Application.Run, as the program runs the
        /// main window), with the main window active as a window manager leaves it: the root
        /// window's _NET_ACTIVE_WINDOW (of type WINDOW, atom 33), which Mono reads, names it.
        /// </summary>
        private static void WithMainActive(FrmCertificates list, Action action)
        {
            // A null display name makes Xlib use the DISPLAY environment variable.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            IntPtr root = XDefaultRootWindow(display), active = XInternAtom(display, "_NET_ACTIVE_WINDOW", false);
            // Format 32 with mode 0 replaces the property with one element, the MDI parent's
            // window handle. The property lives on the root window, so it stays after this
            // connection closes.
            XChangeProperty(display, root, active, (IntPtr)33, 32, 0, new[] { list.MdiParent.Handle }, 1);
            XCloseDisplay(display);
            // The context has no main form, so the loop runs until ExitThread is called inside the
            // posted action.
            ApplicationContext loop = new ApplicationContext();
            Exception failure = null;
            // The action is posted so it runs inside Application.Run's loop. Any exception is kept
            // and the loop is exited either way, so a failing action cannot leave the loop
            // running.
            list.BeginInvoke((Action)(() =>
            {
                try
                {
                    action();
                }
                catch (Exception x)
                {
                    failure = x;
                }
                loop.ExitThread();
            }));
            try
            {
                Application.Run(loop);
            }
            finally
            {
                // Atoms and the root window belong to the display, so the values from the first
                // connection stay valid on this new one. Deleting the property keeps the main
                // window from appearing active in later tests.
                display = XOpenDisplay(IntPtr.Zero);
                XDeleteProperty(display, root, active);
                XCloseDisplay(display);
            }
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        private static List<string> NewFiles(string pattern, Action action)
        {
            List<string> before = Directory.GetFiles(Path.GetTempPath(), pattern).ToList();
            action();
            // Only names absent before the action are returned. A file that already existed and
            // was overwritten is not reported.
            return Directory.GetFiles(Path.GetTempPath(), pattern).Except(before).ToList();
        }

        /// <summary>The list the main window opens when it starts.</summary>
        internal static FrmCertificates OpenList()
        {
            FrmMainForm main = new FrmMainForm();
            main.Show();
            // DoEvents lets the main window finish loading and open its list as an MDI child.
            // Single throws if no list, or more than one, was opened.
            Application.DoEvents();
            return main.MdiChildren.OfType<FrmCertificates>().Single();
        }

        private static DataGridView Grid(FrmCertificates list)
        {
            return Get<DataGridView>(list, "dgvCertificates");
        }

        private static List<string> Column(DataGridView grid, string column)
        {
            // Reads the formatted cell text of each row in grid order, so it reflects the current
            // page and sort.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].FormattedValue)).ToList();
        }

        private static void Select(FrmCertificates list, string referenceNo)
        {
            DataGridView grid = Grid(list);
            // First throws when the number is not on the current page, which is why some tests
            // enlarge the page.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["ColumnReferenceNo"].Value == referenceNo);
            // Moving CurrentCell changes the current row, which the goods grid and the row actions
            // follow.
            grid.CurrentCell = row.Cells["ColumnReferenceNo"];
        }

        /// <summary>
        /// Runs the action; each modal window it opens goes, in order, to the next handler: a
        /// DialogResult answers a message box (whose text is returned), an Action&lt;Form&gt; works
        /// the window and closes it. A window is worked on the tick after it shows, and the work is
        /// posted, so a window that work opens gets ticks of its own. A window no handler is left
        /// for, or nothing happening for 20 s, closes the window and is reported.
        /// </summary>
        private static List<string> Modal(Action action, params object[] handlers)
        {
            List<string> messages = new List<string>();
            // Forms already handed to a handler. They are skipped until they close, so a closing
            // window is not handled twice.
            HashSet<Form> done = new HashSet<Form>();
            Form waiting = null;
            // next is the index of the next handler. idle counts ticks while any modal window is
            // shown and resets when one is handled; 400 ticks at 50 ms make the 20 s limit.
            int next = 0, idle = 0;
            Exception failure = null;
            Timer timer = new Timer { Interval = 50 };
            // A Windows Forms timer ticks on the UI thread, so ticks also arrive while ShowDialog
            // runs its nested modal loop inside the action.
            timer.Tick += (s, e) =>
            {
                // The last visible modal form in OpenForms is taken as the one currently in front.
                Form open = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (open == null)
                    return;
                if (++idle > 400 || !done.Contains(open) && next >= handlers.Length)
                {
                    messages.Add("unexpected window " + open.Text);
                    open.Close();
                    idle = 0;
                    return;
                }
                if (done.Contains(open))
                    return;
                // The first tick that sees a window only remembers it. It is handled on the
                // following tick, after it has had a tick to finish showing.
                if (open != waiting)
                {
                    waiting = open;
                    return;
                }
                done.Add(open);
                idle = 0;
                object handler = handlers[next++];
                // A message box is recognised by its private msgbox_text field. Setting
                // DialogResult on a modal form closes it with that answer.
                FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    messages.Add((string)text.GetValue(open));
                    open.DialogResult = (DialogResult)handler;
                }
                else
                    open.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            ((Action<Form>)handler)(open);
                        }
                        catch (Exception x)
                        {
                            // Only the first failure is kept. The failing window is closed so the
                            // action can return and the failure be rethrown.
                            failure = failure ?? x;
                            open.Close();
                        }
                    }));
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (failure != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
            // Fails when any handler was never used, that is, when fewer windows opened than
            // expected.
            Assert.Equal(handlers.Length, next);
            return messages;
        }

        /// <summary>Clicks the button as the user does (its DialogResult, then its Click).</summary>
        private static void Press(Button button)
        {
            TestDatabase.Invoke(button, "OnClick", EventArgs.Empty);
        }

        private static Action<Form> Click(string button)
        {
            // Builds a Modal handler that presses the named button of the window it is given.
            return form => Press(Get<Button>(form, button));
        }

        [Fact]
        public void StatisticsCountIssuedCarnetsOfThePeriodAndExportersPrintedAndExported()
        {
            // A New certificate is stored to show it is not counted: only the two issued statuses
            // appear.
            Stored(1, CertificateStatus.Issued);
            Stored(2, CertificateStatus.ReplacedIssued);
            Stored(3, CertificateStatus.New);
            FrmCertificateStat form = new FrmCertificateStat();
            form.Show();
            DataGridView stat = Get<DataGridView>(form, "dgvStat");
            Func<Dictionary<string, string>> counts = () => stat.Columns.Cast<DataGridViewColumn>()
                .ToDictionary(c => c.HeaderText, c => (string)stat.Rows[0].Cells[c.Index].Value);

            Call(form, "btnSearch_Click");
            // Only statuses with certificates get a column, plus the total; the row header names
            // the workstation number.
            Assert.Equal(new Dictionary<string, string> { { "ВЫДАН", "1" }, { "ВЫДАН ВЗАМЕН", "1" }, { "ВСЕГО", "2" } }, counts());
            Assert.Equal("АРМ № " + arm.Idx, stat.Rows[0].HeaderCell.Value);

            // A lower-case exporter name still finds "Экспортер 2", leaving only the
            // replaced-issued certificate, and the issued column disappears.
            Get<DataGridView>(form, "dgvExporter").Rows[0].Cells[0].Value = "экспортер 2";
            Call(form, "btnSearch_Click");
            Assert.Equal(new Dictionary<string, string> { { "ВЫДАН ВЗАМЕН", "1" }, { "ВСЕГО", "1" } }, counts());

            string preview = Dialogs.Answer(() => Call(form, "btnPrint_Click")).Single();
            Assert.Contains("Экспортеры:", preview);
            Assert.Contains("ВЫДАН ВЗАМЕН", preview);
            Assert.DoesNotContain("Товары:", preview);
            // The Excel export writes a new .xls file to the temp folder; its text is read to find
            // the totals column.
            string excel = NewFiles("*.xls", () => Call(form, "btnToExcel_Click")).Single();
            Assert.Contains("ВСЕГО", File.ReadAllText(excel));
        }
        [Fact]
        public void ListPagesSortsFiltersShowsGoodsAndKeepsLayout()
        {
            Stored(1, CertificateStatus.New);
            Certificate issued = Stored(2, CertificateStatus.Issued);
            issued.Expiration = DateTime.Today.AddDays(10);
            manager.updateModelWithoutValidate(issued);
            Certificate returned = Stored(3, CertificateStatus.Issued, "other");
            returned.Returned = DateTime.Today;
            manager.updateModelWithoutValidate(returned);

            FrmCertificates list = OpenList();
            DataGridView grid = Grid(list);
            // Three certificates at two rows per page: the first page holds 2, and the next page
            // holds the remaining 1.
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("1 .. 2 из 3", Get<Label>(list, "lbPagesInfo").Text);
            Call(list, "linkNextPage_LinkClicked", new LinkLabelLinkClickedEventArgs(null));
            Assert.Single(grid.Rows.Cast<DataGridViewRow>());

            // A click on the reference header sorts by it. The first click shows Ref(1), Ref(2) on
            // the page, and the second click reverses the order so Ref(3) comes first.
            TestDatabase.Invoke(list, "dgvCertificates_ColumnHeaderMouseClick", list,
                new DataGridViewCellMouseEventArgs(grid.Columns["ColumnReferenceNo"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.Equal(new[] { Ref(1), Ref(2) }, Column(grid, "ColumnReferenceNo"));
            TestDatabase.Invoke(list, "dgvCertificates_ColumnHeaderMouseClick", list,
                new DataGridViewCellMouseEventArgs(grid.Columns["ColumnReferenceNo"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.Equal(Ref(3), Column(grid, "ColumnReferenceNo")[0]);

            // Selecting Ref(2) loads its single goods line into the goods grid.
            Select(list, Ref(2));
            DataGridView goods = Get<DataGridView>(list, "dgvCertificateItem");
            Assert.Equal("Товар 2", goods.Rows[0].Cells["ColumnTitle"].FormattedValue);

            Get<ToolStripButton>(list, "btnFilter").Checked = true;
            Call(list, "btnFilter_Click");
            // The filter's order is not asserted, so the numbers are sorted before comparing.
            Assert.Equal(new[] { Ref(1), Ref(2) }, Column(grid, "ColumnReferenceNo").OrderBy(n => n));
            Call(list, "btnNotReturned_Click");
            Assert.Equal(new[] { Ref(2) }, Column(grid, "ColumnReferenceNo"));
            Call(list, "btnExpirationDate_Click");
            // Only Ref(2) was given an expiration date, ten days ahead.
            Assert.Equal(new[] { Ref(2) }, Column(grid, "ColumnReferenceNo"));
            Call(list, "btnAllList_Click");
            // Showing the whole list restores the paging of all three certificates.
            Assert.Equal("1 .. 2 из 3", Get<Label>(list, "lbPagesInfo").Text);

            // The width is saved when the list closes and must come back in a newly opened list.
            grid.Columns["ColumnHolder"].Width = 333;
            list.Close();
            Assert.Equal(333, OpenListColumn("ColumnHolder").Width);
        }

        private DataGridViewColumn OpenListColumn(string name)
        {
            // Reloading the settings from storage ensures the new list sees what closing saved,
            // not the in-memory object.
            UserProfileManager.Instance.LoadUserSettings(user);
            return Grid(OpenList()).Columns[name];
        }

        [Fact]
        public void SearchFiltersByCriteria()
        {
            Stored(1, CertificateStatus.New);
            Stored(2, CertificateStatus.Issued);
            Certificate returned = Stored(3, CertificateStatus.Issued);
            returned.Returned = DateTime.Today;
            manager.updateModelWithoutValidate(returned);
            FrmCertificates list = OpenList();

            // The main window's Поиск, with the main window active.
            WithMainActive(list, () => Modal(() => Call(list.MdiParent, "btnSearch_Click"), (Action<Form>)(search =>
            {
                Get<TextBox>(search, "tbHolder").Text = "владелец 2";
                Press(Get<Button>(search, "btnOk"));
            })));
            Assert.Equal(new[] { Ref(2) }, Column(Grid(list), "ColumnReferenceNo"));

            // Each pair gives a status selector value and the certificate whose last four
            // reference digits are typed. With first = 5100, (-1, 3) types "5103" and expects
            // Ref(3) alone.
            foreach (var status in new[] { Tuple.Create(-1, 3), Tuple.Create(-2, 2) })
            {
                Modal(() => TestDatabase.Invoke(list, "ShowSearchForm"), (Action<Form>)(search =>
                {
                    Get<ComboBox>(search, "cbStatus").SelectedValue = status.Item1;
                    Get<MaskedTextBox>(search, "tbRefNoNr").Text = Ref(status.Item2).Substring(Ref(status.Item2).Length - 4);
                    Press(Get<Button>(search, "btnOk"));
                }));
                Assert.Equal(new[] { Ref(status.Item2) }, Column(Grid(list), "ColumnReferenceNo"));
            }

            // A search that finds nothing empties the goods too; the row menu, disabled over the
            // empty list, works again on a row once the list has rows.
            ContextMenuStrip menu = Get<ContextMenuStrip>(list, "contextMenuCertificate");
            foreach (string holder in new[] { "нет такого", "" })
            {
                Modal(() => TestDatabase.Invoke(list, "ShowSearchForm"), (Action<Form>)(search =>
                {
                    Get<TextBox>(search, "tbHolder").Text = holder;
                    Press(Get<Button>(search, "btnOk"));
                }));
                if (holder != "")
                    Assert.Empty(Get<BindingSource>(list, "bsCertificateItems").List);
                else
                    Select(list, Ref(1));
                Call(list, "contextMenuCertificate_Opening", new System.ComponentModel.CancelEventArgs());
                // The menu is disabled after the empty result and enabled again once the empty
                // search lists rows and Ref(1) is selected.
                Assert.Equal(holder == "", menu.Enabled);
            }
        }

        [Fact]
        public void ColumnsChosenAreKeptForTheUser()
        {
            Stored(1, CertificateStatus.New);
            FrmCertificates list = OpenList();
            Modal(() => list.btnColumnVisible_Click(list, EventArgs.Empty), (Action<Form>)(dialog =>
            {
                CheckedListBox columns = Get<CheckedListBox>(dialog, "clbColumns");
                // Hides the currency column, then moves the last column up one place before
                // confirming.
                int currency = columns.Items.Cast<FrmCertificates._ColumnVisible>().ToList().FindIndex(c => c.ColumnName == "ColumnCurrency");
                columns.SetItemChecked(currency, false);
                columns.SelectedIndex = columns.Items.Count - 1;
                Press(Get<Button>(dialog, "btnUp"));
                Press(Get<Button>(dialog, "btnOk"));
            }));
            Assert.False(Grid(list).Columns["ColumnCurrency"].Visible);
            // The display index after the reorder is recorded, to be compared with the reopened
            // list.
            int created = Grid(list).Columns["ColumnCreated"].DisplayIndex;
            // Mono's Application.Exit closes the list, then raises its FormClosing again once it is
            // disposed.
            list.Close();
            // The second closing runs on the disposed list; the settings it saves must still hold
            // the chosen layout.
            Call(list, "FrmCertificates_FormClosing", new FormClosingEventArgs(CloseReason.ApplicationExitCall, false));
            Assert.False(OpenListColumn("ColumnCurrency").Visible);
            Assert.Equal(created, OpenListColumn("ColumnCreated").DisplayIndex);
        }

        private string Text(string key)
        {
            // Looks up the program's own resource text, so message assertions follow its
            // localisation.
            return GlobalContextService.GetGlobalResourseManager().GetString(key);
        }

        private Certificate Reload(Certificate certificate)
        {
            // Reads the certificate again by Id; the result is null once it has been deleted.
            return manager.findModelById(certificate.Id);
        }

        /// <summary>Notes what the editor was opened with, and closes it (as a dialog result: its
        /// Close validates the empty fields of a new certificate and stays open).</summary>
        private Action<Form> Editor(List<Tuple<uint, Certificate>> opened)
        {
            return editor =>
            {
                // Records the editor's Tag as its mode (0 for new and template, 1 for edit, as
                // asserted) and the certificate it was given.
                opened.Add(Tuple.Create((uint)editor.Tag, Get<Certificate>(editor, "currentCertificate")));
                // A dialog result is set rather than Close being called, for the reason in the
                // summary.
                editor.DialogResult = DialogResult.Cancel;
            };
        }

        [Fact]
        public void NewTemplateEditAndDeleteUseTheWorkstationsRange()
        {
            Stored(1, CertificateStatus.New);
            Certificate last = Stored(3, CertificateStatus.New);
            FrmCertificates list = OpenList();
            List<Tuple<uint, Certificate>> opened = new List<Tuple<uint, Certificate>>();

            Modal(() => Call(list, "btnNewWe_Click"), Editor(opened));
            Select(list, Ref(1));
            Modal(() => Call(list, "btnTemplate_Click"), Editor(opened));
            Select(list, last.ReferenceNo);
            Modal(() => list.btnEditWe_Click(list, EventArgs.Empty), Editor(opened));
            // The three editors opened in order: new, template from Ref(1), and edit of Ref(3).
            Certificate created = opened[0].Item2, copy = opened[1].Item2, edited = opened[2].Item2;
            Assert.Equal(new uint[] { 0, 0, 1 }, opened.Select(o => o.Item1));
            // Ref(1) and Ref(3) are taken, so the new certificate gets the first free number,
            // Ref(2).
            Assert.Equal(Ref(2), created.ReferenceNo);
            Assert.Equal(new object[] { 0, CertificateStatus.New, "expert", arm.Id, "Test chamber" },
                new object[] { created.Id, created.CertificateStatus, created.Expert, created.Arm.Id, created.BelmevelInfo });
            // The template copies the goods and country of Ref(1) into an unsaved certificate (Id
            // 0) with the free number Ref(2).
            Assert.Equal(new object[] { 0, Ref(2), "Товар 1", "FR" },
                new object[] { copy.Id, copy.ReferenceNo, copy.Items.Single().Title, copy.Countries.Single().Code });
            Assert.Equal(new object[] { last.Id, "Товар 3" }, new object[] { edited.Id, edited.Items.Single().Title });

            // The selected row is still Ref(3), which is deleted from the database and from the
            // list.
            Call(list, "btnDelete_Click");
            Assert.Null(Reload(last));
            Assert.Equal(new[] { Ref(1) }, Column(Grid(list), "ColumnReferenceNo"));

            // The range 1..2 is full; a spoiled carnet's number is free again.
            arm.ArmSettings.SetValue("ReferenceNrEnd", first + 2);
            Certificate second = Stored(2, CertificateStatus.New);
            // With Ref(1) and Ref(2) used, a range ending at first+2 has no free number, and a
            // message box reports this instead of opening an editor.
            Assert.Equal(new[] { Text("error_thereIsNoFreeRefNr") }, Modal(() => Call(list, "btnNewWe_Click"), DialogResult.OK));
            second.Status = (int)CertificateStatus.Corrupt;
            manager.updateModelWithoutValidate(second);
            Modal(() => Call(list, "btnNewWe_Click"), Editor(opened));
            Assert.Equal(Ref(2), opened[3].Item2.ReferenceNo);
        }

        [Fact]
        public void IssueSpoilAndReturnChangeTheStatusOnlyWhenTheServerAccepts()
        {
            Certificate draft = Stored(1, CertificateStatus.New);
            Certificate foreign = Stored(2, CertificateStatus.New, chamber: "ZZ");
            Certificate unknown = Stored(3, CertificateStatus.Issued);
            Certificate spoiled = IssuedAtServer(4);
            // Ten rows per page put all four certificates on one page, so Select can find each of
            // them.
            user.UserSettings.ItemCountOnPage = 10;
            UserProfileManager.Instance.SaveUserSettings(user);
            FrmCertificates list = OpenList();

            Select(list, foreign.ReferenceNo);
            // The issue is refused because the number belongs to chamber ZZ while the key names
            // AB, and the status stays New.
            List<string> messages = Modal(() => Call(list, "btnIssued_Click"), Click("btnAction"), DialogResult.OK);
            Assert.Contains("не принадлежит палате AB", messages.Single());
            Assert.Equal(CertificateStatus.New, Reload(foreign).CertificateStatus);

            Select(list, draft.ReferenceNo);
            List<string> printed = Directory.GetFiles(Path.GetTempPath(), "Carnet_Template_Copy_*.pdf").ToList();
            // After the action, a Yes to the print prompt opens the print window, whose print
            // button writes one new template-copy PDF to the temp folder.
            messages = Modal(() => Call(list, "btnIssued_Click"), Click("btnAction"), DialogResult.Yes, Click("btnPrint"));
            Assert.StartsWith("Карнет выдан. Напечатать карнет № " + draft.ReferenceNo, messages.Single());
            Assert.Equal(CertificateStatus.Issued, Reload(draft).CertificateStatus);
            Assert.Single(Directory.GetFiles(Path.GetTempPath(), "Carnet_Template_Copy_*.pdf").Except(printed));

            Action<Form> returned = form =>
            {
                // The surrounding spaces are stripped: the stored return comment is "в срок".
                Get<RichTextBox>(form, "tbComment").Text = " в срок ";
                Press(Get<Button>(form, "btnAction"));
            };
            // This certificate is Issued locally but was never sent to the server, so the server
            // rejects its return.
            Select(list, unknown.ReferenceNo);
            messages = Modal(() => Call(list, "mi_return_Click"), returned, DialogResult.OK);
            Assert.Contains("не найден в ЦБД", messages.Single());
            Assert.Null(Reload(unknown).Returned);
            Select(list, draft.ReferenceNo);
            Assert.Empty(Modal(() => Call(list, "mi_return_Click"), returned));
            Assert.Equal(new object[] { DateTime.Today, "expert", "в срок" },
                new object[] { Reload(draft).Returned.Value.Date, Reload(draft).ReturnExpert, Reload(draft).ReturnComment });

            Select(list, draft.ReferenceNo);
            // The server refuses to spoil the returned carnet, so its status stays Issued.
            messages = Modal(() => Call(list, "btnCorrupt_Click"), Click("btnAction"), DialogResult.OK);
            Assert.Contains("закрыт в ЦБД", messages.Single());
            Assert.Equal(CertificateStatus.Issued, Reload(draft).CertificateStatus);
            Select(list, spoiled.ReferenceNo);
            // The carnet issued at the server and never returned is spoiled without any message
            // box.
            Assert.Empty(Modal(() => Call(list, "btnCorrupt_Click"), Click("btnAction")));
            Assert.Equal(CertificateStatus.Corrupt, Reload(spoiled).CertificateStatus);
            // The spoiled certificate's stored XML still deserialises with its goods line.
            Assert.Equal("Товар 4", XmlParser.DeserializeCertificate(Reload(spoiled), arm).Items.Single().Title);
        }

        [Fact]
        public void CarnetIsPreviewedAndCarnetAndAnnexAreExportedToPdf()
        {
            Certificate carnet = Stored(1, CertificateStatus.Issued);
            FrmCertificates list = OpenList();
            Select(list, carnet.ReferenceNo);
            string preview = Dialogs.Answer(() => list.btnViewWe_Click(list, EventArgs.Empty)).Single();
            Assert.Contains("КАРНЕТ АТА № " + carnet.ReferenceNo, preview);
            Assert.Contains("Товар 1", preview);

            // The folder chooser proposes the program's folder.
            Dialogs.Answer(() => Call(list, "btnCertificateToPdf_Click"));
            Dialogs.Answer(() => Call(list, "btnAnnexToPdf_Click"));
            // The file name is the reference number with slashes replaced by underscores; the
            // annex adds "_annex".
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, carnet.ReferenceNo.Replace("/", "_"));
            Assert.Contains(carnet.ReferenceNo, File.ReadAllText(file + ".pdf"));
            Assert.Contains(carnet.ReferenceNo, File.ReadAllText(file + "_annex.pdf"));

            // The main window's Печать, with the main window active, prints the selected carnet.
            List<string> printed = NewFiles("Carnet_Template_Copy_*.pdf",
                () => WithMainActive(list, () => Modal(() => Call(list.MdiParent, "btnPrint_Click"), Click("btnPrint"))));
            Assert.Contains(carnet.ReferenceNo, File.ReadAllText(printed.Single()));
        }

        [Fact]
        public void InvalidCertificateMessageOpensTheCertificateInTheEditor()
        {
            Certificate invalid = Stored(1, CertificateStatus.New);
            // Without countries the certificate fails validation when issued.
            invalid.Countries.Clear();
            manager.updateModelWithoutValidate(invalid);
            FrmCertificates list = OpenList();
            Select(list, invalid.ReferenceNo);
            List<Tuple<uint, Certificate>> opened = new List<Tuple<uint, Certificate>>();
            string content = null;
            // The validation message window is read, and its editor button opens the editor
            // answered by the second handler.
            Modal(() => Call(list, "btnIssued_Click"), (Action<Form>)(message =>
            {
                content = Get<Label>(message, "lbContent").Text;
                Press(Get<Button>(message, "btnEditorOpen"));
            }), Editor(opened));
            Assert.Equal(Text("error_certificate_validate_countryListIsEmpty"), content);
            // The editor opens in mode 1 on the same stored certificate.
            Assert.Equal(new object[] { 1u, invalid.Id }, new object[] { opened.Single().Item1, opened.Single().Item2.Id });
        }
    }
}
