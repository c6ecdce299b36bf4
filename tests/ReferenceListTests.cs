/*
 * Drives the reference-list windows and their edit dialogs the way a user would, against the test
 * database, by calling private event handlers and reading private controls through reflection.
 * Fill resets a table to known rows before each scenario, and Show opens a list non-modally so its
 * handlers work on a live form. Drive handles dialogs opened with ShowDialog, which block until
 * closed, by acting on them from a timer. The scenarios cover filtering, typing to jump, sorting,
 * paging, adding, editing and deleting through dialogs, choose mode returning a model through
 * ChooseModel, the PagerStrategy layout, country filters and validation errors.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.reference;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util.enums;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using Xunit;

namespace Carnet.Tests
{
    /// <summary>
    /// The reference lists (J15) opened as the main menu and the editor open them, on a
    /// database holding a few entries of each kind, and the rules they rest on.
    /// </summary>
    [Collection("database")]
    public class ReferenceListTests
    {
        /// <summary>
        /// Taking TestDatabase ties the class to the shared database fixture; the body does not use
        /// it.
        /// </summary>
        public ReferenceListTests(TestDatabase db)
        {
        }

        /// <summary>Replaces every stored model of the kind with the given ones.</summary>
        internal static void Fill<T>(params T[] models)
        {
            // The HQL "from " plus typeof(T).Name deletes every stored row of the kind in the same
            // transaction as the saves, so the class name must be the mapped entity name. With no
            // models, as in Fill<Usage>(), the table is simply left empty.
            NHibernateSessionManager manager = NHibernateSessionManager.Instance;
            manager.BeginTransaction();
            manager.GetSession().Delete("from " + typeof(T).Name);
            foreach (T model in models)
            {
                manager.GetSession().Save(model);
            }
            manager.CommitTransaction();
            manager.CloseSession();
        }

        /// <summary>Runs a form's handler as its control would, with no event arguments.</summary>
        internal static void Call(object form, string handler, object sender = null)
        {
            // Event arguments are passed as null, so this suits only handlers that do not read
            // them; the others go through TestDatabase.Invoke with real arguments.
            TestDatabase.Invoke(form, handler, sender, null);
        }

        /// <summary>A private field of the form or of one of its base classes.</summary>
        internal static T Get<T>(object form, string field)
        {
            // The loop has no end test and climbs base types until the field is found. A name
            // found nowhere runs past object, whose BaseType is null, and GetField then throws a
            // NullReferenceException.
            for (Type type = form.GetType(); ; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
                if (info != null)
                {
                    return (T)info.GetValue(form);
                }
            }
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            // Find searches nested containers too, and Single throws unless exactly one control
            // carries the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Opens a modal window with open and, once the window is up, works it with act; a failed
        /// act disposes the window (which ends it even when it refuses to close) and fails the test.
        /// </summary>
        internal static void Drive<T>(Action open, Action<T> act) where T : Form
        {
            // The open action blocks inside the dialog's message loop, and this WinForms timer
            // ticks on that loop every 50 ms until a visible modal T is found. If act throws, the
            // window is disposed so that the blocked open can return, and the exception is raised
            // afterwards. If open returns without such a window ever appearing, act never runs.
            Exception failure = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // LastOrDefault takes the most recently opened match. With nested Drive<Form>
                // calls, that is the warning window over the dialog rather than the dialog itself.
                T window = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && f.Modal);
                if (window == null)
                {
                    return;
                }
                // The timer stops before act, so a later tick cannot act on the same window a
                // second time while act runs.
                timer.Stop();
                try
                {
                    act(window);
                }
                catch (Exception x)
                {
                    failure = x;
                    window.Dispose();
                }
            };
            timer.Start();
            open();
            timer.Dispose();
            if (failure != null)
            {
                // Rethrowing through ExceptionDispatchInfo keeps the original stack trace of the
                // failure inside act.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// Show rather than ShowDialog, so the list loads its data and the test keeps control to
        /// call handlers directly.
        /// </summary>
        private static T Show<T>(T list) where T : Form
        {
            list.Show();
            return list;
        }

        private static string[] Rows(Form list, string column = "ColumnTitle")
        {
            // Convert.ToString turns an empty cell value into an empty string, so rows without a
            // value still line up with the expected array.
            return Get<DataGridView>(list, "dgvList").Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        private static void Select(Form list, int row)
        {
            DataGridView grid = Get<DataGridView>(list, "dgvList");
            // Setting CurrentCell moves the grid's current row, which the edit, delete and choose
            // handlers act on.
            grid.CurrentCell = grid.Rows[row].Cells["ColumnTitle"];
        }

        private static Country[] Countries()
        {
            // The second country has no English title; the later assertions expect it to be left
            // out of the holder dialog's combo and of the choose-mode country list.
            Country[] countries = { new Country { Title = "ГЕРМАНИЯ", Code = "DE", TitleEn = "GERMANY" }, new Country { Title = "АБХАЗИЯ", Code = "AB" } };
            Fill(countries);
            return countries;
        }

        [Fact]
        public void HolderListFromTheMainMenuFiltersJumpsSortsAndPages()
        {
            // The list is expected in ascending title order, whatever the insertion order.
            Fill(new Holder { Title = "ООО Ромашка" }, new Holder { Title = "ЗАО Вектор" }, new Holder { Title = "ИП Ромашкин" });
            FrmHolderList list = Show(new FrmHolderList((uint)CounterpartType.Sender));
            DataGridView grid = Get<DataGridView>(list, "dgvList");
            Assert.Equal(new[] { "ЗАО Вектор", "ИП Ромашкин", "ООО Ромашка" }, Rows(list));
            Assert.True(Get<ToolStripButton>(list, "btnDelete").Enabled);
            Assert.False(Get<Button>(list, "btnChoose").Visible);

            // The filter "ромаш" is lower case yet matches both capitalised titles, so the search
            // is expected to ignore case.
            Get<RichTextBox>(list, "filterInfo").Text = "ромаш";
            Call(list, "btnSearch_Click");
            Assert.Equal(new[] { "ИП Ромашкин", "ООО Ромашка" }, Rows(list));
            Call(list, "btnClear_Click");
            Assert.Equal(3, grid.Rows.Count);

            // Typing "оо" into the jump box is expected to move to row 2, the only title starting
            // with those letters in any case, without filtering the grid.
            Get<TextBox>(list, "tbFilter").Text = "оо";
            Assert.Equal(2, grid.CurrentCell.RowIndex);

            DataGridViewColumn title = grid.Columns["ColumnTitle"];
            // The list starts in ascending title order, so one left click on that header reverses
            // it and shows a descending glyph.
            TestDatabase.Invoke(list, "dgvList_ColumnHeaderMouseClick", grid,
                new DataGridViewCellMouseEventArgs(title.Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.Equal(new[] { "ООО Ромашка", "ИП Ромашкин", "ЗАО Вектор" }, Rows(list));
            Assert.Equal(SortOrder.Descending, title.HeaderCell.SortGlyphDirection);

            // RowCount sets the page size. Clear reloads from the first page, so 3 rows split into
            // pages of 2 and 1: "1 .. 2 из 3", then "3 .. 3 из 3".
            list.CurrentAction.RowCount = 2;
            Call(list, "btnClear_Click");
            Label info = Get<Label>(list, "lbPagesInfo");
            Assert.Equal("1 .. 2 из 3", info.Text);
            Assert.False(Get<LinkLabel>(list, "linkPrevPage").Enabled);
            Call(list, "linkNextPage_LinkClicked");
            Assert.Equal(new[] { "ЗАО Вектор" }, Rows(list));
            Assert.Equal("3 .. 3 из 3", info.Text);
            Assert.False(Get<LinkLabel>(list, "linkNextPage").Enabled);
            Call(list, "linkPrevPage_LinkClicked");
            Assert.Equal("1 .. 2 из 3", info.Text);
            Call(list, "linkLastPage_LinkClicked");
            Assert.Equal("3 .. 3 из 3", info.Text);
            Call(list, "linkFirstPage_LinkClicked");
            Assert.Equal("1 .. 2 из 3", info.Text);
            // The numbered page links sit in tlpLeftBlock. The current page's link is disabled,
            // and the page-number handler reads its target page from the sender.
            LinkLabel[] pages = Get<TableLayoutPanel>(list, "tlpLeftBlock").Controls.Cast<LinkLabel>().ToArray();
            Assert.Equal(new[] { "001", "002" }, pages.Select(p => p.Text));
            Assert.False(pages[0].Enabled);
            Call(list, "linkPageNumber_LinkClicked", pages[1]);
            Assert.Equal(new[] { "ЗАО Вектор" }, Rows(list));
            list.Close();
        }

        [Fact]
        public void HolderListAddsEditsAndDeletesThroughFrmHolder()
        {
            Countries();
            Fill(new Holder { Title = "ЗАО Вектор" });
            FrmHolderList list = Show(new FrmHolderList((uint)CounterpartType.Sender));

            // The dialog's country combo is expected to offer only the country with an English
            // title.
            Drive<FrmHolder>(() => Call(list, "btnNew_Click"), dialog =>
            {
                ComboBox country = Find<ComboBox>(dialog, "cbCountry");
                Assert.Equal(new[] { "ГЕРМАНИЯ" }, country.Items.Cast<Country>().Select(c => c.Title));
                country.SelectedIndex = 0;
                Find<TextBox>(dialog, "tbTitle").Text = "ООО Ромашка";
                Find<TextBox>(dialog, "tbTown").Text = "Берлин";
                Find<Button>(dialog, "btnOk").PerformClick();
            });
            Assert.Equal(new[] { "ЗАО Вектор", "ООО Ромашка" }, Rows(list));
            // The address column is expected to join the town and the country title with a comma.
            Assert.Equal("Берлин, ГЕРМАНИЯ", Rows(list, "ColumnAddress")[1]);

            Select(list, 1);
            Drive<FrmHolder>(() => Call(list, "btnEdit_Click"), dialog =>
            {
                Assert.Equal("Берлин", Find<TextBox>(dialog, "tbTown").Text);
                Find<TextBox>(dialog, "tbTown").Text = "Мюнхен";
                Find<Button>(dialog, "btnOk").PerformClick();
            });
            Assert.Equal("Мюнхен, ГЕРМАНИЯ", Rows(list, "ColumnAddress")[1]);
            // The stored holder keeps the chosen country's code, read back through the manager
            // rather than the grid.
            Assert.Equal("DE", Holders().Single(h => h.Title == "ООО Ромашка").CountryCode);

            Select(list, 1);
            Call(list, "btnDelete_Click");
            Assert.Equal(new[] { "ЗАО Вектор" }, Rows(list));
            Assert.Single(Holders());
            list.Close();
        }

        private static System.Collections.Generic.IList<Holder> Holders()
        {
            // Reads holders straight through HolderManager, bypassing the form, to check what is
            // actually stored.
            return JalvaTor.Carnet.manager.HolderManager.Instance.getList(null, null, null).RetList;
        }

        [Fact]
        public void RepresentativeListFromTheMainMenuAddsFindsAndDeletesThroughFrmRepresentative()
        {
            Countries();
            Fill(new Representative { RepresentativeType = OwnerTypeEnum.LegalOwner, Title = "ООО Вектор" });
            FrmRepresentativeList list = Show(new FrmRepresentativeList((uint)CounterpartType.Recipient));
            Assert.True(Get<ToolStripButton>(list, "btnNew").Enabled);

            Drive<FrmRepresentative>(() => Call(list, "btnNew_Click"), dialog =>
            {
                // A new representative dialog is expected to start on the type shown by this text,
                // which takes last and first names.
                Assert.Equal("Физическое лицо", Find<ComboBox>(dialog, "cbType").Text);
                Find<TextBox>(dialog, "tbLastName").Text = "Петров";
                Find<TextBox>(dialog, "tbFirstName").Text = "Иван";
                Find<Button>(dialog, "btnOk").PerformClick();
            });
            // A representative with names and no title is expected to be listed as last name then
            // first name.
            Assert.Equal(new[] { "ООО Вектор", "Петров Иван" }, Rows(list));

            Get<RichTextBox>(list, "filterInfo").Text = "петр";
            Call(list, "btnSearch_Click");
            Assert.Equal(new[] { "Петров Иван" }, Rows(list));
            // A search with no match and then a matching search again checks that the list
            // recovers after an empty result.
            Get<RichTextBox>(list, "filterInfo").Text = "сидор";
            Call(list, "btnSearch_Click");
            Assert.Empty(Rows(list));
            Get<RichTextBox>(list, "filterInfo").Text = "петр";
            Call(list, "btnSearch_Click");
            Assert.Equal(new[] { "Петров Иван" }, Rows(list));
            // After the filter only one row remains, so delete acts on that current row and the
            // unfiltered list is back to the other entry.
            Call(list, "btnDelete_Click");
            Assert.Equal(new[] { "ООО Вектор" }, Rows(list));
            list.Close();
        }

        [Fact]
        public void UsageListAddsEditsAndDeletesThroughFrmUsage()
        {
            Fill<Usage>();
            FrmUsageList list = Show(new FrmUsageList(0));

            // With an empty title, OK is expected to raise a window titled "Предупреждение" and
            // leave the dialog open; closing that window returns control to the dialog's act.
            Drive<FrmUsage>(() => Call(list, "btnNew_Click"), dialog =>
            {
                Drive<Form>(() => Find<Button>(dialog, "btnOk").PerformClick(), message =>
                {
                    Assert.Equal("Предупреждение", message.Text);
                    message.Close();
                });
                Assert.True(dialog.Visible);

                RichTextBox text = Find<RichTextBox>(dialog, "tbTitle");
                text.Text = "Выставка образцов";
                // The first 8 characters are selected before the bold and size changes, and those
                // assertions read the selection's font.
                text.Select(0, 8);
                Call(dialog, "btnBold_Click");
                ToolStripComboBox size = (ToolStripComboBox)Find<ToolStrip>(dialog, "toolStripMain").Items["cbFontSize"];
                size.SelectedItem = "14";
                Assert.True(text.SelectionFont.Bold);
                Assert.Equal(14, (int)text.SelectionFont.SizeInPoints);
                Find<Button>(dialog, "btnOk").PerformClick();
            });
            Usage stored = Usages().Single();
            Assert.Equal("Выставка образцов", stored.Title);
            Assert.Contains("\\b", stored.TitleRtf);
            // RTF measures font size in half-points, so 14 points is written as \fs28.
            Assert.Contains("\\fs28", stored.TitleRtf);
            Assert.Equal(new[] { "Выставка образцов" }, Rows(list));

            Select(list, 0);
            Drive<FrmUsage>(() => Call(list, "btnEdit_Click"), dialog =>
            {
                Find<RichTextBox>(dialog, "tbTitle").Text = "Ремонт";
                Find<Button>(dialog, "btnOk").PerformClick();
            });
            Assert.Equal(new[] { "Ремонт" }, Rows(list));
            Call(list, "btnDelete_Click");
            Assert.Empty(Rows(list));
            Assert.Empty(Usages());
            list.Close();
        }

        private static System.Collections.Generic.IList<Usage> Usages()
        {
            return new UsageListAction().getList();
        }

        [Fact]
        public void ListsOpenedByTheEditorHandTheChosenEntryBackAndClose()
        {
            Fill(new Holder { Title = "ЗАО Вектор" }, new Holder { Title = "ООО Ромашка" });
            Fill(new Representative { RepresentativeType = OwnerTypeEnum.LegalOwner, Title = "ООО Вектор" });
            Fill(new Usage { Title = "Выставка", TitleRtf = "" }, new Usage { Title = "Ремонт", TitleRtf = "" });
            object chosen = null;

            // In reference mode the list shows the Choose button and disables New. Choosing raises
            // ChooseModel with the current row's model and then disposes the list.
            FrmHolderList holders = Show(new FrmHolderList((uint)FrmHolderList.Modes.Reference));
            holders.ChooseModel += (sender, e) => chosen = e.ChoosenModel;
            Assert.True(Get<Button>(holders, "btnChoose").Visible);
            Assert.False(Get<ToolStripButton>(holders, "btnNew").Enabled);
            Select(holders, 1);
            Call(holders, "btnChoose_Click");
            Assert.Equal("ООО Ромашка", ((Holder)chosen).Title);
            Assert.True(holders.IsDisposed);

            FrmRepresentativeList representatives = Show(new FrmRepresentativeList(1u));
            representatives.ChooseModel += (sender, e) => chosen = e.ChoosenModel;
            Assert.False(Get<ToolStripButton>(representatives, "btnEdit").Enabled);
            // Row index -1 is the header row, so this double click is expected to neither choose
            // nor close.
            TestDatabase.Invoke(representatives, "dgvList_CellDoubleClick", null, new DataGridViewCellEventArgs(1, -1));
            Assert.False(representatives.IsDisposed);
            Call(representatives, "btnChoose_Click");
            Assert.Equal("ООО Вектор", ((Representative)chosen).Title);
            Assert.True(representatives.IsDisposed);

            FrmUsageList usages = Show(new FrmUsageList(1u));
            usages.ChooseModel += (sender, e) => chosen = e.ChoosenModel;
            Select(usages, 1);
            // A double click on a data row is expected to choose that row the same way the Choose
            // button does.
            TestDatabase.Invoke(usages, "dgvList_CellDoubleClick", null, new DataGridViewCellEventArgs(1, 1));
            Assert.Equal("Ремонт", ((Usage)chosen).Title);
            Assert.True(usages.IsDisposed);

            Countries();
            // The choose-mode country list is expected to offer only the country with an English
            // title.
            FrmCountryList countries = Show(new FrmCountryList(true));
            countries.ChooseModel += (sender, e) => chosen = e.ChoosenModel;
            Assert.Equal(new[] { "ГЕРМАНИЯ" }, Rows(countries));
            Call(countries, "btnChoose_Click");
            Assert.Equal("DE", ((Country)chosen).Code);
            Assert.True(countries.IsDisposed);
        }

        [Fact]
        public void ProductListTakesANewFilterAfterAnEmptyResult()
        {
            Fill(new Product("Стол"), new Product("Шкаф"));
            FrmProductList list = Show(new FrmProductList(0, null));
            // After a filter that matches nothing, a second filter must still reach the database
            // and show "Шкаф".
            Get<RichTextBox>(list, "filterInfo").Text = "ковер";
            Call(list, "btnSearch_Click");
            Assert.Empty(Rows(list));
            Get<RichTextBox>(list, "filterInfo").Text = "шк";
            Call(list, "btnSearch_Click");
            Assert.Equal(new[] { "Шкаф" }, Rows(list));
            list.Close();
        }

        [Theory]
        [InlineData(1, 0, "")]
        [InlineData(2, 9, "1 2 3 4 5 6 7 8 9")]
        [InlineData(1, 20, "1 2 3 4 5 6 … 18 19 20")]
        [InlineData(10, 20, "1 2 3 … 9 10 11 … 18 19 20")]
        [InlineData(16, 20, "1 2 3 … 15 16 17 18 19 20")]
        [InlineData(20, 20, "1 2 3 … 15 16 17 18 19 20")]
        public void PagerShowsTheEndsAndTheCurrentPageWithSeparatorsBetween(int page, int total, string links)
        {
            // Each case lists the expected links: 1-based page numbers, with "…" where a separator
            // is reported. For page 10 of 20 that is three pages at each end and 9, 10, 11 around
            // the current page; with 9 pages every page fits and no separator appears.
            PagerStrategy pager = new PagerStrategy(page, total, 3, 3, 3);
            var shown = Enumerable.Range(0, pager.getLeftSize())
                .Concat(pager.hasLeftSeparator() ? new[] { -1 } : new int[0])
                .Concat(Enumerable.Range(pager.getFirstNumberPageInMiddle(), pager.getMiddleSize()))
                .Concat(pager.hasRightSeparator() ? new[] { -1 } : new int[0])
                .Concat(Enumerable.Range(pager.getFirstNumberPageInRight(), pager.getRightSize()));
            Assert.Equal(links, string.Join(" ", shown.Select(p => p < 0 ? "…" : (p + 1).ToString())));
            // The right block must always end at the last page, so its first index plus its size
            // equals the total (0 for no pages).
            Assert.Equal(total, pager.getFirstNumberPageInRight() + pager.getRightSize());
        }

        [Fact]
        public void CountryFiltersKeepOnlyEnglishTitledAndMatchingCountries()
        {
            Fill(new Country { Title = "Германия", Code = "DE", TitleEn = "Germany" }, new Country { Title = "Абхазия", Code = "AB" },
                new Country { Title = "Гана", Code = "GH", TitleEn = "" });
            CountryListAction action = new CountryListAction();
            // getList is expected to return all three countries sorted by title, whatever order
            // they were stored in.
            Assert.Equal(new[] { "Абхазия", "Гана", "Германия" }, action.getList().Select(c => c.Title));

            // The English-title filter is expected to drop both the null TitleEn and the empty
            // one, leaving only one country.
            action.AddNotEmptyTitleEnFilter();
            action.find();
            Assert.Equal(new[] { "Германия" }, action.List.Select(c => c.Title));

            action.RemoveExpression("NotEmptyTitleEn");
            action.getExpression("Title").ExpValue = "ГЕР";
            action.find();
            Assert.Equal(new[] { "Германия" }, action.List.Select(c => c.Title));
            action.getExpression("Title").ExpValue = null;
            // With the Title filter cleared, the Code filter "h" is expected to match nothing,
            // although "GH" contains an upper-case H.
            action.getExpression("Code").ExpValue = "h";
            action.find();
            Assert.Empty(action.List);
        }

        [Fact]
        public void HolderAndRepresentativeAreRefusedByTheirOwnRules()
        {
            Country[] countries = Countries();
            Fill<Holder>();
            Fill<Representative>();

            FrmHolder holder = Show(new FrmHolder(new Holder(), countries));
            Find<ComboBox>(holder, "cbType").SelectedIndex = (int)OwnerTypeEnum.PhysicalOwner;
            Find<TextBox>(holder, "tbFirstName").Text = "Иван";
            Find<TextBox>(holder, "tbZipCode").Text = "12345";
            Find<Button>(holder, "btnOk").PerformClick();
            var errors = Get<JalvaTor.Carnet.Forms.controls.ErrorProvider>(holder, "errors");
            // Expected messages are read from the model's own indexer for a model in the same
            // state, so the test does not fix their wording. A zip of "1" gives the same message
            // as "12345".
            Assert.Equal(new Holder { HolderType = OwnerTypeEnum.PhysicalOwner }["LastName"], errors.GetError(Find<TextBox>(holder, "tbLastName")));
            Assert.Equal(new Holder { ZipCode = "1" }["ZipCode"], errors.GetError(Find<TextBox>(holder, "tbZipCode")));
            Assert.Equal("", errors.GetError(Find<TextBox>(holder, "tbFirstName")));
            // A refused dialog stays open and saves nothing, as the empty holder and
            // representative tables at the end confirm.
            Assert.True(holder.Visible);
            holder.Close();

            FrmRepresentative representative = Show(new FrmRepresentative(new Representative(), countries));
            Find<ComboBox>(representative, "cbType").SelectedIndex = (int)OwnerTypeEnum.LegalOwner;
            Find<Button>(representative, "btnOk").PerformClick();
            // For a legal representative with no title, the error is taken from the "TitleString"
            // rule and shown on tbTitle.
            Assert.Equal(new Representative { RepresentativeType = OwnerTypeEnum.LegalOwner }["TitleString"],
                Get<JalvaTor.Carnet.Forms.controls.ErrorProvider>(representative, "errors").GetError(Find<TextBox>(representative, "tbTitle")));
            Assert.True(representative.Visible);
            representative.Close();

            Assert.Empty(Holders());
            Assert.Empty(new RepresentativeListAction().getList());
        }
    }
}
