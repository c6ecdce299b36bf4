/*
 * A grid of Holder records that works either as a maintenance list (formMode equal to
 * QueryMode.List, with new, edit and delete) or as a picker that raises ChooseModel for the chosen
 * row and closes. HolderListAction keeps the query, sorting, paging and current model. Each
 * handler asks it to find, sort or move pages, then points bsList at its List. Assigning a new
 * object to bsList.DataSource fires bsList_DataSourceChanged, which repaints the grid, the
 * row-range label and the page-number links. Only the formMode constructor creates the action, so
 * handlers assume that constructor was used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.action.holder;
using JalvaTor.Carnet.Forms.common;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.action;
using JalvaTor.Framework.models;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.Forms.reference
{
    public partial class FrmHolderList : Form
    {
        /// <summary>
        /// Shared by every handler: it holds the Title filter expression, the sort fields, the page
        /// position and the model being edited, deleted or chosen.
        /// </summary>
        protected HolderListAction currentAction;

        /// <summary>
        /// Compared only with QueryMode.List; any other value runs the form as a chooser.
        /// </summary>
        private uint formMode;
        /// <summary>
        /// Stored by dgvList_CurrentCellChanged and read by tbFilter_TextChanged, so type-ahead
        /// searches the column of the current cell; it stays empty until a cell becomes current.
        /// </summary>
        private string selectedColumn = string.Empty;
        private int columnIdx;
        /// <summary>
        /// Rebuilt in InitForm and on every UpdatePageLayer; it supplies the sizes and start
        /// indexes of the left, middle and right page-number blocks.
        /// </summary>
        private PagerStrategy pagerStrategy;
        /// <summary>
        /// Filled in FrmHolderList_Load; the second list keeps only countries with a non-empty
        /// TitleEn and is passed to FrmHolder.
        /// </summary>
        private IList<Country> _countryCache = new List<Country>();
        private IList<Country> _countryCacheForAddress = new List<Country>();

        /// <summary>
        /// Raised only from dgvList_CellDoubleClick in chooser mode, just before the form closes.
        /// </summary>
        public event ChooseModelEventHandler ChooseModel;

        public HolderListAction CurrentAction
        {
            get { return currentAction;}
        }

        public delegate void ChooseModelEventHandler(object sender, Forms.events.ChooseEventArgs<models.Holder> e);
        public virtual void OnChooseModel(Holder model)
        {
            // With no subscriber the choice is dropped and nothing is raised.
            if (ChooseModel != null) ChooseModel(this, new Forms.events.ChooseEventArgs<models.Holder>(model));
        }

        public FrmHolderList(uint formMode)
            : this()
        {
            // The action must exist before bsList.DataSource is set, because that assignment fires
            // bsList_DataSourceChanged, which reads currentAction.
            currentAction = new HolderListAction();
            this.formMode = formMode;
            bsList.DataSource = currentAction.List;
            InitForm();
            InitGrid();

            // Runs the first query so the grid opens filled; the handler ignores its arguments, so
            // nulls are passed.
            btnSearch_Click(null, null);
        }

        public FrmHolderList()
        {
            // The culture is set before InitializeComponent because ApplyResources reads the
            // thread's CurrentUICulture when it picks localized texts and sizes.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
        }

        private void SetCultureInfo(string culture)
        {
            // An unknown culture name makes the CultureInfo constructor throw, so form
            // construction fails.
            System.Globalization.CultureInfo culture_info = new System.Globalization.CultureInfo(culture);
            System.Threading.Thread.CurrentThread.CurrentCulture = culture_info;
            System.Threading.Thread.CurrentThread.CurrentUICulture = culture_info;
        }

        public void InitGrid()
        {
            // The designer adds the columns in the order Id, Title, Address, so indexes 1 and 2
            // below are Title and Address.
            dgvList.RowHeadersWidth = 25;

            ColumnId.DataPropertyName = "Id";
            // The Id column stays bound while hidden, because the row handlers test
            // Cells["ColumnId"].Value to skip rows without data.
            ColumnId.Visible = false;

            ColumnTitle.DataPropertyName = "TitleString";
            // Tag holds the field name passed to currentAction.sort; a column with no Tag, such as
            // Id, ignores header clicks.
            ColumnTitle.Tag = @"Title";

            ColumnAddress.DataPropertyName = "AddressString";
            ColumnAddress.Tag = @"Address";

            dgvList.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.AllCells);
            dgvList.AutoResizeColumn(2, DataGridViewAutoSizeColumnMode.AllCells);
        }

        private void InitForm()
        {
            // List mode enables the toolbar and hides Choose; chooser mode shows Choose and
            // disables new, edit and delete.
            this.btnChoose.Visible = (this.formMode == QueryMode.List) ? false : true;
            this.btnNew.Enabled = (this.formMode == QueryMode.List);
            this.btnEdit.Enabled = (this.formMode == QueryMode.List);
            this.btnDelete.Enabled = (this.formMode == QueryMode.List);

            currentAction.RowCount = 1000;
            // A new BindingList is a new object, so this fires bsList_DataSourceChanged again.
            bsList.DataSource = new BindingList<Holder>(currentAction.List);

            var scroller = currentAction.getScroller();
            if (scroller != null)
            {
                scroller.SelectPos = 1;
                // Page count estimate with float division to avoid integer truncation: 2600 rows
                // at a scroller RowCount of 1000 give 2.6, rounded to 3.
                pagerStrategy = new PagerStrategy(scroller.SelectPos, (int)Math.Round((float)scroller.AllRowCount / (float)scroller.RowCount), 3, 3, 3);
            }
        }

        // Поиск по фильтру
        public void btnSearch_Click(object sender, EventArgs e)
        {
            // Type-ahead text is cleared because the row it matched may no longer be in the new
            // result.
            tbFilter.Text = "";
            // The trimmed text of filterInfo becomes the Title expression; blank text sets the
            // value to null.
            if (!string.IsNullOrEmpty(filterInfo.Text.Trim())) currentAction.getExpression("Title").ExpValue = filterInfo.Text.Trim();
            else currentAction.getExpression("Title").ExpValue = null;
            bsList.Position = 0; // under Mono a kept position past the end of a shorter result throws
            currentAction.find();

            bsList.DataSource = currentAction.List;
            // BindingSource raises DataSourceChanged only when it gets a different object, so
            // ResetBindings makes the grid reread List even when find left the same list in place.
            bsList.ResetBindings(false);
        }

        // Закрытие окна
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // Создать
        private void btnNew_Click(object sender, EventArgs e)
        {
            try
            {
                // The modal editor gets a fresh Holder; its UpdateList event calls OnUpdateList,
                // which clears the filters and searches again, and using disposes the editor once
                // ShowDialog returns.
                using (FrmHolder frm = new FrmHolder(new models.Holder(), _countryCacheForAddress))
                {
                    frm.Owner = this;
                    frm.UpdateList += new FrmHolder.UpdateListEventHandler(OnUpdateList);
                    frm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // Редактирование
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Three guards: no current row, a negative index, or an Id cell with no value; any of
            // them leaves nothing to edit.
            if (dgvList.CurrentRow == null) return;
            if (dgvList.CurrentRow.Index < 0) return;
            if (dgvList.CurrentRow.Cells["ColumnId"].Value == null) return;

            var currentModel = (Holder)dgvList.CurrentRow.DataBoundItem;
            if (currentModel == null)
            {
                ErrorMessage.Show("message_error", "error_edit_contragent_modelnotfound");
                return;
            }
            
            // The row's Holder becomes the action's model, and the editor gets the model back from
            // the action.
            this.currentAction.setModel(currentModel);
            using (FrmHolder frm = new FrmHolder(currentAction.getModel(), _countryCacheForAddress))
            {
                frm.Owner = this;
                frm.UpdateList += new FrmHolder.UpdateListEventHandler(OnUpdateList);
                frm.ShowDialog();
            }
        }

        // Удалить
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgvList.CurrentRow == null) return;
            if (dgvList.CurrentRow.Index < 0) return;
            if (dgvList.CurrentRow.Cells["ColumnId"].Value == null) return;

            var currentModel = (Holder)dgvList.CurrentRow.DataBoundItem;
            if (currentModel == null)
            {
                ErrorMessage.Show("message_error", "error_delete_contragent_modelnotfound");
                return;
            }
           
            // Deletion goes through the action's model, so setModel must come before eraseModel.
            currentAction.setModel(currentModel);
            currentAction.eraseModel();

            // The list is reloaded the same way as after an edit, with filters cleared and a fresh
            // search.
            OnUpdateList(this, new EventArgs());
        }

        // Двойной клик на строку таблицы
        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on a column header (row -1) picks nothing.
            if (e != null && e.RowIndex < 0) return;
            if (dgvList.CurrentRow == null) return;
            if (dgvList.CurrentRow.Index < 0) return;
            if (dgvList.CurrentRow.Cells["ColumnId"].Value == null) return;

            // The model is found by Id through the action, not taken from DataBoundItem; an Id
            // that is not found ends the handler.
            currentAction.setModelById(dgvList.CurrentRow.Cells["ColumnId"].Value);
            if (currentAction.getModel() == null) return;

            // In list mode a double click opens the editor; in chooser mode the model goes to
            // ChooseModel subscribers and the form closes.
            if (this.formMode == QueryMode.List)
            {
                btnEdit_Click(this, new EventArgs());
            }
            else
            {
                OnChooseModel(currentAction.getModel());
                this.Close();
            }
        }

        // нажата кнопка выбора
        private void btnChoose_Click(object sender, EventArgs e)
        {
            // The double-click handler works from CurrentRow and reads e only to skip header
            // double clicks, so null arguments are accepted.
            dgvList_CellDoubleClick(null, null);
        }

        // Сортировка по столбцу таблицы
        private void dgvList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn c = dgvList.Columns[e.ColumnIndex];
            string fieldName = c.Tag as string;
            if (String.IsNullOrEmpty(fieldName)) return;

            // The action's sort state for the field decides the glyph: no sort field or an
            // ascending one shows Ascending, otherwise Descending.
            currentAction.sort(fieldName);
            bsList.DataSource = currentAction.List;
            bsList.ResetBindings(false);

            c.HeaderCell.SortGlyphDirection = currentAction.getSortField(fieldName) == null ||
                                              currentAction.getSortField(fieldName).isAsc()
                                                  ? SortOrder.Ascending
                                                  : SortOrder.Descending;
            // Repaints the header so the new glyph appears at once.
            dgvList.Refresh();
        }

        // фильтр по таблице
        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            // Nothing is searched until some text is typed and a cell has been current at least
            // once.
            if (tbFilter.Text.Trim().Length == 0 || String.IsNullOrEmpty(selectedColumn)) return;
            // Picks the first row whose value in the remembered column starts with the typed text,
            // ignoring case: typing "iv" matches "Ivanov".
            DataGridViewRow row = dgvList.Rows.Cast<DataGridViewRow>().FirstOrDefault(
                                                r => ((string) r.Cells[selectedColumn].Value).ToLower()
                                                    .StartsWith(tbFilter.Text.Trim().ToLower()));
            // Moving the current cell fires dgvList_CurrentCellChanged, which stores the same
            // column again.
            if (row != null) dgvList.CurrentCell = dgvList[columnIdx, row.Index];
        }

        private void dgvList_CurrentCellChanged(object sender, EventArgs e)
        {
            // CurrentCell is null while the grid is empty or being rebound; the last remembered
            // column is kept then.
            if (dgvList.CurrentCell == null) return;
            selectedColumn = dgvList.CurrentCell.OwningColumn.Name;
            columnIdx = dgvList.CurrentCell.ColumnIndex;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clearing filterInfo makes the following search set the Title expression to null.
            filterInfo.Text = string.Empty;
            tbFilter.Text = string.Empty;
            btnSearch_Click(this, new EventArgs());
        }

        /// <summary>
        /// Subscribed to FrmHolder.UpdateList and called after delete, so every change reloads
        /// through btnClear_Click.
        /// </summary>
        public void OnUpdateList(object sender, EventArgs e)
        {
            this.btnClear_Click(this, new EventArgs());
        }

        private void FrmHolderList_Shown(object sender, EventArgs e)
        {
            // Chooser mode always opens in a normal window; list mode keeps the state set by the
            // resources.
            if (formMode != QueryMode.List)
            {
                WindowState = FormWindowState.Normal;
            }
        }

        private void UpdatePageLayer(Scroller<Holder> scroller)
        {
            // A missing scroller or zero RowCount leaves the pager as it is.
            if (scroller == null || scroller.RowCount == 0) return;

            pagerStrategy = new PagerStrategy(currentAction.getPage(), currentAction.getPageAmount(), 3, 3, 3);
            // First and previous links follow hasPrev; next and last follow hasNext.
            linkFirstPage.Enabled = scroller.hasPrev();
            linkPrevPage.Enabled = scroller.hasPrev();
            linkNextPage.Enabled = scroller.hasNext();
            linkLastPage.Enabled = scroller.hasNext();

            // pos is the column of the next link within the block being filled.
            int pos = 0;
            // The last redraw's links and separators are disposed, freeing their handles.
            foreach (Control block in new Control[] { tlpLeftBlock, tlpLeftSeparator, tlpMiddleBlock, tlpRightSeparator, tlpRightBlock })
                foreach (Control link in block.Controls.Cast<Control>().ToArray()) link.Dispose();
            tlpLeftBlock.ColumnStyles.Clear();
            tlpLeftBlock.Controls.Clear();
            tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();
            // i is a zero-based page index; the link for the current page (i + 1) is disabled and
            // drawn sunken.
            for (int i = 0; i < pagerStrategy.getLeftSize(); i++)
            {
                tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                LinkLabel link = null;
                if (currentAction.getPage() == i + 1)
                {
                    link = CreateLinkPageNumber(i, false);
                }
                else
                {
                    link = CreateLinkPageNumber(i, true);
                }
                tlpLeftBlock.Controls.Add(link, pos, 0);
                pos++;
            }
            // tlpPager columns 2 to 6 hold the left block, left separator, middle block, right
            // separator and right block; each width is 50 px per link plus 1, so three links give
            // 153.
            tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[2].Width = tlpLeftBlock.Controls.Count * 50 + tlpLeftBlock.Controls.Count;

            tlpLeftSeparator.ColumnStyles.Clear();
            tlpLeftSeparator.Controls.Clear();
            if (pagerStrategy.hasLeftSeparator())
            {
                tlpLeftSeparator.ColumnCount = 1;
                tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                tlpLeftSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }
            tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[3].Width = tlpLeftSeparator.Controls.Count * 50 + tlpLeftSeparator.Controls.Count;

            tlpMiddleBlock.ColumnStyles.Clear();
            tlpMiddleBlock.Controls.Clear();
            tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();
            pos = 0;
            // The middle block shows getMiddleSize pages starting at the zero-based index
            // getFirstNumberPageInMiddle.
            for (int i = pagerStrategy.getFirstNumberPageInMiddle();
                i < pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle();
                i++)
            {
                tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                LinkLabel link = null;
                if (currentAction.getPage() == i + 1)
                {
                    link = CreateLinkPageNumber(i, false);
                }
                else
                {
                    link = CreateLinkPageNumber(i, true);
                }
                tlpMiddleBlock.Controls.Add(link, pos, 0);
                pos++;
            }
            tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[4].Width = tlpMiddleBlock.Controls.Count * 50 + tlpMiddleBlock.Controls.Count;

            tlpRightSeparator.ColumnStyles.Clear();
            tlpRightSeparator.Controls.Clear();
            if (pagerStrategy.hasRightSeparator())
            {
                tlpRightSeparator.ColumnCount = 1;
                tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                tlpRightSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }
            tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[5].Width = tlpRightSeparator.Controls.Count * 50 + tlpRightSeparator.Controls.Count;

            tlpRightBlock.ColumnStyles.Clear();
            tlpRightBlock.Controls.Clear();
            tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
            pos = 0;
            // The loop runs to the page total, so the right block always ends on the last page.
            for (int i = pagerStrategy.getFirstNumberPageInRight();
                i < pagerStrategy.getPageTotal();
                i++)
            {
                tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                LinkLabel link = null;
                if (currentAction.getPage() == i + 1)
                {
                    link = CreateLinkPageNumber(i, false);
                }
                else
                {
                    link = CreateLinkPageNumber(i, true);
                }
                tlpRightBlock.Controls.Add(link, pos, 0);
                pos++;
            }
            tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[6].Width = tlpRightBlock.Controls.Count * 50 + tlpRightBlock.Controls.Count;
        }

        /// <summary>
        /// The separator is a disabled "..." label with no Tag, so it never changes page.
        /// </summary>
        private Control CreatePageNumberSeparator()
        {
            var link = new LinkLabel();
            link.Text = "...";
            link.Dock = DockStyle.Fill;
            link.Font = new Font(link.Font.FontFamily, 10f, FontStyle.Bold);
            link.LinkColor = Color.Black;
            link.TextAlign = ContentAlignment.MiddleCenter;
            link.LinkBehavior = LinkBehavior.NeverUnderline;
            link.Enabled = false;
            return link;
        }

        private LinkLabel CreateLinkPageNumber(int pageNumber, bool active)
        {
            var link = new LinkLabel();
            // The text is the one-based number padded to three digits: index 4 shows "005", and
            // Tag stores 5.
            link.Text = (pageNumber + 1).ToString("000");
            link.Dock = DockStyle.Fill;
            link.Font = new Font(link.Font.FontFamily, 10f, FontStyle.Bold);
            link.LinkColor = Color.Black;
            link.TextAlign = ContentAlignment.MiddleCenter;
            link.LinkBehavior = LinkBehavior.NeverUnderline;
            link.Tag = pageNumber + 1;
            link.LinkClicked += new LinkLabelLinkClickedEventHandler(linkPageNumber_LinkClicked);
            link.Enabled = active;
            // Fixed3D marks the current page; other pages get a flat single border.
            if (!active)
            {
                link.BorderStyle = BorderStyle.Fixed3D;
            }
            else
            {
                link.BorderStyle = BorderStyle.FixedSingle;
            }
            return link;
        }

        private void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A link without a Tag has no page number to switch to.
            if (((LinkLabel) sender).Tag == null) return;
            int page = (int) ((LinkLabel) sender).Tag;

            currentAction.setPage(page);
            // A new BindingList always fires bsList_DataSourceChanged, which redraws the grid, the
            // label and the pager for the new page.
            bsList.DataSource = new BindingList<Holder>(currentAction.List);
        }

        private void UpdateScrollerLayer()
        {
            // For getFirst() 0, getLast() 1000 and 2600 rows the label reads "1 .. 1000 из 2600".
            lbPagesInfo.Text = (currentAction.getFirst() + 1) + " .. " + currentAction.getLast() + " из " +
                               currentAction.getAllRowCount();
        }

        private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.first();
            // SelectPos is a one-based page position; each move handler keeps it in step with the
            // action's move.
            currentAction.getScroller().SelectPos = 1;

            bsList.DataSource = new BindingList<Holder>(currentAction.List);
        }

        private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.prev();
            currentAction.getScroller().SelectPos = currentAction.getScroller().SelectPos - 1;

            bsList.DataSource = new BindingList<Holder>(currentAction.List);
        }

        private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.next();
            currentAction.getScroller().SelectPos = currentAction.getScroller().SelectPos + 1;

            bsList.DataSource = new BindingList<Holder>(currentAction.List);
        }

        private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.last();
            // The last page is the ceiling of rows over page size: 2600 rows at 1000 per page give
            // 2.6, so page 3.
            currentAction.getScroller().SelectPos = (int)Math.Ceiling((float)currentAction.getScroller().AllRowCount / (float)currentAction.getScroller().RowCount);

            bsList.DataSource = new BindingList<Holder>(currentAction.List);
        }

        /// <summary>
        /// This is the single point where a new data source refreshes the grid, the row-range label
        /// and the page links.
        /// </summary>
        private void bsList_DataSourceChanged(object sender, EventArgs e)
        {
            bsList.ResetBindings(false);
            // Reassigning the grid's source, then Invalidate and Update, repaints the grid at once
            // instead of waiting for the next paint.
            dgvList.DataSource = bsList;
            dgvList.Invalidate();
            dgvList.Update();

            UpdateScrollerLayer();
            UpdatePageLayer(currentAction.getScroller());
        }

        private void FrmHolderList_Load(object sender, EventArgs e)
        {
            // Load runs after the constructor's first search, so the country lists are empty until
            // the form is first shown.
            _countryCache = new CountryListAction().getList();
            _countryCacheForAddress = _countryCache.Where(x => !string.IsNullOrEmpty(x.TitleEn)).ToList();
        }
    }
}
