/*
 * A WinForms window that lists Representative records in a grid, one page at a time.
 * RepresentativeListAction holds the list, the filter, the sort and the paging position. Each
 * handler changes that state and then reassigns bsList.DataSource, and bsList_DataSourceChanged
 * redraws the grid, the range label and the page-number links. In List mode the toolbar creates,
 * edits and deletes records, and a double click opens the editor. In other modes Choose or a
 * double click raises ChooseModel with the picked record and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.Properties;
using JalvaTor.Framework.models;
using JalvaTor.Framework.util;

namespace JalvaTor.Carnet.Forms.reference
{
    public partial class FrmRepresentativeList : Form
    {
        /// <summary>
        /// Signature of the ChooseModel event; the args carry the Representative picked in a
        /// non-List mode.
        /// </summary>
        public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Representative> e);

        public event ChooseModelEventHandler ChooseModel;
        /// <summary>
        /// Owns the loaded rows, the Title filter expression, sort fields and the scroller. Every
        /// handler below works through it, so it must exist before InitForm or any search runs.
        /// </summary>
        protected RepresentativeListAction currentAction;
        /// <summary>
        /// Compared against QueryMode.List to decide whether the form edits records or picks one
        /// for a caller.
        /// </summary>
        private uint formMode;
        /// <summary>
        /// Name, column index and row index of the grid's current cell, set by
        /// dgvList_CurrentCellChanged. tbFilter_TextChanged reads the name to search that column
        /// and the column index to move the cursor.
        /// </summary>
        private string selectedColumn = string.Empty;
        private System.Resources.ResourceManager localRm;
        private int columnIdx;
        private int rowIdx;
        /// <summary>
        /// Rebuilt on every pager redraw from the action's page and page count, with 3 as each of
        /// its three size arguments.
        /// </summary>
        private PagerStrategy pagerStrategy;
        /// <summary>
        /// Start as empty lists so the editor dialogs never receive null.
        /// FrmRepresentativeList_Load replaces them with the country list.
        /// </summary>
        private IList<Country> _countryCache = new List<Country>();
        private IList<Country> _countryCacheForAddress = new List<Country>();

        public RepresentativeListAction CurrentAction
        {
            get { return currentAction; }
        }

        /// <summary>
        /// Raises ChooseModel only when a handler is attached; with no subscriber a pick only
        /// closes the form.
        /// </summary>
        public virtual void OnChooseModel(Representative model)
        {
            if (ChooseModel != null)
            {
                ChooseModel(this, new ChooseEventArgs<Representative>(model));
            }
        }

        /// <summary>
        /// The this() chain runs InitializeComponent first, so bsList and the grid columns exist
        /// before anything here touches them.
        /// </summary>
        public FrmRepresentativeList(uint formMode) : this()
        {

            currentAction = new RepresentativeListAction();
            this.formMode = formMode;
            // Each DataSource assignment fires bsList_DataSourceChanged. This one, the BindingList
            // set in InitForm and the one in btnSearch_Click each redraw the label and pager in
            // turn.
            bsList.DataSource = currentAction.List;

            InitForm();
            InitGrid();
            
            // Runs an initial search with an empty filter, so the grid opens with the first page
            // of all records.
            btnSearch_Click(null, null);
        }

        public FrmRepresentativeList() {
            // The culture is set before InitializeComponent, because
            // ComponentResourceManager.ApplyResources looks up texts and layouts for the current
            // UI culture.
            SetCultureInfo(Program.appSettings.Culture);

            InitializeComponent();
            
        }

        /// <summary>
        /// Sets both the formatting culture and the UI culture of the calling thread. This also
        /// decides how ToLower compares text in tbFilter_TextChanged.
        /// </summary>
        private void SetCultureInfo(String culture) {
            var cultureInfo = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
        public void InitGrid()
        {

            // Id is bound but hidden. The Edit, Delete and double-click guards read its cell to
            // tell a real data row from an empty one.
            dgvList.RowHeadersWidth = 25;

            ColumnId.DataPropertyName = "Id";
            ColumnId.Visible = false;


            // TitleString and AddressString supply the displayed text. The Tag values are the sort
            // field names that dgvList_ColumnHeaderMouseClick passes to currentAction.sort.
            ColumnTitle.DataPropertyName = "TitleString";
            ColumnTitle.Tag = "Title";
            ColumnAddress.DataPropertyName = "AddressString";
            ColumnAddress.Tag = "Address";
            
            // Indexes 1 and 2 are Title and Address, by the order the designer adds the columns.
            // Sizing uses the rows bound at this moment, and later searches do not resize.
            dgvList.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.AllCells);
            dgvList.AutoResizeColumn(2, DataGridViewAutoSizeColumnMode.AllCells);
            
        }
        private void InitForm()
        {
            localRm = new System.Resources.ResourceManager(typeof(FrmRepresentativeList));
            // Choose appears only outside List mode. The New, Edit and Delete toolbar buttons work
            // only in List mode.
            btnChoose.Visible = formMode != QueryMode.List;

            btnNew.Enabled = formMode == QueryMode.List;
            btnEdit.Enabled = formMode == QueryMode.List;
            btnDelete.Enabled = formMode == QueryMode.List;

            // Set before the scroller is read, so the scroller is built with this row count.
            currentAction.RowCount = 1000;
            bsList.DataSource = new System.ComponentModel.BindingList<Representative>(currentAction.List);

            var scroller = currentAction.getScroller();
            if (scroller != null)
            {
                scroller.SelectPos = 1;
                // The page count is rounded from AllRowCount / RowCount. For example, 3000 rows at
                // 1000 per page gives 3 pages, with the first page selected.
                pagerStrategy = new PagerStrategy(scroller.SelectPos, (int) Math.Round((float) scroller.AllRowCount/scroller.RowCount), 3,
                    3, 3);
            }
        }
        public void btnSearch_Click(object sender, EventArgs e)
        {
            // Clears the quick-jump box. Its TextChanged handler returns at once on empty text, so
            // nothing moves here.
            tbFilter.Text = "";
            // Whichever column the current cell is in, the text always goes to Title. With no
            // current cell (an empty result) the title column is taken, so the filter still
            // applies.
            if (!string.IsNullOrEmpty(filterInfo.Text.Trim()))
            {
                string dataPropertyName = ColumnTitle.DataPropertyName;
                if (dgvList.CurrentCell != null)
                {
                    dataPropertyName = dgvList.CurrentCell.OwningColumn.DataPropertyName;
                }
                if (!string.IsNullOrEmpty(dataPropertyName))
                {
                    currentAction.getExpression("Title").ExpValue = filterInfo.Text.Trim();
                }
            }
            else
            {
                // An empty or whitespace-only filter clears the Title expression, so find()
                // returns all records.
                currentAction.getExpression("Title").ExpValue = null;
            }
            bsList.Position = 0; // under Mono a kept position past the end of a shorter result throws
            // Reloads the list with the current filter. The binding is then reset with false
            // because only the items change, not the column set.
            currentAction.find();
            bsList.DataSource = currentAction.List;
            bsList.ResetBindings(false);
      
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the editor on a new empty Representative, offering only countries that have an
        /// English title. OnUpdateList reloads the grid when the dialog reports a change, and using
        /// disposes the dialog after it closes.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            using (var representativeInfo = new FrmRepresentative(new Representative(), _countryCacheForAddress) { Owner = this })
            {
                representativeInfo.UpdateList += new FrmRepresentative.UpdateListEventHandler(OnUpdateList);
                representativeInfo.ShowDialog();
            }

        }

        /// <summary>
        /// The three guards stop on no current row, a negative row index, or a row whose hidden Id
        /// cell is null. In any of these cases the editor does not open.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (dgvList.CurrentRow == null)
            {
                return;
            }

            if (dgvList.CurrentRow.Index < 0)
            {
                return;
            }

            if (dgvList.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            // Takes the bound object itself rather than looking it up by Id. The editor then
            // receives the model held by the action, together with the full country list.
            var model = (Representative)dgvList.CurrentRow.DataBoundItem;

            if (model == null)
            {
                ErrorMessage.Show("message_error", "error_edit_contragent_modelnotfound");
                return;
            }

            currentAction.setModel(model);

            using (var representativeInfo = new FrmRepresentative(currentAction.getModel(), _countryCache) { Owner = this })
            {
                representativeInfo.UpdateList += new FrmRepresentative.UpdateListEventHandler(OnUpdateList);
                representativeInfo.ShowDialog();
            }
        }

        /// <summary>
        /// Uses the same row guards as Edit, then erases the row's model through the action.
        /// OnUpdateList clears the filter and reloads so the deleted row disappears.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgvList.CurrentRow == null)
            {
                return;
            }

            if (dgvList.CurrentRow.Index < 0)
            {
                return;
            }

            if (dgvList.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            var model = (Representative)dgvList.CurrentRow.DataBoundItem;

            if (model == null)
            {
                ErrorMessage.Show("message_error", "error_delete_contragent_modelnotfound");
                return;
            }

            currentAction.setModel(model);
            currentAction.eraseModel();
            OnUpdateList(this, new EventArgs());
        }

        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on a column header (row -1) picks nothing.
            if (e != null && e.RowIndex < 0)
            {
                return;
            }
            if (dgvList.CurrentRow == null)
            {
                return;
            }

            if (dgvList.CurrentRow.Index < 0)
            {
                return;
            }

            if (dgvList.CurrentRow.Cells["ColumnId"].Value == null)
            {
                return;
            }

            // Reloads the model through the action by the hidden Id value. If no model is found,
            // the method stops before editing or choosing.
            currentAction.setModelById(dgvList.CurrentRow.Cells["ColumnId"].Value);

            if (currentAction.getModel() == null)
            {
                return;
            }

            // In List mode a double click behaves like Edit. Otherwise the record goes to
            // ChooseModel subscribers and the picker closes.
            if (formMode == QueryMode.List)
            {
                btnEdit_Click(this, new EventArgs());
            }
            else
            {
                OnChooseModel(currentAction.getModel());
                Close();
            }
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            // The double-click handler works from CurrentRow and reads e only to skip header double
            // clicks, so it can be reused here with nulls.
            dgvList_CellDoubleClick(null, null);
        }

        /// <summary>
        /// The column's Tag is the sort field name, and a column without a Tag, such as the hidden
        /// Id, is ignored. The action applies the sort and reorders its list, which is then
        /// rebound.
        /// </summary>
        private void dgvList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var column = dgvList.Columns[e.ColumnIndex];
            var colName = column.Tag as string;
            if (string.IsNullOrEmpty(colName))
            {
                return;
            }
            currentAction.sort(colName);
            bsList.DataSource = currentAction.List;
            bsList.ResetBindings(false);
            // The arrow shows Ascending when no sort field is recorded for the column or when it
            // is ascending. Otherwise it shows Descending.
            column.HeaderCell.SortGlyphDirection = currentAction.getSortField(colName) == null ||
                                                   currentAction.getSortField(colName).isAsc()
                ? SortOrder.Ascending
                : SortOrder.Descending;
            dgvList.Refresh();
        }

        /// <summary>
        /// Jumps to a row rather than filtering. It takes the first loaded row whose value in the
        /// last-selected column starts with the typed text, ignoring case. For example, typing "ab"
        /// with Title selected moves to the first title beginning with "Ab". Only rows of the
        /// current page are searched.
        /// </summary>
        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            if (tbFilter.Text.Trim().Length == 0)
            {
                return;
            }

            if (string.IsNullOrEmpty(selectedColumn))
            {
                return;
            }

            var row = dgvList.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToString(r.Cells[selectedColumn].Value).ToLower().StartsWith(tbFilter.Text.Trim().ToLower()));
            if (row == null)
            {
                return;
            }

            // Moving the cursor fires CurrentCellChanged, which records the same column again.
            dgvList.CurrentCell = dgvList[columnIdx, row.Index];
        }

        private void dgvList_CurrentCellChanged(object sender, EventArgs e)
        {
            // The current cell is null when the grid is empty or rebinding. The last recorded
            // column is then kept.
            if (dgvList.CurrentCell == null)
            {
                return;
            }
            selectedColumn = dgvList.CurrentCell.OwningColumn.Name;
            columnIdx = dgvList.CurrentCell.ColumnIndex;
            rowIdx = dgvList.CurrentCell.RowIndex;
        }

        /// <summary>
        /// Empties both the filter box and the quick-jump box before searching, so the reload shows
        /// all records.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            filterInfo.Text = string.Empty;
            tbFilter.Text = string.Empty;
            btnSearch_Click(this, new EventArgs());
        }

        /// <summary>
        /// Handler for the editor's UpdateList event and the follow-up to Delete. Both cases reset
        /// the filter and reload from the first position.
        /// </summary>
        public void OnUpdateList(object sender, EventArgs e)
        {
            btnClear_Click(this, new EventArgs());
        }

        private void FrmRepresentativeList_Shown(object sender, EventArgs e)
        {
            // A picker window is forced back to the normal window state when it appears.
            if (formMode != QueryMode.List)
            {
                WindowState = FormWindowState.Normal;
            }
        }

        #region page layer

        /// <summary>
        /// Rebuilds the page-number links around the current page. It does nothing when the
        /// scroller is missing or has a row count of 0. Pages are 0-based in the loops and 1-based
        /// in getPage and in link text, so page 0 is shown as "001".
        /// </summary>
        private void UpdatePageLayer(Scroller<Representative> scroller)
        {
            if (scroller == null || scroller.RowCount == 0)
            {
                return;
            }

            this.pagerStrategy = new PagerStrategy(currentAction.getPage(), currentAction.getPageAmount(), 3, 3, 3);

            linkFirstPage.Enabled = scroller.hasPrev();
            linkPrevPage.Enabled = scroller.hasPrev();
            linkNextPage.Enabled = scroller.hasNext();
            linkLastPage.Enabled = scroller.hasNext();

            // A local that shadows the field of the same name, so the column recorded for the
            // quick jump is not touched here.
            int columnIdx = 0;
            // The last redraw's links and separators are disposed, freeing their handles.
            foreach (Control block in new Control[] { tlpLeftBlock, tlpLeftSeparator, tlpMiddleBlock, tlpRightSeparator, tlpRightBlock })
                foreach (Control link in block.Controls.Cast<Control>().ToArray()) link.Dispose();
            tlpLeftBlock.ColumnStyles.Clear();
            tlpLeftBlock.Controls.Clear();
            tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();
            for (int page = 0; page < pagerStrategy.getLeftSize(); page++)
            {
                tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
                LinkLabel linkPageNumber = null;

                var currentPage = currentAction.getPage();
                // The current page's link is created disabled with a sunken border, so it cannot
                // be clicked again.
                if (currentPage == (page + 1))
                {
                    linkPageNumber = CreateLinkPageNumber(page, false);
                }
                else
                {
                    linkPageNumber = CreateLinkPageNumber(page, true);
                }

                tlpLeftBlock.Controls.Add(linkPageNumber, columnIdx, 0);

                columnIdx++;
            }

            tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
            // Each link column is 50 pixels plus one per link. Three links give 3*50 + 3 = 153.
            // Pager columns 2 to 6 hold the left block, left separator, middle block, right
            // separator and right block, as placed by the designer.
            tlpPager.ColumnStyles[2].Width = tlpLeftBlock.Controls.Count*50 + tlpLeftBlock.Controls.Count;
            //left separator
            tlpLeftSeparator.ColumnStyles.Clear();
            tlpLeftSeparator.Controls.Clear();
            if (pagerStrategy.hasLeftSeparator())
            {
                tlpLeftSeparator.ColumnCount = 1;
                tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
                tlpLeftSeparator.Controls.Add(this.CreatePageNumberSeparator(), 0, 0);
            }
            tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[3].Width = tlpLeftSeparator.Controls.Count*50 + tlpLeftSeparator.Controls.Count;

            //middle
            tlpMiddleBlock.ColumnStyles.Clear();
            tlpMiddleBlock.Controls.Clear();
            tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();
            columnIdx = 0;
            // The middle run starts at getFirstNumberPageInMiddle and spans getMiddleSize pages.
            for (int page = pagerStrategy.getFirstNumberPageInMiddle();
                page < pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle();
                page++)
            {
                tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
                LinkLabel linkPageNumber = null;
                if (currentAction.getPage() == (page + 1))
                {
                    linkPageNumber = CreateLinkPageNumber(page, false);
                }
                else
                {
                    linkPageNumber = CreateLinkPageNumber(page, true);
                }

                tlpMiddleBlock.Controls.Add(linkPageNumber, columnIdx, 0);

                columnIdx++;
            }
            tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[4].Width = tlpMiddleBlock.Controls.Count*50 + tlpMiddleBlock.Controls.Count;
            //right separator
            tlpRightSeparator.ColumnStyles.Clear();
            tlpRightSeparator.Controls.Clear();
            if (pagerStrategy.hasRightSeparator())
            {
                tlpRightSeparator.ColumnCount = 1;
                tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
                tlpRightSeparator.Controls.Add(this.CreatePageNumberSeparator(), 0, 0);

            }
            tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[5].Width = tlpRightSeparator.Controls.Count*50 + tlpRightSeparator.Controls.Count;
            //right
            tlpRightBlock.ColumnStyles.Clear();
            tlpRightBlock.Controls.Clear();
            tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
            columnIdx = 0;
            // The right run goes from getFirstNumberPageInRight up to, but not including,
            // getPageTotal, so it ends with the last page.
            for (int page = pagerStrategy.getFirstNumberPageInRight();
                page < pagerStrategy.getPageTotal();
                page++)
            {
                tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));

                LinkLabel linkPageNumber = null;
                var currentPage = currentAction.getPage();
                if (currentPage == (page + 1))
                {
                    linkPageNumber = CreateLinkPageNumber(page, false);
                }
                else
                {
                    linkPageNumber = CreateLinkPageNumber(page, true);
                }

                tlpRightBlock.Controls.Add(linkPageNumber, columnIdx, 0);

                columnIdx++;
            }
            tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
            tlpPager.ColumnStyles[6].Width = tlpRightBlock.Controls.Count*50 + tlpRightBlock.Controls.Count;
        }

        /// <summary>
        /// A disabled bold "..." label that marks skipped page numbers between blocks.
        /// </summary>
        private Control CreatePageNumberSeparator()
        {
            var linkLabel = new LinkLabel();
            linkLabel.Text = "...";
            linkLabel.Dock = DockStyle.Fill;
            linkLabel.Font = new System.Drawing.Font(linkLabel.Font.FontFamily, 10.0f, System.Drawing.FontStyle.Bold);
            linkLabel.LinkColor = System.Drawing.Color.Black;
            linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            linkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            linkLabel.Enabled = false;
            return linkLabel;
        }

        /// <summary>
        /// The page number is shown 1-based with three digits, so 11 becomes "012". The Tag holds
        /// the same 1-based number for the click handler, and an inactive link gets a sunken
        /// border.
        /// </summary>
        private LinkLabel CreateLinkPageNumber(int pageNumber, bool active)
        {
            var linkLabel = new LinkLabel();
            linkLabel.Text = (pageNumber + 1).ToString("000");
            linkLabel.Dock = DockStyle.Fill;
            linkLabel.Font = new System.Drawing.Font(linkLabel.Font.FontFamily, 10.0f, System.Drawing.FontStyle.Bold);
            linkLabel.LinkColor = System.Drawing.Color.Black;
            linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            linkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            linkLabel.Tag = (pageNumber + 1);
            linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkPageNumber_LinkClicked);
            linkLabel.Enabled = active;

            if (active == false)
            {
                linkLabel.BorderStyle = BorderStyle.Fixed3D;
            }
            else
            {
                linkLabel.BorderStyle = BorderStyle.FixedSingle;
            }

            return linkLabel;
        }

        private void linkPageNumber_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (((LinkLabel) sender).Tag == null)
            {
                return;
            }
            
            // Tag is the 1-based page set by CreateLinkPageNumber. Assigning a new BindingList
            // fires DataSourceChanged, which redraws the grid, the label and this pager.
            int page = (int) ((LinkLabel) sender).Tag;
            currentAction.setPage(page);
            bsList.DataSource = new System.ComponentModel.BindingList<Representative>(currentAction.List);
        }

        #endregion

        #region scroller

        private void UpdateScrollerLayer()
        {
            // The range label shows getFirst() + 1, then getLast(), then the total row count,
            // joined by the literal separators. For example, with first 0, last 1000 and 2500 rows
            // it starts "1 .. 1000".
            lbPagesInfo.Text = (currentAction.getFirst() + 1) + " .. " + currentAction.getLast() + " из " +
                               currentAction.getAllRowCount();
        }

        /// <summary>
        /// Each navigation link moves the action first and then keeps SelectPos in step. A fresh
        /// BindingList is then assigned so DataSourceChanged refreshes everything.
        /// </summary>
        private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.first();
            currentAction.getScroller().SelectPos = 1;
            bsList.DataSource = new System.ComponentModel.BindingList<Representative>(currentAction.List);
        }

        private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.prev();
            currentAction.getScroller().SelectPos -= 1;
            bsList.DataSource = new System.ComponentModel.BindingList<Representative>(currentAction.List);
        }

        private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.next();
            currentAction.getScroller().SelectPos += 1;
            bsList.DataSource = new System.ComponentModel.BindingList<Representative>(currentAction.List);
        }

        private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.last();
            // The last page number is the row total divided by the page size and rounded up. For
            // example, 2500 rows at 1000 per page gives page 3.
            currentAction.getScroller().SelectPos = (int)Math.Ceiling((float)currentAction.getScroller().AllRowCount / (float)currentAction.getScroller().RowCount);
            bsList.DataSource = new System.ComponentModel.BindingList<Representative>(currentAction.List);
        }

        #endregion

        private void bsList_DataSourceChanged(object sender, EventArgs e)
        {
            // Rebinds and repaints the grid before redrawing the label and the pager, so both
            // reflect the list just loaded.
            bsList.ResetBindings(false);
            dgvList.DataSource = bsList;
            dgvList.Invalidate();
            dgvList.Update();
            this.UpdateScrollerLayer();
            this.UpdatePageLayer(currentAction.getScroller());
        }

        private void FrmRepresentativeList_Load(object sender, EventArgs e)
        {
            // Runs after the constructor's first search but before the user can press New or Edit.
            // The full list goes to Edit, and only countries with a non-empty TitleEn go to New.
            _countryCache = new CountryListAction().getList();
            _countryCacheForAddress = _countryCache.Where(x => !string.IsNullOrEmpty(x.TitleEn)).ToList();
        }
    
    }
}
