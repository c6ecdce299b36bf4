namespace JalvaTor.Carnet.Forms.certificate
{
	partial class FrmCertificates
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCertificates));
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.lbGoodDesc = new System.Windows.Forms.RichTextBox();
			this.dgvCertificates = new System.Windows.Forms.DataGridView();
			this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnReferenceNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnCurrency = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnHolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnRepresentative = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnExpiration = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnIssued = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnExpert = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnReturnExpert = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnSumText = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenuCertificate = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextMenunewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenutemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuissueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenucorruptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenudeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mi_return = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.dgvCertificateItem = new System.Windows.Forms.DataGridView();
			this.ColumnItemOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnItemCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnCountry = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
			this.btnReturnToList = new System.Windows.Forms.Button();
			this.bsCertificates = new System.Windows.Forms.BindingSource(this.components);
			this.btnNewWe = new System.Windows.Forms.ToolStripButton();
			this.btnViewWe = new System.Windows.Forms.ToolStripButton();
			this.btnEditWe = new System.Windows.Forms.ToolStripButton();
			this.btnColumnVisible = new System.Windows.Forms.ToolStripButton();
			this.btnTemplate = new System.Windows.Forms.ToolStripButton();
			this.btnIssued = new System.Windows.Forms.ToolStripButton();
			this.btnCorrupt = new System.Windows.Forms.ToolStripButton();
			this.btnDelete = new System.Windows.Forms.ToolStripButton();
			this.btnFilter1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.btnAllList = new System.Windows.Forms.ToolStripMenuItem();
			this.btnNotReturned = new System.Windows.Forms.ToolStripMenuItem();
			this.btnExpirationDate = new System.Windows.Forms.ToolStripMenuItem();
			this.btnFilter = new System.Windows.Forms.ToolStripButton();
			this.btnExport = new System.Windows.Forms.ToolStripDropDownButton();
			this.toWordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toPdfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.btnCertificateToPdf = new System.Windows.Forms.ToolStripMenuItem();
			this.btnAnnexToPdf = new System.Windows.Forms.ToolStripMenuItem();
			this.bsCertificateItems = new System.Windows.Forms.BindingSource(this.components);
			this.tlpMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvCertificates)).BeginInit();
			this.contextMenuCertificate.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvCertificateItem)).BeginInit();
			this.tlpPager.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsCertificates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsCertificateItems)).BeginInit();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			resources.ApplyResources(this.tlpMain, "tlpMain");
			this.tlpMain.Controls.Add(this.lbGoodDesc, 0, 4);
			this.tlpMain.Controls.Add(this.dgvCertificates, 0, 2);
			this.tlpMain.Controls.Add(this.toolStrip1, 0, 0);
			this.tlpMain.Controls.Add(this.dgvCertificateItem, 0, 3);
			this.tlpMain.Controls.Add(this.tlpPager, 0, 1);
			this.tlpMain.Name = "tlpMain";
			// 
			// lbGoodDesc
			// 
			this.lbGoodDesc.BackColor = System.Drawing.SystemColors.Info;
			this.lbGoodDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.lbGoodDesc, "lbGoodDesc");
			this.lbGoodDesc.Name = "lbGoodDesc";
			this.lbGoodDesc.ReadOnly = true;
			// 
			// dgvCertificates
			// 
			this.dgvCertificates.AllowUserToAddRows = false;
			this.dgvCertificates.AllowUserToDeleteRows = false;
			this.dgvCertificates.AutoGenerateColumns = false;
			this.dgvCertificates.CausesValidation = false;
			this.dgvCertificates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvCertificates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColumnId,
			this.ColumnReferenceNo,
			this.ColumnCurrency,
			this.ColumnHolder,
			this.ColumnRepresentative,
			this.ColumnExpiration,
			this.ColumnIssued,
			this.ColumnExpert,
			this.ColumnReturnExpert,
			this.ColumnSumText,
			this.ColumnCreated});
			this.dgvCertificates.ContextMenuStrip = this.contextMenuCertificate;
			this.dgvCertificates.DataSource = this.bsCertificates;
			resources.ApplyResources(this.dgvCertificates, "dgvCertificates");
			this.dgvCertificates.MultiSelect = false;
			this.dgvCertificates.Name = "dgvCertificates";
			this.dgvCertificates.ReadOnly = true;
			this.dgvCertificates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvCertificates.ShowCellErrors = false;
			this.dgvCertificates.ShowRowErrors = false;
			this.dgvCertificates.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCertificates_CellDoubleClick);
			this.dgvCertificates.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvCertificates_ColumnHeaderMouseClick);
			this.dgvCertificates.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvCertificates_CellMouseDown);
			this.dgvCertificates.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvCertificates_CellFormatting);
			this.dgvCertificates.CurrentCellChanged += new System.EventHandler(this.dgvCertificates_CurrentCellChanged);
			// 
			// ColumnId
			// 
			resources.ApplyResources(this.ColumnId, "ColumnId");
			this.ColumnId.Name = "ColumnId";
			this.ColumnId.ReadOnly = true;
			// 
			// ColumnReferenceNo
			// 
			resources.ApplyResources(this.ColumnReferenceNo, "ColumnReferenceNo");
			this.ColumnReferenceNo.Name = "ColumnReferenceNo";
			this.ColumnReferenceNo.ReadOnly = true;
			// 
			// ColumnCurrency
			// 
			resources.ApplyResources(this.ColumnCurrency, "ColumnCurrency");
			this.ColumnCurrency.Name = "ColumnCurrency";
			this.ColumnCurrency.ReadOnly = true;
			// 
			// ColumnHolder
			// 
			resources.ApplyResources(this.ColumnHolder, "ColumnHolder");
			this.ColumnHolder.Name = "ColumnHolder";
			this.ColumnHolder.ReadOnly = true;
			// 
			// ColumnRepresentative
			// 
			resources.ApplyResources(this.ColumnRepresentative, "ColumnRepresentative");
			this.ColumnRepresentative.Name = "ColumnRepresentative";
			this.ColumnRepresentative.ReadOnly = true;
			// 
			// ColumnExpiration
			// 
			resources.ApplyResources(this.ColumnExpiration, "ColumnExpiration");
			this.ColumnExpiration.Name = "ColumnExpiration";
			this.ColumnExpiration.ReadOnly = true;
			// 
			// ColumnIssued
			// 
			resources.ApplyResources(this.ColumnIssued, "ColumnIssued");
			this.ColumnIssued.Name = "ColumnIssued";
			this.ColumnIssued.ReadOnly = true;
			// 
			// ColumnExpert
			// 
			resources.ApplyResources(this.ColumnExpert, "ColumnExpert");
			this.ColumnExpert.Name = "ColumnExpert";
			this.ColumnExpert.ReadOnly = true;
			// 
			// ColumnReturnExpert
			// 
			resources.ApplyResources(this.ColumnReturnExpert, "ColumnReturnExpert");
			this.ColumnReturnExpert.Name = "ColumnReturnExpert";
			this.ColumnReturnExpert.ReadOnly = true;
			// 
			// ColumnSumText
			// 
			resources.ApplyResources(this.ColumnSumText, "ColumnSumText");
			this.ColumnSumText.Name = "ColumnSumText";
			this.ColumnSumText.ReadOnly = true;
			// 
			// ColumnCreated
			// 
			resources.ApplyResources(this.ColumnCreated, "ColumnCreated");
			this.ColumnCreated.Name = "ColumnCreated";
			this.ColumnCreated.ReadOnly = true;
			// 
			// contextMenuCertificate
			// 
			this.contextMenuCertificate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.contextMenunewToolStripMenuItem,
			this.contextMenutemplateToolStripMenuItem,
			this.contextMenuissueToolStripMenuItem,
			this.contextMenucorruptToolStripMenuItem,
			this.contextMenudeleteToolStripMenuItem,
			this.mi_return});
			this.contextMenuCertificate.Name = "contextMenuCertificate";
			resources.ApplyResources(this.contextMenuCertificate, "contextMenuCertificate");
			this.contextMenuCertificate.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuCertificate_Opening);
			// 
			// contextMenunewToolStripMenuItem
			// 
			this.contextMenunewToolStripMenuItem.Name = "contextMenunewToolStripMenuItem";
			resources.ApplyResources(this.contextMenunewToolStripMenuItem, "contextMenunewToolStripMenuItem");
			this.contextMenunewToolStripMenuItem.Click += new System.EventHandler(this.contextMenunewToolStripMenuItem_Click);
			// 
			// contextMenutemplateToolStripMenuItem
			// 
			this.contextMenutemplateToolStripMenuItem.Name = "contextMenutemplateToolStripMenuItem";
			resources.ApplyResources(this.contextMenutemplateToolStripMenuItem, "contextMenutemplateToolStripMenuItem");
			this.contextMenutemplateToolStripMenuItem.Click += new System.EventHandler(this.contextMenutemplateToolStripMenuItem_Click);
			// 
			// contextMenuissueToolStripMenuItem
			// 
			this.contextMenuissueToolStripMenuItem.Name = "contextMenuissueToolStripMenuItem";
			resources.ApplyResources(this.contextMenuissueToolStripMenuItem, "contextMenuissueToolStripMenuItem");
			this.contextMenuissueToolStripMenuItem.Click += new System.EventHandler(this.contextMenuissueToolStripMenuItem_Click);
			// 
			// contextMenucorruptToolStripMenuItem
			// 
			this.contextMenucorruptToolStripMenuItem.Name = "contextMenucorruptToolStripMenuItem";
			resources.ApplyResources(this.contextMenucorruptToolStripMenuItem, "contextMenucorruptToolStripMenuItem");
			this.contextMenucorruptToolStripMenuItem.Click += new System.EventHandler(this.contextMenucorruptToolStripMenuItem_Click);
			// 
			// contextMenudeleteToolStripMenuItem
			// 
			this.contextMenudeleteToolStripMenuItem.Name = "contextMenudeleteToolStripMenuItem";
			resources.ApplyResources(this.contextMenudeleteToolStripMenuItem, "contextMenudeleteToolStripMenuItem");
			this.contextMenudeleteToolStripMenuItem.Click += new System.EventHandler(this.contextMenudeleteToolStripMenuItem_Click);
			// 
			// mi_return
			// 
			this.mi_return.Name = "mi_return";
			resources.ApplyResources(this.mi_return, "mi_return");
			this.mi_return.Click += new System.EventHandler(this.mi_return_Click);
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnNewWe,
			this.btnViewWe,
			this.btnEditWe,
			this.btnColumnVisible,
			this.btnTemplate,
			this.btnIssued,
			this.btnCorrupt,
			this.btnDelete,
			this.btnFilter1,
			this.btnFilter,
			this.btnExport});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// dgvCertificateItem
			// 
			this.dgvCertificateItem.AllowUserToAddRows = false;
			this.dgvCertificateItem.AllowUserToDeleteRows = false;
			this.dgvCertificateItem.AutoGenerateColumns = false;
			this.dgvCertificateItem.CausesValidation = false;
			this.dgvCertificateItem.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvCertificateItem.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColumnItemOrder,
			this.ColumnTitle,
			this.ColumnItemCount,
			this.ColumnWeight,
			this.ColumnCost,
			this.ColumnCountry});
			this.dgvCertificateItem.DataSource = this.bsCertificateItems;
			resources.ApplyResources(this.dgvCertificateItem, "dgvCertificateItem");
			this.dgvCertificateItem.MinimumSize = new System.Drawing.Size(0, 146);
			this.dgvCertificateItem.Name = "dgvCertificateItem";
			this.dgvCertificateItem.ReadOnly = true;
			this.dgvCertificateItem.ShowCellErrors = false;
			this.dgvCertificateItem.ShowCellToolTips = false;
			this.dgvCertificateItem.ShowEditingIcon = false;
			this.dgvCertificateItem.ShowRowErrors = false;
			// 
			// ColumnItemOrder
			// 
			resources.ApplyResources(this.ColumnItemOrder, "ColumnItemOrder");
			this.ColumnItemOrder.Name = "ColumnItemOrder";
			this.ColumnItemOrder.ReadOnly = true;
			// 
			// ColumnTitle
			// 
			resources.ApplyResources(this.ColumnTitle, "ColumnTitle");
			this.ColumnTitle.Name = "ColumnTitle";
			this.ColumnTitle.ReadOnly = true;
			// 
			// ColumnItemCount
			// 
			resources.ApplyResources(this.ColumnItemCount, "ColumnItemCount");
			this.ColumnItemCount.Name = "ColumnItemCount";
			this.ColumnItemCount.ReadOnly = true;
			// 
			// ColumnWeight
			// 
			resources.ApplyResources(this.ColumnWeight, "ColumnWeight");
			this.ColumnWeight.Name = "ColumnWeight";
			this.ColumnWeight.ReadOnly = true;
			// 
			// ColumnCost
			// 
			resources.ApplyResources(this.ColumnCost, "ColumnCost");
			this.ColumnCost.Name = "ColumnCost";
			this.ColumnCost.ReadOnly = true;
			// 
			// ColumnCountry
			// 
			resources.ApplyResources(this.ColumnCountry, "ColumnCountry");
			this.ColumnCountry.Name = "ColumnCountry";
			this.ColumnCountry.ReadOnly = true;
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
			this.tlpPager.Controls.Add(this.btnReturnToList, 9, 0);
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
			// btnReturnToList
			// 
			resources.ApplyResources(this.btnReturnToList, "btnReturnToList");
			this.btnReturnToList.Name = "btnReturnToList";
			this.btnReturnToList.UseVisualStyleBackColor = true;
			this.btnReturnToList.Click += new System.EventHandler(this.btnReturnToList_Click);
			// 
			// bsCertificates
			// 
			this.bsCertificates.AllowNew = true;
			this.bsCertificates.DataSourceChanged += new System.EventHandler(this.bsCertificates_DataSourceChanged);
			// 
			// btnNewWe
			// 
			resources.ApplyResources(this.btnNewWe, "btnNewWe");
			this.btnNewWe.Name = "btnNewWe";
			this.btnNewWe.Click += new System.EventHandler(this.btnNewWe_Click);
			// 
			// btnViewWe
			// 
			resources.ApplyResources(this.btnViewWe, "btnViewWe");
			this.btnViewWe.Name = "btnViewWe";
			this.btnViewWe.Click += new System.EventHandler(this.btnViewWe_Click);
			// 
			// btnEditWe
			// 
			resources.ApplyResources(this.btnEditWe, "btnEditWe");
			this.btnEditWe.Name = "btnEditWe";
			this.btnEditWe.Click += new System.EventHandler(this.btnEditWe_Click);
			// 
			// btnColumnVisible
			// 
			resources.ApplyResources(this.btnColumnVisible, "btnColumnVisible");
			this.btnColumnVisible.Name = "btnColumnVisible";
			this.btnColumnVisible.Click += new System.EventHandler(this.btnColumnVisible_Click);
			// 
			// btnTemplate
			// 
			resources.ApplyResources(this.btnTemplate, "btnTemplate");
			this.btnTemplate.Name = "btnTemplate";
			this.btnTemplate.Click += new System.EventHandler(this.btnTemplate_Click);
			// 
			// btnIssued
			// 
			resources.ApplyResources(this.btnIssued, "btnIssued");
			this.btnIssued.Name = "btnIssued";
			this.btnIssued.Click += new System.EventHandler(this.btnIssued_Click);
			// 
			// btnCorrupt
			// 
			resources.ApplyResources(this.btnCorrupt, "btnCorrupt");
			this.btnCorrupt.Name = "btnCorrupt";
			this.btnCorrupt.Click += new System.EventHandler(this.btnCorrupt_Click);
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnFilter1
			// 
			this.btnFilter1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnAllList,
			this.btnNotReturned,
			this.btnExpirationDate});
			this.btnFilter1.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_list_32;
			resources.ApplyResources(this.btnFilter1, "btnFilter1");
			this.btnFilter1.Name = "btnFilter1";
			// 
			// btnAllList
			// 
			this.btnAllList.Name = "btnAllList";
			resources.ApplyResources(this.btnAllList, "btnAllList");
			this.btnAllList.Click += new System.EventHandler(this.btnAllList_Click);
			// 
			// btnNotReturned
			// 
			this.btnNotReturned.Name = "btnNotReturned";
			resources.ApplyResources(this.btnNotReturned, "btnNotReturned");
			this.btnNotReturned.Click += new System.EventHandler(this.btnNotReturned_Click);
			// 
			// btnExpirationDate
			// 
			this.btnExpirationDate.Name = "btnExpirationDate";
			resources.ApplyResources(this.btnExpirationDate, "btnExpirationDate");
			this.btnExpirationDate.Click += new System.EventHandler(this.btnExpirationDate_Click);
			// 
			// btnFilter
			// 
			this.btnFilter.CheckOnClick = true;
			resources.ApplyResources(this.btnFilter, "btnFilter");
			this.btnFilter.Name = "btnFilter";
			this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
			// 
			// btnExport
			// 
			this.btnExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toWordToolStripMenuItem,
			this.toPdfToolStripMenuItem});
			resources.ApplyResources(this.btnExport, "btnExport");
			this.btnExport.Name = "btnExport";
			// 
			// toWordToolStripMenuItem
			// 
			resources.ApplyResources(this.toWordToolStripMenuItem, "toWordToolStripMenuItem");
			this.toWordToolStripMenuItem.Name = "toWordToolStripMenuItem";
			// 
			// toPdfToolStripMenuItem
			// 
			this.toPdfToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnCertificateToPdf,
			this.btnAnnexToPdf});
			resources.ApplyResources(this.toPdfToolStripMenuItem, "toPdfToolStripMenuItem");
			this.toPdfToolStripMenuItem.Name = "toPdfToolStripMenuItem";
			this.toPdfToolStripMenuItem.Click += new System.EventHandler(this.toPdfToolStripMenuItem_Click);
			// 
			// btnCertificateToPdf
			// 
			this.btnCertificateToPdf.Name = "btnCertificateToPdf";
			resources.ApplyResources(this.btnCertificateToPdf, "btnCertificateToPdf");
			this.btnCertificateToPdf.Click += new System.EventHandler(this.btnCertificateToPdf_Click);
			// 
			// btnAnnexToPdf
			// 
			this.btnAnnexToPdf.Name = "btnAnnexToPdf";
			resources.ApplyResources(this.btnAnnexToPdf, "btnAnnexToPdf");
			this.btnAnnexToPdf.Click += new System.EventHandler(this.btnAnnexToPdf_Click);
			// 
			// FrmCertificates
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.CausesValidation = false;
			this.Controls.Add(this.tlpMain);
			this.Name = "FrmCertificates";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FrmCertificates_Load);
			this.Shown += new System.EventHandler(this.FrmCertificates_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCertificates_FormClosing);
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvCertificates)).EndInit();
			this.contextMenuCertificate.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvCertificateItem)).EndInit();
			this.tlpPager.ResumeLayout(false);
			this.tlpPager.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsCertificates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsCertificateItems)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private System.Windows.Forms.RichTextBox lbGoodDesc;
		private System.Windows.Forms.DataGridView dgvCertificates;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.DataGridView dgvCertificateItem;
		private System.Windows.Forms.ToolStripButton btnColumnVisible;
		private System.Windows.Forms.ContextMenuStrip contextMenuCertificate;
		private System.Windows.Forms.ToolStripMenuItem contextMenunewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenutemplateToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenuissueToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenucorruptToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem contextMenudeleteToolStripMenuItem;
		private System.Windows.Forms.BindingSource bsCertificates;
		private System.Windows.Forms.ToolStripButton btnNewWe;
		private System.Windows.Forms.ToolStripButton btnViewWe;
		private System.Windows.Forms.ToolStripButton btnEditWe;
		private System.Windows.Forms.BindingSource bsCertificateItems;
		private System.Windows.Forms.ToolStripButton btnIssued;
		private System.Windows.Forms.ToolStripButton btnTemplate;
		private System.Windows.Forms.ToolStripButton btnCorrupt;
		private System.Windows.Forms.ToolStripButton btnDelete;
		private System.Windows.Forms.ToolStripButton btnFilter;
		private System.Windows.Forms.TableLayoutPanel tlpPager;
		private System.Windows.Forms.LinkLabel linkFirstPage;
		private System.Windows.Forms.LinkLabel linkPrevPage;
		private System.Windows.Forms.LinkLabel linkLastPage;
		private System.Windows.Forms.LinkLabel linkNextPage;
		private System.Windows.Forms.Label lbPagesInfo;
		private System.Windows.Forms.TableLayoutPanel tlpMiddleBlock;
		private System.Windows.Forms.TableLayoutPanel tlpLeftBlock;
		private System.Windows.Forms.TableLayoutPanel tlpRightBlock;
		private System.Windows.Forms.TableLayoutPanel tlpLeftSeparator;
		private System.Windows.Forms.TableLayoutPanel tlpRightSeparator;
		private System.Windows.Forms.Button btnReturnToList;
		private System.Windows.Forms.ToolStripDropDownButton btnExport;
		private System.Windows.Forms.ToolStripMenuItem toWordToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toPdfToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem btnCertificateToPdf;
		private System.Windows.Forms.ToolStripMenuItem btnAnnexToPdf;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnItemOrder;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTitle;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnItemCount;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnWeight;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCost;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCountry;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnReferenceNo;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCurrency;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnHolder;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRepresentative;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnExpiration;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIssued;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnExpert;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnReturnExpert;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSumText;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCreated;
		private System.Windows.Forms.ToolStripDropDownButton btnFilter1;
		private System.Windows.Forms.ToolStripMenuItem btnNotReturned;
		private System.Windows.Forms.ToolStripMenuItem btnExpirationDate;
		private System.Windows.Forms.ToolStripMenuItem btnAllList;
		private System.Windows.Forms.ToolStripMenuItem mi_return;
	}
}
