/*
 * Shows products in a paged, sortable grid, where the user can filter by title, jump to a row by
 * typing, and either pick a product or delete one. The data work is delegated to the
 * ProductListAction in currentAction, which holds the title filter expression, the sort order, the
 * page size and the current page, and exposes the loaded List. Each handler that changes the
 * result reassigns bsList.DataSource or resets the bindings. bsList_DataSourceChanged then redraws
 * the grid, the row-range label and the page-number links. The formMode given to the constructor
 * decides whether a double click or Choose raises ChooseModel and closes the form, or goes to the
 * edit path.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Globalization;
using log4net;

using JalvaTor.Framework.util;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.actionForms;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.Forms.reference;
using JalvaTor.Carnet.Forms.controls;
using JalvaTor.Carnet.models;

namespace JalvaTor.Carnet.Forms.reference {
	/// <summary>
	/// The parameterless constructor only sets the culture and builds the controls; the
	/// two-argument constructor is the one that creates the action and loads the first result.
	/// </summary>
	public class FrmProductList : Form {

        #region DesignerGeneratedFields

            private System.ComponentModel.IContainer components;
            private System.Windows.Forms.TableLayoutPanel tlpMain;
            private System.Windows.Forms.DataGridView dgvList;
            private System.Windows.Forms.BindingSource bsList;
            private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
            private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
            private System.Windows.Forms.GroupBox groupBox1;
            private System.Windows.Forms.Label labelFilterInfo;
            private System.Windows.Forms.Label labelTypes;
            private System.Windows.Forms.TableLayoutPanel tlpFilter;
            private System.Windows.Forms.RichTextBox filterInfo;
            private System.Windows.Forms.TextBox tbFilter;
            private System.Windows.Forms.TableLayoutPanel tlpButtons;
            private System.Windows.Forms.Button btnChoose;
            private System.Windows.Forms.Button btnClose;
            private System.Windows.Forms.Button btnClear;
            private System.Windows.Forms.Button btnSearch;
            private System.Windows.Forms.TableLayoutPanel tlpLeftBlock;
            private System.Windows.Forms.TableLayoutPanel tlpRightBlock;
            private System.Windows.Forms.TableLayoutPanel tlpMiddleBlock;
            private System.Windows.Forms.TableLayoutPanel tlpLeftSeparator;
            private System.Windows.Forms.TableLayoutPanel tlpRightSeparator;
            private System.Windows.Forms.Label lbPagesInfo;
            private System.Windows.Forms.LinkLabel linkLastPage;
            private System.Windows.Forms.LinkLabel linkFirstPage;
            private System.Windows.Forms.LinkLabel linkPrevPage;
            private System.Windows.Forms.LinkLabel linkNextPage;
            private System.Windows.Forms.TableLayoutPanel tlpPager;
            private System.Windows.Forms.ToolStrip toolStripMain;
            private ToolStripButton btnNew;
            private ToolStripButton btnEdit;
            /// <summary>
            /// Owns the filter, sort and paging state and the List shown in the grid; every handler
            /// in this form reads or changes it.
            /// </summary>
            protected JalvaTor.Carnet.action.ProductListAction currentAction;
            /// <summary>
            /// Compared against (int)FormActionMode.EDIT: in EDIT mode the toolbar is enabled and
            /// Choose is hidden, otherwise the reverse.
            /// </summary>
            private uint formMode;
            private ResourceManager localRm = null;
            /// <summary>
            /// Column index of the current cell, recorded by dgvList_CurrentCellChanged so quick
            /// search can move to a found row while keeping the user's column.
            /// </summary>
            private int columnIdx;
            private int rowIdx;

            /// <summary>
            /// Rebuilt in UpdatePageLayer from the action's current page and page count; it decides
            /// how many page links go in each pager block and whether the "..." separators appear.
            /// </summary>
            private PagerStrategy pagerStrategy;
            private ToolStripButton btnDelete;
		    private TableLayoutPanel tlpFilterButton;
            public CertificateItemString certificateItemString;


            protected override void Dispose(bool disposing) {
                if (disposing && (components != null)) {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }



            /// <summary>
            /// tlpMain stacks the toolbar, pager, grid, filter group and bottom buttons in rows 0
            /// to 4. In the pager, first and prev sit in columns 0 and 1, the five page-number
            /// panels in columns 2 to 6, next and last in 7 and 8, and the row-range label in 10.
            /// UpdatePageLayer relies on this when it sizes ColumnStyles[2] to [6].
            /// </summary>
            private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmProductList));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.tlpPager = new System.Windows.Forms.TableLayoutPanel();
            this.linkNextPage = new System.Windows.Forms.LinkLabel();
            this.linkPrevPage = new System.Windows.Forms.LinkLabel();
            this.linkFirstPage = new System.Windows.Forms.LinkLabel();
            this.linkLastPage = new System.Windows.Forms.LinkLabel();
            this.lbPagesInfo = new System.Windows.Forms.Label();
            this.tlpMiddleBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeftBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightBlock = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLeftSeparator = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightSeparator = new System.Windows.Forms.TableLayoutPanel();
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsList = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tlpFilter = new System.Windows.Forms.TableLayoutPanel();
            this.filterInfo = new System.Windows.Forms.RichTextBox();
            this.labelFilterInfo = new System.Windows.Forms.Label();
            this.labelTypes = new System.Windows.Forms.Label();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.tlpFilterButton = new System.Windows.Forms.TableLayoutPanel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnChoose = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.tlpPager.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsList)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tlpFilter.SuspendLayout();
            this.tlpFilterButton.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.Controls.Add(this.toolStripMain, 0, 0);
            this.tlpMain.Controls.Add(this.tlpPager, 0, 1);
            this.tlpMain.Controls.Add(this.dgvList, 0, 2);
            this.tlpMain.Controls.Add(this.groupBox1, 0, 3);
            this.tlpMain.Controls.Add(this.tlpButtons, 0, 4);
            this.tlpMain.Name = "tlpMain";
            // 
            // toolStripMain
            // 
            resources.ApplyResources(this.toolStripMain, "toolStripMain");
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNew,
            this.btnEdit,
            this.btnDelete});
            this.toolStripMain.MinimumSize = new System.Drawing.Size(0, 69);
            this.toolStripMain.Name = "toolStripMain";
            // 
            // btnNew
            // 
            this.btnNew.Image = global::JalvaTor.Carnet.Properties.Resources.newitem;
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::JalvaTor.Carnet.Properties.Resources.edititem;
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::JalvaTor.Carnet.Properties.Resources.deleteitem;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tlpPager
            // 
            this.tlpPager.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tlpPager, "tlpPager");
            this.tlpPager.Controls.Add(this.linkNextPage, 7, 0);
            this.tlpPager.Controls.Add(this.linkPrevPage, 1, 0);
            this.tlpPager.Controls.Add(this.linkFirstPage, 0, 0);
            this.tlpPager.Controls.Add(this.linkLastPage, 8, 0);
            this.tlpPager.Controls.Add(this.lbPagesInfo, 10, 0);
            this.tlpPager.Controls.Add(this.tlpMiddleBlock, 4, 0);
            this.tlpPager.Controls.Add(this.tlpLeftBlock, 2, 0);
            this.tlpPager.Controls.Add(this.tlpRightBlock, 6, 0);
            this.tlpPager.Controls.Add(this.tlpLeftSeparator, 3, 0);
            this.tlpPager.Controls.Add(this.tlpRightSeparator, 5, 0);
            this.tlpPager.Name = "tlpPager";
            // 
            // linkNextPage
            // 
            resources.ApplyResources(this.linkNextPage, "linkNextPage");
            this.linkNextPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkNextPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkNextPage.LinkColor = System.Drawing.Color.Black;
            this.linkNextPage.Name = "linkNextPage";
            this.linkNextPage.TabStop = true;
            this.linkNextPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNextPage_LinkClicked);
            // 
            // linkPrevPage
            // 
            resources.ApplyResources(this.linkPrevPage, "linkPrevPage");
            this.linkPrevPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkPrevPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkPrevPage.LinkColor = System.Drawing.Color.Black;
            this.linkPrevPage.Name = "linkPrevPage";
            this.linkPrevPage.TabStop = true;
            this.linkPrevPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPrevPage_LinkClicked);
            // 
            // linkFirstPage
            // 
            resources.ApplyResources(this.linkFirstPage, "linkFirstPage");
            this.linkFirstPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkFirstPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkFirstPage.LinkColor = System.Drawing.Color.Black;
            this.linkFirstPage.Name = "linkFirstPage";
            this.linkFirstPage.TabStop = true;
            this.linkFirstPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFirstPage_LinkClicked);
            // 
            // linkLastPage
            // 
            resources.ApplyResources(this.linkLastPage, "linkLastPage");
            this.linkLastPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.linkLastPage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLastPage.LinkColor = System.Drawing.Color.Black;
            this.linkLastPage.Name = "linkLastPage";
            this.linkLastPage.TabStop = true;
            this.linkLastPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLastPage_LinkClicked);
            // 
            // lbPagesInfo
            // 
            resources.ApplyResources(this.lbPagesInfo, "lbPagesInfo");
            this.lbPagesInfo.Name = "lbPagesInfo";
            // 
            // tlpMiddleBlock
            // 
            resources.ApplyResources(this.tlpMiddleBlock, "tlpMiddleBlock");
            this.tlpMiddleBlock.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tlpMiddleBlock.Name = "tlpMiddleBlock";
            // 
            // tlpLeftBlock
            // 
            resources.ApplyResources(this.tlpLeftBlock, "tlpLeftBlock");
            this.tlpLeftBlock.Name = "tlpLeftBlock";
            // 
            // tlpRightBlock
            // 
            resources.ApplyResources(this.tlpRightBlock, "tlpRightBlock");
            this.tlpRightBlock.Name = "tlpRightBlock";
            // 
            // tlpLeftSeparator
            // 
            resources.ApplyResources(this.tlpLeftSeparator, "tlpLeftSeparator");
            this.tlpLeftSeparator.Name = "tlpLeftSeparator";
            // 
            // tlpRightSeparator
            // 
            resources.ApplyResources(this.tlpRightSeparator, "tlpRightSeparator");
            this.tlpRightSeparator.Name = "tlpRightSeparator";
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AllowUserToOrderColumns = true;
            this.dgvList.AutoGenerateColumns = false;
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnId,
            this.ColumnTitle});
            this.dgvList.DataSource = this.bsList;
            resources.ApplyResources(this.dgvList, "dgvList");
            this.dgvList.Name = "dgvList";
            this.dgvList.ReadOnly = true;
            this.dgvList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvList_CellDoubleClick);
            this.dgvList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvList_ColumnHeaderMouseClick);
            this.dgvList.CurrentCellChanged += new System.EventHandler(this.dgvList_CurrentCellChanged);
            // 
            // ColumnId
            // 
            resources.ApplyResources(this.ColumnId, "ColumnId");
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            // 
            // ColumnTitle
            // 
            resources.ApplyResources(this.ColumnTitle, "ColumnTitle");
            this.ColumnTitle.Name = "ColumnTitle";
            this.ColumnTitle.ReadOnly = true;
            // 
            // bsList
            // 
            this.bsList.DataSourceChanged += new System.EventHandler(this.bsList_DataSourceChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tlpFilter);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tlpFilter
            // 
            resources.ApplyResources(this.tlpFilter, "tlpFilter");
            this.tlpFilter.Controls.Add(this.filterInfo, 0, 1);
            this.tlpFilter.Controls.Add(this.labelFilterInfo, 0, 0);
            this.tlpFilter.Controls.Add(this.labelTypes, 1, 0);
            this.tlpFilter.Controls.Add(this.tbFilter, 1, 1);
            this.tlpFilter.Controls.Add(this.tlpFilterButton, 0, 2);
            this.tlpFilter.Name = "tlpFilter";
            // 
            // filterInfo
            // 
            resources.ApplyResources(this.filterInfo, "filterInfo");
            this.filterInfo.Name = "filterInfo";
            // 
            // labelFilterInfo
            // 
            resources.ApplyResources(this.labelFilterInfo, "labelFilterInfo");
            this.labelFilterInfo.Name = "labelFilterInfo";
            // 
            // labelTypes
            // 
            resources.ApplyResources(this.labelTypes, "labelTypes");
            this.labelTypes.Name = "labelTypes";
            // 
            // tbFilter
            // 
            resources.ApplyResources(this.tbFilter, "tbFilter");
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
            // 
            // tlpFilterButton
            // 
            resources.ApplyResources(this.tlpFilterButton, "tlpFilterButton");
            this.tlpFilter.SetColumnSpan(this.tlpFilterButton, 2);
            this.tlpFilterButton.Controls.Add(this.btnSearch, 0, 0);
            this.tlpFilterButton.Controls.Add(this.btnClear, 1, 0);
            this.tlpFilterButton.Name = "tlpFilterButton";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // tlpButtons
            // 
            resources.ApplyResources(this.tlpButtons, "tlpButtons");
            this.tlpButtons.Controls.Add(this.btnChoose, 2, 0);
            this.tlpButtons.Controls.Add(this.btnClose, 3, 0);
            this.tlpButtons.Name = "tlpButtons";
            // 
            // btnChoose
            // 
            resources.ApplyResources(this.btnChoose, "btnChoose");
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmRepresentativeList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "FrmRepresentativeList";
            this.ShowIcon = false;
            this.Shown += new System.EventHandler(this.FrmProductList_Shown);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.tlpPager.ResumeLayout(false);
            this.tlpPager.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsList)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tlpFilter.ResumeLayout(false);
            this.tlpFilter.PerformLayout();
            this.tlpFilterButton.ResumeLayout(false);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);

            }

        #endregion DesignerGeneratedFields

            public ProductListAction CurrentAction {
                get {
                    return currentAction;
                }
            }

            #region Event publish on model changing

                public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Product> e);
                public event ChooseModelEventHandler ChooseModel;
                /// <summary>
                /// Raises ChooseModel only when at least one handler is attached; with no
                /// subscriber a chosen product is dropped silently.
                /// </summary>
                public virtual void OnChooseModel(Product model) {
                    if (ChooseModel != null)
                        ChooseModel(this, new ChooseEventArgs<Product>(model));
                }

            #endregion Event publish on model changing


            #region Constructor

            /// <summary>
            /// Order matters: the action must exist before InitForm sets its page size and reads
            /// its scroller. InitGrid binds the columns to property names. btnSearch_Click then
            /// runs the first query; it ignores its arguments, so nulls are passed.
            /// </summary>
            public FrmProductList(uint formMode, CertificateItemString control) : this()
            {
		        this.certificateItemString = control;
                currentAction = new ProductListAction();
                this.formMode = formMode;
                bsList.DataSource = currentAction.List;
                
                InitForm();
                InitGrid();
                btnSearch_Click(null, null);
            }
            public FrmProductList() {
                // Runs before InitializeComponent so that ApplyResources, which reads the current
                // UI culture, loads the texts and layout for the configured culture.
                SetCultureInfo(Program.appSettings.Culture);
                InitializeComponent();


            }

            private void SetCultureInfo(string culture) {
                CultureInfo cultureInfo = new CultureInfo(culture);
                System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }



        #endregion Constructor
                    /// <summary>
                    /// Holds the grid column's Name, not its DataPropertyName, because
                    /// tbFilter_TextChanged indexes row.Cells by name; it stays empty until a cell
                    /// first becomes current.
                    /// </summary>
                    private string selectedColumn=string.Empty;
		    
            /// <summary>
            /// ColumnId is hidden but still bound, because delete and choose read the product id
            /// from Cells["ColumnId"].
            /// </summary>
            public void InitGrid() {
                dgvList.RowHeadersWidth = 25;
            
                ColumnId.DataPropertyName = "Id";
                ColumnId.Visible = false;
            
                ColumnTitle.DataPropertyName = "TitleString";
                // The Tag is the sort field name passed to currentAction.sort on a header click;
                // ColumnId has no Tag, so clicking its header does nothing.
                ColumnTitle.Tag = "Title";
                // Index 1 is ColumnTitle, the second column added to the grid.
                dgvList.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.AllCells);
            }


            /// <summary>
            /// Sets the mode-dependent buttons and the page size, then builds the first pager
            /// strategy from the scroller.
            /// </summary>
            private void  InitForm() { 
                localRm = new ResourceManager(typeof(FrmRepresentativeList));
                
                btnChoose.Visible = (formMode != (int)FormActionMode.EDIT) ? true : false;
                btnNew.Enabled = (formMode == (int)FormActionMode.EDIT) ? true : false;
                btnEdit.Enabled = (formMode == (int)FormActionMode.EDIT) ? true : false;
                btnDelete.Enabled = (formMode == (int)FormActionMode.EDIT) ? true : false;
                // Page size must be set before the scroller is read, since the page count below
                // divides AllRowCount by RowCount.
                currentAction.RowCount = 1000;
                bsList.DataSource = new BindingList<Product>(currentAction.List);
                Scroller<Product> scroller = currentAction.getScroller();
                if (scroller != null) {
                    scroller.SelectPos = 1;
                    // Example: AllRowCount 3000 with RowCount 1000 gives 3.0, so three pages, with
                    // page 1 selected.
                    pagerStrategy = new PagerStrategy(scroller.SelectPos, (int)Math.Round((float)(scroller.AllRowCount) / (float)(scroller.RowCount)), 3, 3, 3);
                }
            }

            
            /// <summary>
            /// Runs a fresh query with the text in filterInfo applied as the Title expression, or
            /// with that expression cleared when the text is blank or whitespace.
            /// </summary>
            public void btnSearch_Click(object sender, EventArgs e)
            {
                // Clearing the quick-search box fires tbFilter_TextChanged, which returns at once
                // on empty text.
                tbFilter.Text = "";
                if (!string.IsNullOrEmpty(filterInfo.Text.Trim()))
                {
				    string primaryColumn = ColumnTitle.DataPropertyName;
                    if(dgvList.CurrentCell != null){
                        primaryColumn = dgvList.CurrentCell.OwningColumn.DataPropertyName;
                    }
				
				    // The typed text always filters on Title, whichever column is current; with no
				    // current cell (an empty result) the title column is taken, so the filter
				    // still applies.
				    if(!string.IsNullOrEmpty(primaryColumn))
					 currentAction.getExpression("Title").ExpValue = filterInfo.Text.Trim();
                }else 
				{
				    currentAction.getExpression("Title").ExpValue = null;
                }
                bsList.Position = 0; // under Mono a kept position past the end of a shorter result throws
                currentAction.find();
                // Reassigning the source and resetting bindings makes the grid show the freshly
                // found List.
                bsList.DataSource = currentAction.List;
                bsList.ResetBindings(false);
            }

            private void btnClose_Click(object sender, EventArgs e) {
                Close();
                }
            private void btnNew_Click(object sender, EventArgs e) {
            }
            private void btnEdit_Click(object sender, EventArgs e) {
            }
            /// <summary>
            /// Each guard returns quietly when there is no usable current row or it has no id; only
            /// a row without a bound Product shows an error.
            /// </summary>
            private void btnDelete_Click(object sender, EventArgs e) {
                    if (dgvList.CurrentRow == null) { return; }
                    if (dgvList.CurrentRow.Index < 0) { return; }
                    if (dgvList.CurrentRow.Cells["ColumnId"].Value == null) { return; }
                    Product model = (Product)dgvList.CurrentRow.DataBoundItem;

                if (model == null) { ErrorMessage.Show("message_error", "error_delete_contragent_modelnotfound"); return; }
                    currentAction.setModel(model);
                    currentAction.eraseModel();
                
                    // Clears both filter boxes and searches again, so after a delete the list
                    // shows the unfiltered result.
                    OnUpdateList(this, new EventArgs());
            }
            private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
                    // A double click on a column header (row -1) picks nothing.
                    if (e != null && e.RowIndex < 0) { return; }
                    if (dgvList.CurrentRow == null) { return; }
                    if (dgvList.CurrentRow.Index < 0) { return; }
                    if (dgvList.CurrentRow.Cells["ColumnId"].Value == null) { return; }
                    // Reloads the model by id through the action rather than using the bound row
                    // object, and stops if no model is found.
                    currentAction.setModelById(dgvList.CurrentRow.Cells["ColumnId"].Value);
                    
                    if (currentAction.getModel() == null) { return; }


                    // In EDIT mode a double click goes to the edit handler; otherwise the product
                    // is raised through ChooseModel and the form closes.
                    if (formMode == (int)FormActionMode.EDIT) {
                        btnEdit_Click(this, new EventArgs());
                    }
                    else {
                        OnChooseModel(currentAction.getModel());
                        Close();
                    }
            }
            /// <summary>
            /// CellDoubleClick works from CurrentRow and reads e only to skip header double clicks,
            /// so passing nulls is accepted.
            /// </summary>
            private void btnChoose_Click(object sender, EventArgs e) {
                dgvList_CellDoubleClick(null, null);
            }

            private void dgvList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {

                // Only columns with a string Tag can be sorted; an empty or missing Tag ends the
                // handler before the action is touched.
                DataGridViewColumn column = dgvList.Columns[e.ColumnIndex];
                string fieldName = column.Tag as String;

                if(string.IsNullOrEmpty(fieldName)){ return;}

                currentAction.sort(fieldName);
                bsList.DataSource = currentAction.List;
                bsList.ResetBindings(false);
		        // The glyph shows ascending when the action has no sort entry for the field or
		        // reports it as ascending, and descending otherwise.
		        column.HeaderCell.SortGlyphDirection = (currentAction.getSortField(fieldName) == null || currentAction.getSortField(fieldName).isAsc()) ? SortOrder.Ascending : SortOrder.Descending;
                dgvList.Refresh();
            }
            
            
            /// <summary>
            /// Quick search within the loaded page: it needs a non-blank text and a column chosen
            /// by an earlier current-cell change, and it never queries the action.
            /// </summary>
            private void tbFilter_TextChanged(object sender, EventArgs e) {
                if (tbFilter.Text.Trim().Length == 0|| string.IsNullOrEmpty(selectedColumn)) { return;}

                // Matches the first row whose value in the selected column starts with the typed
                // text, comparing in lower case. For example, "ab" matches "Abc".
                DataGridViewRow row = dgvList.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((string)r.Cells[selectedColumn].Value).ToLower().StartsWith(tbFilter.Text.Trim().ToLower()));

                if(row != null){
                    // Moves the current cell to the found row while keeping the column recorded in
                    // columnIdx.
                    dgvList.CurrentCell = dgvList[columnIdx, row.Index];
                }
            }

            private void dgvList_CurrentCellChanged(Object sender, EventArgs e)
            {
                if (dgvList.CurrentCell == null) { return; }
                // Records the column's name and position for tbFilter_TextChanged; a null current
                // cell leaves the last values in place.
                selectedColumn = dgvList.CurrentCell.OwningColumn.Name;
                columnIdx = dgvList.CurrentCell.ColumnIndex;
                rowIdx = dgvList.CurrentCell.RowIndex;
            }

            /// <summary>
            /// Empties both filter boxes, so the search that follows clears the Title expression.
            /// </summary>
            private void btnClear_Click(object sender, EventArgs e) {
                filterInfo.Text = string.Empty;
                tbFilter.Text = string.Empty;
                btnSearch_Click(this, new EventArgs());
            }
            public void OnUpdateList(object sender, EventArgs e) {
                btnClear_Click(this, new EventArgs());
            }

            /// <summary>
            /// Outside EDIT mode the window is forced back to Normal state when it is first shown.
            /// </summary>
            private void FrmProductList_Shown(object sender, EventArgs e) {
                if (formMode != (int)FormActionMode.EDIT) {
                    WindowState = FormWindowState.Normal;
                }
            }


            /// <summary>
            /// Rebuilds the five pager panels from scratch. It skips all work when there is no
            /// scroller or the page size is zero, leaving the old links in place.
            /// </summary>
            private void UpdatePageLayer(Scroller<Product> scroller) { 
                if(scroller == null || scroller.RowCount == 0){ return;}
            
                // Built from the action's current page and page total, not from the scroller's
                // SelectPos as in InitForm.
                pagerStrategy = new PagerStrategy(currentAction.getPage(), currentAction.getPageAmount(), 3, 3, 3);
            
                linkFirstPage.Enabled = scroller.hasPrev();
                linkPrevPage.Enabled = scroller.hasPrev();
                linkNextPage.Enabled = scroller.hasNext();
                linkLastPage.Enabled = scroller.hasNext();

            
                // This local counts cells within each panel and is separate from the columnIdx
                // field.
                int columnIdx = 0;
                // The last redraw's links and separators are disposed, freeing their handles.
                foreach (Control block in new Control[] { tlpLeftBlock, tlpLeftSeparator, tlpMiddleBlock, tlpRightSeparator, tlpRightBlock })
                    foreach (Control link in block.Controls.Cast<Control>().ToArray()) link.Dispose();
                tlpLeftBlock.ColumnStyles.Clear();
                tlpLeftBlock.Controls.Clear();
                // Left block pages are 1 to getLeftSize(), since i starts at zero and each link
                // shows i + 1.
                tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();
                for(int i = 0; i < pagerStrategy.getLeftSize(); i++){
                    tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                    LinkLabel linkPageNumber = null;
                    int pageNumber = currentAction.getPage();


                    // getPage() is one-based here; the current page's link is created disabled so
                    // it cannot be clicked.
                    if (pageNumber == i + 1)
                    {
                        linkPageNumber = CreateLinkPageNumber(i, false);
                    }
                    else
                    {
                        linkPageNumber = CreateLinkPageNumber(i, true);
                    }
                    tlpLeftBlock.Controls.Add(linkPageNumber, columnIdx, 0);
                    columnIdx++;
                }
                 tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
                 // Each link takes 50 pixels plus one pixel per link, so three links make the
                 // column 153 pixels wide and an empty panel makes it zero.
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
                columnIdx = 0;
                // The middle pages run for getMiddleSize() links starting at the zero-based index
                // getFirstNumberPageInMiddle().
                for (int i = pagerStrategy.getFirstNumberPageInMiddle(); i < pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle(); i++)
                {
                    tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                    LinkLabel linkPageNumber = null;
                    if (currentAction.getPage() == i + 1)
                    {
                        linkPageNumber = CreateLinkPageNumber(i, false);
                    }
                    else
                    {
                        linkPageNumber = CreateLinkPageNumber(i, true);
                    }
                    tlpMiddleBlock.Controls.Add(linkPageNumber, columnIdx, 0);
                    columnIdx++;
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
                columnIdx = 0;
                // The right block runs from its first zero-based index up to the last page,
                // getPageTotal() - 1.
                for (int i = pagerStrategy.getFirstNumberPageInRight(); i < (pagerStrategy.getPageTotal()); i++)
                {
                    tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
                    LinkLabel linkPageNumber = null;
                    int pageNumber = currentAction.getPage();
                    if (pageNumber == i + 1)
                    {
                        linkPageNumber = CreateLinkPageNumber(i, false);
                    }
                    else
                    {
                        linkPageNumber = CreateLinkPageNumber(i, true);
                    }
                    tlpRightBlock.Controls.Add(linkPageNumber, columnIdx, 0);
                    columnIdx++;
                }
                 tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
                 tlpPager.ColumnStyles[6].Width = tlpRightBlock.Controls.Count * 50 + tlpRightBlock.Controls.Count;
            }

            /// <summary>
            /// A disabled "..." label that marks skipped page numbers between the pager blocks.
            /// </summary>
            private Control CreatePageNumberSeparator() {
                LinkLabel numberLinkLabel = new LinkLabel();
                numberLinkLabel.Text = "...";
                numberLinkLabel.Dock = DockStyle.Fill;
                numberLinkLabel.Font = new Font(numberLinkLabel.Font.FontFamily, 10, FontStyle.Bold);
                numberLinkLabel.LinkColor = Color.Black;
                numberLinkLabel.TextAlign = ContentAlignment.MiddleCenter;
                numberLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
                numberLinkLabel.Enabled = false;
                return numberLinkLabel;
            }

            /// <summary>
            /// pageNumber is zero-based, while the Text and Tag carry the one-based page. When
            /// active is false, the label is disabled and drawn with a 3D border to mark the
            /// current page.
            /// </summary>
            private LinkLabel CreateLinkPageNumber(int pageNumber, bool active) { 
                LinkLabel numberLinkLabel = new LinkLabel();
                // Shown padded to three digits, so index 4 displays as "005".
                numberLinkLabel.Text = (pageNumber + 1).ToString("000");
                numberLinkLabel.Dock = DockStyle.Fill;
                numberLinkLabel.Font = new Font(numberLinkLabel.Font.FontFamily, 10, FontStyle.Bold);
                numberLinkLabel.LinkColor = Color.Black;
                numberLinkLabel.TextAlign = ContentAlignment.MiddleCenter;
                numberLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
                numberLinkLabel.Tag = pageNumber + 1;
                numberLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkPageNumber_LinkClicked);
                numberLinkLabel.Enabled = active;
                if(!active){
                    numberLinkLabel.BorderStyle = BorderStyle.Fixed3D;
                }else{
                    numberLinkLabel.BorderStyle = BorderStyle.FixedSingle;
                }
                return numberLinkLabel;
            }

            /// <summary>
            /// The Tag holds the one-based page, which is handed to setPage. Reassigning DataSource
            /// triggers the grid and pager redraw.
            /// </summary>
            private void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
                if(((LinkLabel)sender).Tag == null){ return;}
                int page = (int)((LinkLabel)sender).Tag;
                currentAction.setPage(page);
                bsList.DataSource = new BindingList<Product>(currentAction.List);
            }

            private void UpdateScrollerLayer() {
                // Shows the one-based number of the first row on the page, then the last row, then
                // the total. For example, getFirst 0, getLast 1000 and a total of 3000 show 1 ..
                // 1000 followed by 3000.
                lbPagesInfo.Text = string.Format(currentAction.getFirst() + 1 +" .. " + currentAction.getLast() + " из " + currentAction.getAllRowCount());
            }

            private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
                currentAction.first();
                // SelectPos is kept as the one-based page number, alongside the action's own
                // position.
                currentAction.getScroller().SelectPos = 1;
                bsList.DataSource = new BindingList<Product>(currentAction.List);
            }

            private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
                currentAction.prev();
                // UpdatePageLayer enables this link only when hasPrev() is true, and the next link
                // only when hasNext() is true.
                currentAction.getScroller().SelectPos -= 1;
                bsList.DataSource = new BindingList<Product>(currentAction.List);
            }

            private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
                currentAction.next();
                currentAction.getScroller().SelectPos += 1;
                bsList.DataSource = new BindingList<Product>(currentAction.List);
            }

            private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
                currentAction.last();
                // Last page number by rounding up: 2300 rows at 1000 per page give 2.3, so
                // SelectPos becomes 3.
                currentAction.getScroller().SelectPos = (int)Math.Ceiling((double)((float)currentAction.getScroller().AllRowCount / (float)currentAction.getScroller().RowCount));

                bsList.DataSource = new BindingList<Product>(currentAction.List);
            }
     /// <summary>
     /// Fires on every DataSource assignment. It rebinds and repaints the grid, then updates the
     /// row-range label and rebuilds the page links, so navigation handlers only need to set
     /// DataSource.
     /// </summary>
     private void bsList_DataSourceChanged(object sender, EventArgs e)
        {
            bsList.ResetBindings(false);
            dgvList.DataSource = bsList;
            dgvList.Invalidate();
            dgvList.Update();

            UpdateScrollerLayer();
            UpdatePageLayer(currentAction.getScroller());
        }

}	
}
