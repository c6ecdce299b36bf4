/*
 * A Windows Forms window that lists Usage records through a UsageListAction and binds them to a
 * grid through the bsList BindingSource. It supports a filter search, sorting by column header,
 * jumping to a row by typed prefix, page navigation, and, outside List mode, choosing a record.
 * Most navigation handlers assign a new BindingList to bsList.DataSource, which raises
 * DataSourceChanged; that handler rebinds the grid and redraws the range label and the page links.
 * The New, Edit and Delete paths end in OnUpdateList, which clears both filter boxes and searches
 * again. The formMode chosen at construction decides whether a double click edits a row or raises
 * ChooseModel and closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.models;
using JalvaTor.Framework.util;
using JalvaTor.Carnet.Properties;
using System.Globalization;
using System.Threading;

namespace JalvaTor.Carnet.Forms.reference
{
    public partial class FrmUsageList : Form
    {
        /// <summary>
        /// Exposes the same action instance the form searches, sorts and pages with, so callers see
        /// its current model and list.
        /// </summary>
        public UsageListAction CurrentAction { get { return this.currentAction; } }

        /// <summary>
        /// Created only by the formMode constructor; the parameterless constructor leaves it null,
        /// and every handler below dereferences it.
        /// </summary>
        protected UsageListAction currentAction;

        /// <summary>
        /// QueryMode.List is the default; any other value makes the form a picker: Choose is shown,
        /// New/Edit/Delete are disabled, and a double click raises ChooseModel and closes.
        /// </summary>
        private uint formMode = QueryMode.List;
        /// <summary>
        /// columnIdx and selectedColumn hold the index and name of the current cell's column, kept
        /// by dgvList_CurrentCellChanged so tbFilter_TextChanged knows which column to scan and
        /// where to place the cell.
        /// </summary>
        private int columnIdx;
        private string selectedColumn = string.Empty;
        /// <summary>
        /// Built in InitForm and rebuilt on every pager redraw from the action's current page and
        /// page count.
        /// </summary>
        private PagerStrategy pagerStrategy;

        public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Usage> e);

        /// <summary>
        /// Событие, возникающее, когда происходит выбор записи
        /// </summary>
        public event ChooseModelEventHandler ChooseModel;

        /// <summary>
        /// Wraps the model in ChooseEventArgs and raises ChooseModel; with no subscribers nothing
        /// happens.
        /// </summary>
        public virtual void OnChooseModel(Usage model)
        {
            if (ChooseModel != null)
            {
                ChooseModel(this, new ChooseEventArgs<Usage>(model));
            }
        }

        /// <summary>
        /// Order matters: this() sets the culture and builds the controls first, then the action is
        /// created and bound, InitForm applies mode and page size, InitGrid binds columns, and the
        /// direct search call loads the first page.
        /// </summary>
        public FrmUsageList(uint formMode) : this()
        {
            currentAction = new UsageListAction();
            this.formMode = formMode;
            this.bsList.DataSource = currentAction.List;
            InitForm();
            InitGrid();
            btnSearch_Click(null, null);
        }

        public FrmUsageList()
        {
            // The culture is set before InitializeComponent so the ComponentResourceManager there
            // resolves resources for that UI culture; the CultureInfo constructor throws on an
            // unknown culture name.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
        }

        private void SetCultureInfo(string culture)
        {
            var culture_info = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = culture_info;
            Thread.CurrentThread.CurrentUICulture = culture_info;
        }

        public void InitGrid()
        {
            // ColumnId is hidden but still read by Edit, Delete and double click to check that a
            // row carries an Id; the title column shows TitleString while its Tag "Title" is the
            // field name handed to sort.
            dgvList.RowHeadersWidth = 25;
            ColumnId.DataPropertyName = "Id";
            ColumnId.Visible = false;

            ColumnTitle.DataPropertyName = "TitleString";
            ColumnTitle.Tag = "Title";

            // Index 1 is ColumnTitle, since the grid's columns are added as ColumnId then
            // ColumnTitle.
            dgvList.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.AllCells);
        }

        /// <summary>
        /// Инициация необходимых элементов формы
        /// </summary>
        private void InitForm()
        {
            btnChoose.Visible = formMode != QueryMode.List;

            btnNew.Enabled = formMode == QueryMode.List;
            btnEdit.Enabled = formMode == QueryMode.List;
            btnDelete.Enabled = formMode == QueryMode.List;

            // Page size of 1000 rows, set before the scroller is read below.
            currentAction.RowCount = 1000;
            bsList.DataSource = new BindingList<Usage>(currentAction.List);

            Scroller<Usage> scroller = currentAction.getScroller();
            if (scroller != null)
            {
                scroller.SelectPos = 1;
                // Page count here uses Math.Round, which rounds halves to even: 2600 rows / 1000
                // gives 3, but 2500 / 1000 gives 2.
                pagerStrategy = new PagerStrategy(scroller.SelectPos, (int)Math.Round((float)scroller.AllRowCount / (float)scroller.RowCount), 3, 3, 3);
            }
        }

        /// <summary>
        /// Поиск информации по заданным полям
        /// </summary>
        public void btnSearch_Click(object sender, EventArgs e)
        {
            tbFilter.Text = "";
            // The filter always goes into the "Title" expression; column_name only decides whether
            // it is applied.
            string column_name = ColumnTitle.DataPropertyName;

            // The filter text goes into the Title expression when the current cell's column has a
            // bound property; with no current cell (an empty result) the title column is taken. An
            // empty filter clears the expression.
            if (filterInfo.Text.Trim() != "")
            {
                if (dgvList.CurrentCell != null)
                {
                    column_name = dgvList.CurrentCell.OwningColumn.DataPropertyName;
                }

                if (!string.IsNullOrEmpty(column_name))
                {
                    currentAction.getExpression("Title").ExpValue = filterInfo.Text.Trim();
                }
            }
            else
            {
                currentAction.getExpression("Title").ExpValue = null;
            }
            bsList.Position = 0; // under Mono a kept position past the end of a shorter result throws
            // After find reruns the query, the list is rebound and ResetBindings(false) makes the
            // grid reread the items without treating the schema as changed.
            currentAction.find();

            bsList.DataSource = currentAction.List;
            bsList.ResetBindings(false);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // The dialog gets a fresh model from the action; through UpdateList it can make this
            // list reload, and ShowDialog blocks until the dialog closes.
            var nested_dialog = new FrmUsage(currentAction.getNewModel())
            {
                Owner = this
            };
            nested_dialog.UpdateList += OnUpdateList;
            nested_dialog.ShowDialog();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // A missing row, a negative index or an empty Id cell each abort silently; only a row
            // with no bound item shows an error.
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

            Usage model = (Usage)dgvList.CurrentRow.DataBoundItem;
            if (model == null)
            {
                ErrorMessage.Show("message_error", "error_edit_contragent_modelnotfound");
                return;
            }

            // Makes this row the action's current model, which the dialog then receives through
            // getModel.
            currentAction.setModel(model);

            var nested_dialog = new FrmUsage(currentAction.getModel())
            {
                Owner = this
            };
            nested_dialog.UpdateList += OnUpdateList;
            nested_dialog.ShowDialog();
        }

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

            Usage model = (Usage)dgvList.CurrentRow.DataBoundItem;
            if (model == null)
            {
                ErrorMessage.Show("message_error", "error_delete_contragent_modelnotfound");
                return;
            }

            currentAction.setModel(model);
            // Deletes the current model with no confirmation here, then reloads the list with the
            // filters cleared.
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

            // The model is looked up by the hidden Id value through the action rather than taken
            // from DataBoundItem; if the lookup yields null, nothing happens.
            currentAction.setModelById(dgvList.CurrentRow.Cells["ColumnId"].Value);
            if (currentAction.getModel() == null)
            {
                return;
            }

            // In List mode a double click opens the editor, which rereads the current row's bound
            // item itself.
            if (formMode == QueryMode.List)
            {
                btnEdit_Click(this, new EventArgs());
                return;
            }

            // The event is raised before Close, so subscribers read the model while the form is
            // still open.
            OnChooseModel(currentAction.getModel());
            this.Close();
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            // Both arguments are null because the double-click handler works from CurrentRow and
            // reads e only to skip header double clicks.
            dgvList_CellDoubleClick(null, null);
        }

        /// <summary>
        /// Обработка клика по полю таблицы 
        /// </summary>
        private void dgvList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Columns without a string Tag, such as ColumnId, are ignored here and cannot be
            // sorted.
            var column = this.dgvList.Columns[e.ColumnIndex];
            var fieldName = column.Tag as string;
            if (string.IsNullOrEmpty(fieldName))
            {
                return;
            }
            currentAction.sort(fieldName);

            bsList.DataSource = currentAction.List;
            bsList.ResetBindings(false);
            // The glyph shows ascending when the action has no sort field for this name or it
            // reports ascending, and descending otherwise.
            column.HeaderCell.SortGlyphDirection = currentAction.getSortField(fieldName) == null || currentAction.getSortField(fieldName).isAsc() ? SortOrder.Ascending : SortOrder.Descending;
            dgvList.Refresh();
        }

        private void tbFilter_TextChanged(object sender, EventArgs e)
        {
            if ((tbFilter.Text.Trim().Length == 0 || string.IsNullOrEmpty(selectedColumn)))
            {
                return;
            }
            // Takes the first row whose cell in the stored column starts with the trimmed text,
            // comparing lowercased strings, so typing "ab" matches "Abc".
            var row = dgvList.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((string)r.Cells[selectedColumn].Value).ToLower().StartsWith(tbFilter.Text.Trim().ToLower()));
            if (row != null)
            {
                // Setting CurrentCell raises CurrentCellChanged, which stores the same column
                // again.
                dgvList.CurrentCell = dgvList[columnIdx, row.Index];
            }
        }

        private void dgvList_CurrentCellChanged(object sender, EventArgs e)
        {
            if (dgvList.CurrentCell == null)
            {
                return;
            }
            // The column Name is stored, not DataPropertyName, because tbFilter_TextChanged
            // indexes cells by column name.
            selectedColumn = dgvList.CurrentCell.OwningColumn.Name;
            columnIdx = dgvList.CurrentCell.ColumnIndex;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // With filterInfo empty, the search clears the Title expression and lists all rows.
            filterInfo.Text = string.Empty;
            tbFilter.Text = string.Empty;
            btnSearch_Click(this, new EventArgs());
        }


        /// <summary>
        /// Subscribed to the child dialogs' UpdateList and called after a delete; every reload
        /// through here drops both filters.
        /// </summary>
        public void OnUpdateList(Object sender, EventArgs e)
        {
            btnClear_Click(this, new EventArgs());
        }

        private void FrmUsageList_Shown(object sender, EventArgs e)
        {
            // Picker mode forces a normal window; List mode keeps the state set by the resources.
            if (formMode != QueryMode.List)
            {
                WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Обновление визуальных страничному навигатора
        /// </summary>
        private void UpdatePageLayer(Scroller<Usage> scroller)
        {
            // With no scroller or a page size of zero, the previous links stay as they are.
            if (scroller == null || scroller.RowCount == 0)
            {
                return;
            }
            pagerStrategy = new PagerStrategy(currentAction.getPage(), currentAction.getPageAmount(), 3, 3, 3);

            // First and Prev follow hasPrev; Next and Last follow hasNext.
            linkFirstPage.Enabled = scroller.hasPrev();
            linkPrevPage.Enabled = scroller.hasPrev();
            linkNextPage.Enabled = scroller.hasNext();
            linkLastPage.Enabled = scroller.hasNext();

            // The five pager blocks sit in tlpPager columns 2 to 6 in this order, and each is
            // rebuilt the same way: clear, add one 50-pixel column per link, then size its
            // tlpPager column to count*50 + count, e.g. 3 links give 153 and an empty block 0.
            int cnt = 0;
            // The last redraw's links and separators are disposed, freeing their handles.
            foreach (Control block in new Control[] { tlpLeftBlock, tlpLeftSeparator, tlpMiddleBlock, tlpRightSeparator, tlpRightBlock })
                foreach (Control link in block.Controls.Cast<Control>().ToArray()) link.Dispose();
            tlpLeftBlock.ColumnStyles.Clear();
            tlpLeftBlock.Controls.Clear();
            tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();
            // i is zero-based; the link for the current page (i + 1) is created disabled with a 3D
            // border.
            for (int i = 0; i < pagerStrategy.getLeftSize(); i++)
            {
                tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                LinkLabel link = null;
                int curPage = currentAction.getPage();
                if (curPage == i + 1)
                {
                    link = CreateLinkPageNumber(i, false);
                }
                else
                {
                    link = CreateLinkPageNumber(i, true);
                }
                tlpLeftBlock.Controls.Add(link, cnt, 0);
                cnt++;
            }
            this.tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
            this.tlpPager.ColumnStyles[2].Width = ((tlpLeftBlock.Controls.Count * 50) + tlpLeftBlock.Controls.Count);


            tlpLeftSeparator.ColumnStyles.Clear();
            tlpLeftSeparator.Controls.Clear();
            if (pagerStrategy.hasLeftSeparator())
            {
                tlpLeftSeparator.ColumnCount = 1;
                tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                tlpLeftSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }
            this.tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
            this.tlpPager.ColumnStyles[3].Width = (tlpLeftSeparator.Controls.Count * 50) + tlpLeftSeparator.Controls.Count;

            tlpMiddleBlock.ColumnStyles.Clear();
            tlpMiddleBlock.Controls.Clear();
            tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();
            cnt = 0;
            // The middle block starts at the zero-based getFirstNumberPageInMiddle and holds
            // getMiddleSize links.
            for (int i = pagerStrategy.getFirstNumberPageInMiddle(); i < (pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle()); i++)
            {
                tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                LinkLabel link = null;
                if (currentAction.getPage() == i + 1)
                {
                    link = CreateLinkPageNumber(i, false);
                }
                else
                {
                    link = CreateLinkPageNumber(i, true);
                }
                tlpMiddleBlock.Controls.Add(link, cnt, 0);
                cnt++;
            }
            this.tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
            this.tlpPager.ColumnStyles[4].Width = (tlpMiddleBlock.Controls.Count * 50) + tlpMiddleBlock.Controls.Count;


            tlpRightSeparator.ColumnStyles.Clear();
            tlpRightSeparator.Controls.Clear();
            if (pagerStrategy.hasRightSeparator())
            {
                tlpRightSeparator.ColumnCount = 1;
                tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                tlpRightSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
            }
            this.tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
            this.tlpPager.ColumnStyles[5].Width = (tlpRightSeparator.Controls.Count * 50) + tlpRightSeparator.Controls.Count;

            tlpRightBlock.ColumnStyles.Clear();
            tlpRightBlock.Controls.Clear();
            tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
            cnt = 0;
            // The loop runs up to getPageTotal, so the right block ends at the last page;
            // getRightSize only sets the column count.
            for (int i = pagerStrategy.getFirstNumberPageInRight(); i < pagerStrategy.getPageTotal(); i++)
            {
                tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
                LinkLabel link = null;
                int curPage = currentAction.getPage();
                if (curPage == i + 1)
                {
                    link = CreateLinkPageNumber(i, false);
                }
                else
                {
                    link = CreateLinkPageNumber(i, true);
                }
                tlpRightBlock.Controls.Add(link, cnt, 0);
                cnt++;
            }
            this.tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
            this.tlpPager.ColumnStyles[6].Width = (tlpRightBlock.Controls.Count * 50) + tlpRightBlock.Controls.Count;
        }

        private Control CreatePageNumberSeparator()
        {
            // The "..." label is disabled and has no Tag or handler, so it only marks a gap
            // between blocks.
            var link = new LinkLabel();
            link.Text = "...";
            link.Dock = DockStyle.Fill;
            link.Font = new Font(link.Font.FontFamily, 10F, FontStyle.Bold);
            link.LinkColor = Color.Black;
            link.TextAlign = ContentAlignment.MiddleCenter;
            link.LinkBehavior = LinkBehavior.NeverUnderline;
            link.Enabled = false;
            return link;
        }


        private LinkLabel CreateLinkPageNumber(int pageNumber, bool active)
        {
            LinkLabel link = new LinkLabel();
            // Shows the 1-based number padded to three digits, so index 4 reads "005"; numbers
            // above 999 print wider.
            link.Text = (pageNumber + 1).ToString("000");
            link.Dock = DockStyle.Fill;
            link.Font = new Font(link.Font.FontFamily, 10.0F, FontStyle.Bold);
            link.LinkColor = Color.Black;
            link.TextAlign = ContentAlignment.MiddleCenter;
            link.LinkBehavior = LinkBehavior.NeverUnderline;
            // The Tag holds the 1-based page number that linkPageNumber_LinkClicked passes to
            // setPage.
            link.Tag = pageNumber + 1;
            link.LinkClicked += linkPageNumber_LinkClicked;
            link.Enabled = active;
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
            // Links without a Tag are ignored.
            if (((LinkLabel)sender).Tag == null)
            {
                return;
            }
            int page = (int)((LinkLabel)sender).Tag;
            // Assigning a new BindingList raises DataSourceChanged, which redraws the label and
            // the page links.
            currentAction.setPage(page);
            this.bsList.DataSource = new BindingList<JalvaTor.Carnet.models.Usage>(currentAction.List);
        }

        private void UpdateScrollerLayer()
        {
            // getFirst is shown plus one, e.g. first 0, last 1000, total 2400 read "1 .. 1000 из
            // 2400"; " из " is literal text.
            this.lbPagesInfo.Text = (currentAction.getFirst() + 1) + " .. " + currentAction.getLast() + " из " + currentAction.getAllRowCount();
        }

        private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.first();
            // The scroller's SelectPos is kept alongside the action's move: First sets it to 1,
            // Prev and Next shift it by one.
            currentAction.getScroller().SelectPos = 1;
            this.bsList.DataSource = new BindingList<JalvaTor.Carnet.models.Usage>(currentAction.List);
        }

        private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.prev();
            currentAction.getScroller().SelectPos--;
            this.bsList.DataSource = new BindingList<JalvaTor.Carnet.models.Usage>(currentAction.List);
        }

        private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.next();
            currentAction.getScroller().SelectPos++;
            this.bsList.DataSource = new BindingList<JalvaTor.Carnet.models.Usage>(currentAction.List);
        }

        private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            currentAction.last();
            // Here the page count is rounded up: 2400 rows / 1000 gives 3.
            currentAction.getScroller().SelectPos = (int)Math.Ceiling((float)currentAction.getScroller().AllRowCount / (float)currentAction.getScroller().RowCount);
            this.bsList.DataSource = new BindingList<JalvaTor.Carnet.models.Usage>(currentAction.List);
        }


        private void bsList_DataSourceChanged(object sender, EventArgs e)
        {
            // Central refresh for every DataSource change: rebind, invalidate and repaint the grid
            // at once, then update the range label and rebuild the page links.
            bsList.ResetBindings(false);
            dgvList.DataSource = this.bsList;
            dgvList.Invalidate();
            dgvList.Update();
            UpdateScrollerLayer();
            UpdatePageLayer(currentAction.getScroller());
        }
    }
}
