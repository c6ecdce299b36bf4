/*
 * Drives the certificate editor through the certificate list, both for a new certificate and for
 * one first stored with SaveCertificateFromEditor. Each test checks what the form shows, which
 * windows it raises and what CertificateManager reads back afterwards. The constructor prepares
 * the state every test relies on: a stored workstation with its key record, a private block of
 * reference numbers, the current workstation and user, and the currency and country references.
 * New and Edit open the editor and hand it to a callback. Rows, Type and Marked read and write the
 * goods rows and their marks, and Answer closes and records any modal window an action opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.certificate;
using JalvaTor.Carnet.Forms.controls;
using JalvaTor.Carnet.Forms.controls.holder;
using JalvaTor.Carnet.Forms.editor;
using JalvaTor.Carnet.Forms.import;
using JalvaTor.Carnet.Forms.reference;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util;
using JalvaTor.Carnet.util.xml;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using Xunit;
using static Carnet.Tests.ReferenceListTests;
using static JalvaTor.Framework.util.xml.PojoClasses;
using ErrorProvider = JalvaTor.Carnet.Forms.controls.ErrorProvider;
using Timer = System.Windows.Forms.Timer;

namespace Carnet.Tests
{
    /// <summary>
    /// The certificate editor (J8-J10) opened as the certificate list opens it, a new certificate
    /// with New and a stored one with Edit, and the rules it rests on: validation marks, the
    /// numbering of the goods, the sum in words.
    /// </summary>
    [Collection("database")]
    public class EditorTests
    {
        /// <summary>
        /// Shared counter for the reference-number bases. Interlocked.Add returns the new total, so
        /// the first instance gets 8050, the next 8100, and so on, and no two instances share a
        /// block of numbers.
        /// </summary>
        private static int lastFirst = 8000;
        private readonly int first = Interlocked.Add(ref lastFirst, 50);
        private readonly Arm arm;

        public EditorTests(TestDatabase db)
        {
            arm = StartTests.StoreArm();
            // The workstation's reference-number range becomes first+1 to first+49. With first =
            // 8050 that is 8051 to 8099, and the number Draft builds from first+10 (8060) falls
            // inside it.
            arm.ArmSettings.SetValue("ReferenceNrStart", first + 1);
            arm.ArmSettings.SetValue("ReferenceNrEnd", first + 49);
            // The archive folder setting is pointed at the temp directory, so it names a folder
            // that exists.
            arm.ArmSettings.SetValue("ArchiveFilePath", Path.GetTempPath());
            // The key record is valid for a year. SimProjectReplacesTheEditedCertificate later
            // changes IcodInfo.serverPort on this same object so that the editor reaches a live
            // server.
            arm.ArmIcod = new ArmIcod { Arm = arm, KeyExpiration = DateTime.Today.AddYears(1), IcodInfo = new IcodInfo { armKey = "key" + arm.Id,
                armNr = arm.Idx, belmevelNrStr = "AB", serverAddr = "127.0.0.1", serverPort = 9, keyExpiration = DateTime.Today.AddYears(1) } };
            // Save, Flush and CloseSession write the key record to the database before any form
            // opens.
            NHibernateSessionManager.Instance.GetSession().Save(arm.ArmIcod);
            NHibernateSessionManager.Instance.GetSession().Flush();
            NHibernateSessionManager.Instance.CloseSession();
            // The workstation and user are made current before any form opens. The login "editor"
            // is what NewCertificateIsFilledPreviewedAndStored later expects to find in
            // stored.Expert.
            GlobalContextService.SetCurrentArm(arm);
            GlobalContextService.SetCurrentUser(UserProfileManager.Instance.createModel(new UserProfile { Login = "editor", Arm = arm }));
            // Two currencies for the sum-in-words cases, and the country FR, which every draft's
            // goods and country list use.
            Fill(new Currency { Code = "EUR", Title = "euro" }, new Currency { Code = "RUB", Title = "rouble" });
            Fill(new Country { Code = "FR", Title = "ФРАНЦИЯ", TitleEn = "FRANCE" });
        }

        /// <summary>Opens the editor for a new certificate from the list and works it while it is up.</summary>
        private static void New(Action<FrmEditor> act)
        {
            FrmCertificates list = CertificateListTests.OpenList();
            // The list's New handler is called by name. Drive runs it and passes the editor it
            // opens to act, and the list's MDI parent is hidden only after that.
            Drive(() => Call(list, "btnNewWe_Click"), act);
            list.MdiParent.Hide();
        }

        /// <summary>Stores the draft, opens it from the list with Edit and works the editor while it is up.</summary>
        private void Edit(Certificate draft, Action<FrmEditor> act)
        {
            // The draft is tied to this test's workstation and given FR in its country list, then
            // stored, so that the list opened next already has its row.
            draft.Arm = arm;
            draft.Countries.Add(new CountryItem { Idx = 1, Code = "FR", TitleEn = "FRANCE" });
            new CertificateListAction().SaveCertificateFromEditor(draft);
            FrmCertificates list = CertificateListTests.OpenList();
            DataGridView grid = Get<DataGridView>(list, "dgvCertificates");
            // Single fails unless exactly one row carries the draft's reference number. That row's
            // cell becomes current, so btnEditWe_Click opens the editor on it.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["ColumnReferenceNo"].Value == draft.ReferenceNo).Cells["ColumnReferenceNo"];
            Drive(() => list.btnEditWe_Click(list, EventArgs.Empty), act);
            list.MdiParent.Hide();
        }

        private Certificate Draft(params string[][] goods)
        {
            // The number is RU/AB/, then the two digits from DateUtilImpl.Get2LastNumOfYear, then
            // first+10 in four digits, e.g. RU/AB/yy/8060 when first is 8050.
            Certificate certificate = new Certificate { ReferenceNo = "RU/AB/" + DateUtilImpl.Get2LastNumOfYear() + "/" + (first + 10).ToString("0000"), Currency = "EUR" };
            // Each goods array is read by position (number, title, pieces, weight, value,
            // country), so an array shorter than six throws.
            foreach (string[] g in goods)
                certificate.Items.Add(new CertificateItem { ItemOrder = g[0], Title = g[1], ItemCount = g[2], Weight = g[3], Cost = g[4], Country = g[5] });
            return certificate;
        }

        /// <summary>The goods rows shown.</summary>
        private static CertificateItemString[] Rows(FrmEditor editor)
        {
            // itemStrings holds only the row controls of the page being shown. With 21 goods and
            // the pager on page 2, InvalidFieldsRowsAndPagesAreMarkedAndSaveIsRefused finds a
            // single row there.
            return Get<IList<CertificateItemString>>(editor, "itemStrings").ToArray();
        }

        /// <summary>Types a goods row's fields (number, description, pieces, weight, value, country).</summary>
        private static void Type(CertificateItemString row, params string[] values)
        {
            // Values go to the boxes by position, so fewer values leave the later boxes untouched.
            // The five-value call in the new-certificate test leaves the country box empty.
            string[] boxes = { "tbItemOrder", "tbTitle", "tbItemCount", "tbWeight", "tbCost", "tbCountry" };
            for (int i = 0; i < values.Length; i++)
            {
                TextBoxBase box = Get<TextBoxBase>(row, boxes[i]);
                box.Text = values[i];
                // WriteValue pushes the text into the bound item at once. Setting Text alone would
                // wait for validation, because the bindings are OnValidation.
                box.DataBindings["Text"].WriteValue();
            }
        }

        private static bool Marked(Control owner, string provider, string field)
        {
            // provider and field name members of owner, e.g. m_ErrorProvider or m_WarningProvider
            // and a box name. IsErrorControl tells whether that provider holds a mark on that
            // control.
            return Get<ErrorProvider>(owner, provider).IsErrorControl(Get<Control>(owner, field));
        }

        /// <summary>
        /// Runs the action, answering every window it opens with the result; gives the texts of
        /// the message boxes and, of the other windows, their title and texts.
        /// </summary>
        private static string[] Answer(Action action, DialogResult result = DialogResult.OK)
        {
            List<string> seen = new List<string>();
            // Forms already open before the action are excluded, so only the windows the action
            // opens are answered.
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A WinForms timer ticks on the UI thread, inside the message loop that ShowDialog
            // runs. It can therefore close a window while action() is still blocked waiting for
            // it.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the matches first, because closing a form changes
                // Application.OpenForms while the loop runs.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !before.Contains(f)).ToList())
                {
                    // If the form's type has a private instance field msgbox_text, that text is
                    // recorded alone. Any other window is recorded as its title, a colon, and the
                    // texts of all its descendant controls joined by spaces.
                    var text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    seen.Add(text != null ? (string)text.GetValue(form) : form.Text + ": " + string.Join(" ", Descendants(form).Select(c => c.Text)));
                    // DialogResult is set before Close, so ShowDialog returns this result to the
                    // code that opened the window. In the cancel step, Cancel keeps the editor
                    // open.
                    form.DialogResult = result;
                    form.Close();
                }
            };
            timer.Start();
            // The timer is disposed even when the action throws, so it cannot close windows that
            // belong to a later test.
            try { action(); } finally { timer.Dispose(); }
            return seen.ToArray();
        }

        internal static IEnumerable<Control> Descendants(Control control)
        {
            // Depth-first: each child comes first, then all of its descendants. It is used to
            // reach controls of dialogs that are only known as Form, such as a file dialog's empty
            // combo box and its Open button.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        [Fact]
        public void NewCertificateIsFilledPreviewedAndStored()
        {
            Fill(new Holder { Title = "ЗАО Вектор", Town = "Тверь", Address = "ул. Мира, 1" });
            Fill(new Usage { Title = "Выставка" });
            Certificate certificate = null, cancelled = null;
            // Cancel: Нет keeps the editor, Да closes it and stores nothing (the next New gets the same number).
            New(editor =>
            {
                // This first editor's certificate is kept, so its reference number can be compared
                // with the one the next New offers.
                cancelled = editor.currentCertificate;
                Assert.Contains("Вы действительно хотите выйти", Answer(() => Call(editor, "btnCancel_Click"), DialogResult.Cancel).Single());
                Assert.True(editor.Visible);
                // After the Cancel answer has kept the editor, a second call answered OK shows
                // exactly one box and closes the editor.
                Assert.Single(Answer(() => Call(editor, "btnCancel_Click")));
                Assert.False(editor.Visible);
            });
            Assert.Null(CertificateManager.Instance.GetCertificateByRefNo(cancelled.ReferenceNo));
            New(editor =>
            {
                certificate = editor.currentCertificate;
                Assert.Equal(cancelled.ReferenceNo, certificate.ReferenceNo);
                // A new certificate starts with one empty goods row.
                Assert.Single(Rows(editor));
                // Double-clicking the holder box opens HolderLineManage. Only Title and Town are
                // typed before the accept button confirms.
                Drive<HolderLineManage>(() => Call(editor, "tbHolder_DoubleClick"), dialog =>
                {
                    Find<TextBox>(dialog, "Title").Text = "ООО Ромашка";
                    Find<TextBox>(dialog, "Town").Text = "Москва";
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                // The address box shows the typed town followed by a country name that no field
                // was given.
                Assert.Equal("Москва, РОССИЙСКАЯ ФЕДЕРАЦИЯ", Get<RichTextBox>(editor, "tbHolderAddress").Text);
                // mi_holder_add stores the typed holder in the reference list and reports it with
                // a single message box.
                Assert.Equal(new[] { "Запись добавлена в справочник." }, Answer(() => Call(editor, "mi_holder_add_Click")));
                Assert.Contains(HolderManager.Instance.getList(null, null, null).RetList, h => h.Title == "ООО Ромашка");

                // The holder list's current entry is chosen. The expected result is ЗАО Вектор,
                // which Fill stored at the start, and it replaces the typed holder.
                Drive<FrmHolderList>(() => Call(editor, "mi_holder_choose_Click"), list => Call(list, "btnChoose_Click"));
                Assert.Equal("ЗАО Вектор", Get<RichTextBox>(editor, "tbHolder").Text);

                // Five representatives, Петров0 to Петров4, go in through the dialog. A sixth
                // btnAddRepresentative call opens no modal window at all, since Answer records
                // nothing.
                for (int i = 0; i < 5; i++)
                    Drive<RepresentativeLineManage>(() => Call(editor, "btnAddRepresentative_Click"), dialog =>
                    {
                        Find<TextBox>(dialog, "LastName").Text = "Петров" + i;
                        Find<TextBox>(dialog, "FirstName").Text = "Пётр";
                        ((Button)dialog.AcceptButton).PerformClick();
                    });
                Assert.Empty(Answer(() => Call(editor, "btnAddRepresentative_Click")));
                // Row index 4 is the fifth one added. Cell 1 shows the last name, then the first
                // name.
                Assert.Equal("Петров4 Пётр", Get<DataGridView>(editor, "dgvRepresentatives").Rows[4].Cells[1].Value);

                // Usage and country are each taken from their list's current entry. The grids show
                // them in cell 1 and cell 2.
                Drive<FrmUsageList>(() => Call(editor, "btnChooseUsage_Click"), list => Call(list, "btnChoose_Click"));
                Drive<FrmCountryList>(() => Call(editor, "btnChooseCountry_Click"), list => Call(list, "btnChoose_Click"));
                Assert.Equal("Выставка", Get<DataGridView>(editor, "dgvUsages").Rows[0].Cells[1].Value);
                Assert.Equal("FR", Get<DataGridView>(editor, "dgvCountries").Rows[0].Cells[2].Value);

                // Number through value are filled, leaving the country box for the context menu
                // below. The weight is typed with a comma, the value with a point.
                Type(Rows(editor)[0], "1", "Образцы тканей", "1", "2,5", "1234.5");
                TextBox country = Get<TextBox>(Rows(editor)[0], "tbCountry");
                Assert.Null(Get<ContextMenu>(country, "context_menu")); // Mono's own menu, which it would show (modal) before the strip
                // The context-menu message is sent straight to the box's WndProc, so the editor's
                // cmsCertificateItem strip opens without a mouse.
                TestDatabase.Invoke(country, "WndProc", Message.Create(country.Handle, 0x7B /* WM_CONTEXTMENU, a right click */, country.Handle, (IntPtr)(-1)));
                ToolStripItem chooseCountry = Get<ToolStripItem>(editor, "fis_mi_choose_country");
                Assert.True(editor.cmsCertificateItem.Visible && chooseCountry.Visible);
                // The strip's choose-country item opens the country list with btnChoose visible.
                // Choosing there fills the first item's country.
                Drive<FrmCountryList>(() => chooseCountry.PerformClick(), list =>
                {
                    Assert.True(Find<Button>(list, "btnChoose").Visible);
                    Call(list, "btnChoose_Click");
                });
                Assert.Equal("FR", editor.currentCertificate.Items[0].Country);
                // The currency is set through the bound SelectedValue and committed before the sum
                // text is built from the certificate.
                ComboBox currency = Get<ComboBox>(editor, "cbCurrency");
                currency.SelectedValue = "EUR";
                currency.DataBindings["SelectedValue"].WriteValue();
                Call(editor, "btnPrepareSumText_Click");
                // 1234.5 is shown as 1234.50: the whole part is written in words and the cents
                // stay as a number.
                Assert.Equal("This general list contains 1 Items of total value 1234.50 EUR (one thousand two hundred thirty four euro 50 cents)",
                    Get<RichTextBox>(editor, "tbSumText").Text);

                // Selecting tab 1 builds the preview, and no window may open while it does.
                Assert.Empty(Answer(() => Get<TabControl>(editor, "tabControl1").SelectedIndex = 1));
                // The preview's text has the item number and the title on one line, padded with
                // spaces.
                Assert.Contains("1       Образцы тканей", Get<FastReport.Preview.PreviewControl>(editor, "pcCertificate").Text);

                Call(editor, "btnSave_Click");
            });
            Certificate stored = CertificateManager.Instance.GetCertificateByRefNo(certificate.ReferenceNo);
            // The stored record holds the chosen holder, the selected currency and the current
            // user's login as expert.
            Assert.Equal(new object[] { "ЗАО Вектор", "EUR", "editor" }, new object[] { stored.HolderString, stored.Currency, stored.Expert });
            Assert.Contains("Образцы тканей", stored.XmlContent);
            Assert.Contains("Петров4 Пётр", stored.RepresentativeString);
        }

        /// <summary>Save keeps the text of the box that still has the focus, a header box or a goods line's, both bound OnValidation.</summary>
        [Theory]
        [InlineData(false, "tbInsuranceCertificate", "СТР-77")]
        [InlineData(true, "tbCost", "15007")]
        public void SaveCommitsTheFocusedBox(bool goodsLine, string box, string text)
        {
            // Besides its one good, the draft gets a holder, a representative and a sum text, so
            // that Save goes through and closes the editor.
            Certificate draft = Draft(new[] { "1", "Ковёр", "1", "3", "1500", "FR" });
            draft.HolderItem = new Holder { Title = "ООО Ковры", Town = "Омск" };
            draft.SetHolderString();
            draft.Representatives.Add(new RepresentativeItem { Idx = 1, Title = "Орлов Иван", LastName = "Орлов", FirstName = "Иван" });
            draft.SumText = "Fifteen hundred euro";
            Edit(draft, editor =>
            {
                // Depending on the case, the box is looked up on the single goods row or on the
                // editor itself.
                TextBoxBase field = Get<TextBoxBase>(goodsLine ? (object)Rows(editor).Single() : editor, box);
                field.Focus();
                // Text is set without WriteValue. Only Save's own commit of the focused box can
                // bring this text into the stored certificate.
                field.Text = text;
                Call(editor, "btnSave_Click");
                Assert.False(editor.Visible);
            });
            Certificate saved = CertificateManager.Instance.GetCertificateByRefNo(draft.ReferenceNo);
            Assert.Equal(text, goodsLine ? saved.Items.Single().Cost : saved.InsuranceCertificate);
        }

        [Fact]
        public void InvalidFieldsRowsAndPagesAreMarkedAndSaveIsRefused()
        {
            // There are 21 goods, and only the last has value 1,234. Page 2 holds just that one
            // row, so the page size is 20, and only page 2 counts as an error page.
            Edit(Draft(Enumerable.Range(1, 21).Select(i => new[] { "" + i, "Товар " + i, "1", "1", i == 21 ? "1,234" : "10", "FR" }).ToArray()), editor =>
            {
                // This draft has no holder, so the holder box is marked as soon as the editor
                // opens.
                Assert.True(Marked(editor, "m_ErrorProvider", "tbHolder"));
                Pager pager = Get<Pager>(editor, "pagerCertificateItems");
                Assert.Equal(new[] { false, true }, new[] { pager.IsErrorPage(1), pager.IsErrorPage(2) });
                // Selecting 2 in the pager combo loads page 2's rows.
                Get<ComboBox>(editor, "cbTable1Pager").SelectedValue = 2;
                CertificateItemString row = Rows(editor).Single();
                // On that row the value box is marked and the weight box is not.
                Assert.Equal(new[] { true, false }, new[] { Marked(row, "m_ErrorProvider", "tbCost"), Marked(row, "m_ErrorProvider", "tbWeight") });
                // Save with marked fields shows one message box and leaves the editor open. The
                // explicit Close ends the callback.
                Assert.Contains("Не все данные заполнены правильно", Answer(() => Call(editor, "btnSave_Click")).Single());
                Assert.True(editor.Visible);
                editor.Close();
            });
        }

        [Fact]
        public void NumberingIsCheckedAndRenumbered()
        {
            // The orders are 1-2, 4 and 5-6. After 1-2 the next should be 3, so the second row is
            // the first one out of sequence.
            Edit(Draft(new[] { "1-2", "Ткани", "2", "1", "10", "FR" }, new[] { "4", "Нитки", "1", "1", "10", "FR" }, new[] { "5-6", "Пуговицы", "2", "1", "10", "FR" }), editor =>
            {
                Assert.Equal(new[] { "Нарушена нумерация товаров." }, Answer(() => Call(editor, "btnCheckNumeric_Click")));
                // The out-of-sequence row gets a warning mark from m_WarningProvider, not an error
                // mark.
                Assert.True(Marked(Rows(editor)[1], "m_WarningProvider", "tbItemOrder"));
                Assert.Empty(Answer(() => Call(editor, "btnRenumber_Click")));
                // Renumbering keeps each range's length: 1-2 stays, 4 becomes 3, and 5-6 becomes
                // 4-5. The row box shows the new value too.
                Assert.Equal(new[] { "1-2", "3", "4-5" }, editor.currentCertificate.Items.Select(i => i.ItemOrder));
                Assert.Equal("3", Get<TextBox>(Rows(editor)[1], "tbItemOrder").Text);
                Assert.Equal(new[] { "Нумерация товара впорядке." }, Answer(() => Call(editor, "btnCheckNumeric_Click")));
                editor.Close();
            });
        }

        /// <summary>
        /// 0.5 becomes 0.50 and "zero rouble 50 kopecks". 0.333 is cut to 0.33 in both the figure
        /// and the words. A whole 3000 names no cents, leaving a space before the closing bracket.
        /// </summary>
        [Theory]
        [InlineData("RUB", "0.5", "This general list contains 1 Items of total value 0.50 RUB (zero rouble 50 kopecks)")]
        [InlineData("EUR", "3000", "This general list contains 1 Items of total value 3000.00 EUR (three thousand euro )")]
        [InlineData("RUB", "0.333", "This general list contains 1 Items of total value 0.33 RUB (zero rouble 33 kopecks)")]
        public void SumInWordsNamesTheWholeAndTheCents(string currency, string cost, string text)
        {
            Certificate draft = Draft(new[] { "1", "Ткани", "1", "1", cost, "FR" });
            draft.Currency = currency;
            Edit(draft, editor =>
            {
                Call(editor, "btnPrepareSumText_Click");
                Assert.Equal(text, editor.currentCertificate.SumText);
                editor.Close();
            });
        }

        [Fact]
        public void GoodsComeFromAnXlsFile()
        {
            // A new GUID in the name means no earlier run's workbook is picked up.
            string file = Path.Combine(Path.GetTempPath(), "goods-" + Guid.NewGuid().ToString("N") + ".xls");
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = book.CreateSheet("Товары");
            // Row 0 holds headers and row 2 is empty. Only the two data rows are expected to
            // become goods.
            object[][] rows = { new object[] { "№", "Наименование", "Мест", "Вес", "Стоимость", "Страна" },
                new object[] { 1, "Образцы тканей", 2, 12.5, 100.25, "FR" }, new object[0], new object[] { 3, "Нитки", 1, 0.3, 7, "DE" } };
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] is string) row.CreateCell(c).SetCellValue((string)rows[r][c]);
                    else row.CreateCell(c).SetCellValue(Convert.ToDouble(rows[r][c]));
                }
            }
            using (var stream = File.Create(file)) book.Write(stream);
            // The draft's single good, Старое, is expected to be replaced by the imported rows,
            // not kept beside them.
            Edit(Draft(new[] { "1", "Старое", "1", "1", "1", "FR" }), editor =>
            {
                // btnExcel opens a dialog reachable only as Form. The file path goes into its
                // empty combo box and Open confirms it.
                Drive<Form>(() => Call(editor, "btnExcel_Click"), dialog =>
                {
                    Descendants(dialog).OfType<ComboBox>().Single(c => c.Text == "").Text = file;
                    Descendants(dialog).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                });
                Assert.Equal(new[] { "Образцы тканей", "Нитки" }, Rows(editor).Select(r => Get<RichTextBox>(r, "tbTitle").Text));
                // The pager label counts the imported goods.
                Assert.Equal("Всего товаров: 2", Get<Label>(editor, "lbTable1Pager1").Text);
                // Numbers come back with a point, as in 12.5. Whole numbers, such as 7, come back
                // without decimals.
                Assert.Equal(new[] { "1|2|12.5|100.25|FR", "3|1|0.3|7|DE" },
                    editor.currentCertificate.Items.Select(i => string.Join("|", i.ItemOrder, i.ItemCount, i.Weight, i.Cost, i.Country)));
                editor.Close();
            });
        }

        [Fact]
        public void SimProjectReplacesTheEditedCertificate()
        {
            // A fresh temp folder with a sim subfolder is the data folder given to
            // CentralServer.Server. P-7.xml in it is the project to download.
            string data = Path.Combine(Path.GetTempPath(), "carnet-sim-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(data, "sim"));
            int port = TestDatabase.FreePort();
            // The key record's port is switched to a free one, which the server below listens on.
            arm.ArmIcod.IcodInfo.serverPort = port;
            Certificate project = Draft(new[] { "1-3", "Мебель выставочная", "3", "40", "900", "IT" });
            project.HolderItem = new Holder { Title = "ООО Выставка", Town = "Казань" };
            project.SetHolderString();
            project.Representatives.Add(new RepresentativeItem { Idx = 1, Title = "Сидоров Олег", LastName = "Сидоров", FirstName = "Олег" });
            project.Countries.Add(new CountryItem { Idx = 1, Code = "IT", TitleEn = "ITALY" });
            File.WriteAllText(Path.Combine(data, "sim", "P-7.xml"), XmlBuilder.BuildCertificate(project));
            Certificate draft = Draft(new[] { "1", "Старое", "1", "1", "1", "FR" });
            // The server is disposed when the block ends, after the editor has been worked and
            // saved.
            using (var server = new CentralServer.Server(port, data))
            {
                server.Start();
                Edit(draft, editor =>
                {
                    // download opens the SIM dialog, types the number and accepts. A recorded
                    // message box means the server refused, and the dialog is then closed by hand.
                    Action<string> download = number => Drive<FrmSimConnection>(() => Call(editor, "btnSim_Click"), dialog =>
                    {
                        Descendants(dialog).OfType<TextBox>().Single().Text = number;
                        string[] shown = Answer(() => ((Button)dialog.AcceptButton).PerformClick());
                        if (shown.Length > 0)
                        {
                            Assert.Equal("Центральный сервер вернул ошибку на запрос проекта карнета.\nПроект СИМ P-8 не найден", shown.Single());
                            dialog.Close();
                        }
                    });
                    // An unknown project number leaves the goods as they were.
                    download("P-8");
                    Assert.Equal("Старое", Get<RichTextBox>(Rows(editor).Single(), "tbTitle").Text);
                    download("P-7");
                    Assert.Equal("ООО Выставка", Get<RichTextBox>(editor, "tbHolder").Text);
                    Assert.Equal("Мебель выставочная", Get<RichTextBox>(Rows(editor).Single(), "tbTitle").Text);
                    Assert.Equal("Сидоров Олег", Get<DataGridView>(editor, "dgvRepresentatives").Rows[0].Cells[1].Value);
                    // The blank number stays the edited certificate's, not the project's.
                    Assert.Equal(draft.BlankNo, editor.currentCertificate.BlankNo);
                    Get<RichTextBox>(editor, "tbSumText").Text = "Nine hundred euro";
                    // The sum text is typed and committed before Save.
                    Get<RichTextBox>(editor, "tbSumText").DataBindings["Text"].WriteValue();
                    Call(editor, "btnSave_Click");
                });
            }
            Certificate saved = CertificateManager.Instance.GetCertificateByRefNo(draft.ReferenceNo);
            // The same Id and blank number show that the project replaced the edited record rather
            // than adding a new one.
            Assert.Equal(new object[] { draft.Id, draft.BlankNo, "ООО Выставка" }, new object[] { saved.Id, saved.BlankNo, saved.HolderString });
            Assert.Contains("Мебель выставочная", saved.XmlContent);
        }
    }
}
