namespace JalvaTor.Carnet.Forms.editor
{
    partial class FrmEditor
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditor));
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSim = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new JalvaTor.Carnet.Forms.controls.ScrollablePanel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpRightHeader = new System.Windows.Forms.TableLayoutPanel();
            this.tlpBelmevelCity = new System.Windows.Forms.TableLayoutPanel();
            this.lbBelmevelCity = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.tlpIssue = new System.Windows.Forms.TableLayoutPanel();
            this.label19 = new System.Windows.Forms.Label();
            this.dtIssued = new System.Windows.Forms.DateTimePicker();
            this.dgvCountries = new System.Windows.Forms.DataGridView();
            this.ColumnCountryIdx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCountryTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCountryCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsCountry = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_country_choose = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_country_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.bsCountries = new System.Windows.Forms.BindingSource(this.components);
            this.tlpCountry = new System.Windows.Forms.TableLayoutPanel();
            this.tsCountry = new System.Windows.Forms.ToolStrip();
            this.btnDeleteCountry = new System.Windows.Forms.ToolStripButton();
            this.btnChooseCountry = new System.Windows.Forms.ToolStripButton();
            this.label24 = new System.Windows.Forms.Label();
            this.tlpValidTill = new System.Windows.Forms.TableLayoutPanel();
            this.label12 = new System.Windows.Forms.Label();
            this.dtExpiration = new System.Windows.Forms.DateTimePicker();
            this.lbBelmevelInfo = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tlpExtraSheets = new System.Windows.Forms.TableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.tbExtraSheetsCount = new System.Windows.Forms.MaskedTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tlpNumber = new System.Windows.Forms.TableLayoutPanel();
            this.lbRefNo = new System.Windows.Forms.Label();
            this.tbRefNo = new System.Windows.Forms.MaskedTextBox();
            this.tlpLeftHeader = new System.Windows.Forms.TableLayoutPanel();
            this.tlpOtherUsage = new System.Windows.Forms.TableLayoutPanel();
            this.rtbOtherUsage = new System.Windows.Forms.RichTextBox();
            this.cmsEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label23 = new System.Windows.Forms.Label();
            this.dgvUsages = new System.Windows.Forms.DataGridView();
            this.ColumnUsageIdx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUsageTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsUsage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_usage_choose = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_usage_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_serviceMark_separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_usage_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_usage_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_usage_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_usage_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_usage_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.bsUsages = new System.Windows.Forms.BindingSource(this.components);
            this.tlpUsageHeader = new System.Windows.Forms.TableLayoutPanel();
            this.tsUsage = new System.Windows.Forms.ToolStrip();
            this.btnDeleteUsage = new System.Windows.Forms.ToolStripButton();
            this.btnChooseUsage = new System.Windows.Forms.ToolStripButton();
            this.tlpRepresentativeHeader = new System.Windows.Forms.TableLayoutPanel();
            this.tsRepresentative = new System.Windows.Forms.ToolStrip();
            this.btnAddRepresentative = new System.Windows.Forms.ToolStripButton();
            this.btnEditRepresentative = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteRepresentative = new System.Windows.Forms.ToolStripButton();
            this.btnChooseRepresentative = new System.Windows.Forms.ToolStripButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbHolderAddress = new System.Windows.Forms.RichTextBox();
            this.cmsHolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_holder_edit = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_choose = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_add = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_clear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_holder_bold = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_holder_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_holder_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_holder_selectall = new System.Windows.Forms.ToolStripMenuItem();
            this.tbHolder = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvRepresentatives = new System.Windows.Forms.DataGridView();
            this.ColumnRepresentativeIdx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRepresentativeTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRepresentativeAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsRepresentative = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_representative_choose = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_representative_add = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_representative_edit = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_representative_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_representative_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_representative_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_representative_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_representative_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_representative_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.bsRepresentatives = new System.Windows.Forms.BindingSource(this.components);
            this.tlpTable1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tsItemTable = new System.Windows.Forms.ToolStrip();
            this.btnCheckNumeric = new System.Windows.Forms.ToolStripButton();
            this.btnRenumber = new System.Windows.Forms.ToolStripButton();
            this.lbTable1header1 = new System.Windows.Forms.Label();
            this.tlpTable1header = new System.Windows.Forms.TableLayoutPanel();
            this.label20 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lbTable1header_11 = new System.Windows.Forms.Label();
            this.lbTable1header_10 = new System.Windows.Forms.Label();
            this.lbTable1header_8 = new System.Windows.Forms.Label();
            this.lbTable1header_7_1 = new System.Windows.Forms.Label();
            this.lbTable1header_7 = new System.Windows.Forms.Label();
            this.lbTable1header_6 = new System.Windows.Forms.Label();
            this.lbTable1header_5 = new System.Windows.Forms.Label();
            this.lbTable1header_4 = new System.Windows.Forms.Label();
            this.lbTable1header_3 = new System.Windows.Forms.Label();
            this.lbTable1header_1 = new System.Windows.Forms.Label();
            this.tlpTable1Content = new System.Windows.Forms.TableLayoutPanel();
            this.tlpTable1Pagination = new System.Windows.Forms.TableLayoutPanel();
            this.lbTable1Pager1 = new System.Windows.Forms.Label();
            this.tbTable1Total = new JalvaTor.Carnet.Forms.controls.PromptedTextBox();
            this.linkNextPager1 = new System.Windows.Forms.LinkLabel();
            this.linkLastPager1 = new System.Windows.Forms.LinkLabel();
            this.linkPrevPager1 = new System.Windows.Forms.LinkLabel();
            this.linkFirstPager1 = new System.Windows.Forms.LinkLabel();
            this.cbTable1Pager = new System.Windows.Forms.ComboBox();
            this.tlpFooter = new System.Windows.Forms.TableLayoutPanel();
            this.tlpFooterRight = new System.Windows.Forms.TableLayoutPanel();
            this.lbCity = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tlpFooterLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tbOutgoingCountriesCount = new System.Windows.Forms.TextBox();
            this.tbTransitCountriesCount = new System.Windows.Forms.TextBox();
            this.tbSumText = new System.Windows.Forms.RichTextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.dtInsuranceDate = new System.Windows.Forms.DateTimePicker();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.cbCurrency = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbInsuranceCertificate = new System.Windows.Forms.TextBox();
            this.btnPrepareSumText = new System.Windows.Forms.Button();
            this.tbIngoingCountriesCount = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.pcCertificate = new FastReport.Preview.PreviewControl();
            this.cmsGrafa11 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_grafa11_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa11_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa11_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa11_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa11_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_grafa11_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa11_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa11_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa11_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa11_selectall = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsGrafa10 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mi_grafa10_font8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa10_font9 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa10_font10 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa10_font11 = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa10_font12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mi_grafa10_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa10_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa10_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa10_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.mi_grafa10_selectall = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsCertificateItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fis_mi_renumber = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_validate = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fis_mi_add = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_insert = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_separator11 = new System.Windows.Forms.ToolStripSeparator();
            this.fis_mi_font_size_8 = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_font_size_9 = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_font_size_10 = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_font_size_11 = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_font_size_12 = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.fis_mi_text_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_text_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_text_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_text_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.fis_mi_text_selectall = new System.Windows.Forms.ToolStripMenuItem();
            this.bsCertificate = new System.Windows.Forms.BindingSource(this.components);
            this.m_ErrorProvider = new JalvaTor.Carnet.Forms.controls.ErrorProvider(this.components);
            this.m_WarningProvider = new JalvaTor.Carnet.Forms.controls.ErrorProvider(this.components);
            this.tsMain.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.tlpRightHeader.SuspendLayout();
            this.tlpBelmevelCity.SuspendLayout();
            this.tlpIssue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).BeginInit();
            this.cmsCountry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCountries)).BeginInit();
            this.tlpCountry.SuspendLayout();
            this.tsCountry.SuspendLayout();
            this.tlpValidTill.SuspendLayout();
            this.tlpExtraSheets.SuspendLayout();
            this.tlpNumber.SuspendLayout();
            this.tlpLeftHeader.SuspendLayout();
            this.tlpOtherUsage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsages)).BeginInit();
            this.cmsUsage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsUsages)).BeginInit();
            this.tlpUsageHeader.SuspendLayout();
            this.tsUsage.SuspendLayout();
            this.tlpRepresentativeHeader.SuspendLayout();
            this.tsRepresentative.SuspendLayout();
            this.cmsHolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRepresentatives)).BeginInit();
            this.cmsRepresentative.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsRepresentatives)).BeginInit();
            this.tlpTable1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tsItemTable.SuspendLayout();
            this.tlpTable1header.SuspendLayout();
            this.tlpTable1Pagination.SuspendLayout();
            this.tlpFooter.SuspendLayout();
            this.tlpFooterRight.SuspendLayout();
            this.tlpFooterLeft.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.cmsGrafa11.SuspendLayout();
            this.cmsGrafa10.SuspendLayout();
            this.cmsCertificateItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WarningProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.m_WarningProvider.SetErrorBackColor(this.tsMain, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnCancel,
            this.toolStripSeparator1,
            this.btnExcel,
            this.toolStripSeparator11,
            this.btnSim});
            resources.ApplyResources(this.tsMain, "tsMain");
            this.tsMain.Name = "tsMain";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Margin = new System.Windows.Forms.Padding(0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btnExcel
            // 
            resources.ApplyResources(this.btnExcel, "btnExcel");
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // btnSim
            // 
            resources.ApplyResources(this.btnSim, "btnSim");
            this.btnSim.Margin = new System.Windows.Forms.Padding(0);
            this.btnSim.Name = "btnSim";
            this.btnSim.Click += new System.EventHandler(this.btnSim_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.m_WarningProvider.SetErrorBackColor(this.tabControl1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = global::System.Drawing.SystemColors.Window;
            this.tabPage1.Controls.Add(this.panel1);
            this.m_WarningProvider.SetErrorBackColor(this.tabPage1, global::System.Drawing.SystemColors.GradientActiveCaption);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.AutoScrollHorizontalMaximum = 100;
            this.panel1.AutoScrollHorizontalMinimum = 0;
            this.panel1.AutoScrollHPos = 0;
            this.panel1.AutoScrollVerticalMaximum = 100;
            this.panel1.AutoScrollVerticalMinimum = 0;
            this.panel1.AutoScrollVPos = 0;
            this.panel1.BackColor = global::System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.tlpMain);
            this.panel1.EnableAutoScrollHorizontal = true;
            this.panel1.EnableAutoScrollVertical = true;
            this.m_WarningProvider.SetErrorBackColor(this.panel1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.panel1.Name = "panel1";
            this.panel1.VisibleAutoScrollHorizontal = true;
            this.panel1.VisibleAutoScrollVertical = true;
            this.panel1.Validating += new System.ComponentModel.CancelEventHandler(this.panel1_Validating);
            // 
            // tlpMain
            // 
            resources.ApplyResources(this.tlpMain, "tlpMain");
            this.tlpMain.BackColor = global::System.Drawing.SystemColors.Window;
            this.tlpMain.Controls.Add(this.tlpRightHeader, 1, 0);
            this.tlpMain.Controls.Add(this.tlpLeftHeader, 0, 0);
            this.tlpMain.Controls.Add(this.tlpTable1, 0, 2);
            this.tlpMain.Controls.Add(this.tlpFooter, 0, 1);
            this.m_WarningProvider.SetErrorBackColor(this.tlpMain, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpMain.MaximumSize = new System.Drawing.Size(797, 0);
            this.tlpMain.MinimumSize = new System.Drawing.Size(1000, 1125);
            this.tlpMain.Name = "tlpMain";
            // 
            // tlpRightHeader
            // 
            resources.ApplyResources(this.tlpRightHeader, "tlpRightHeader");
            this.tlpRightHeader.Controls.Add(this.tlpBelmevelCity, 0, 8);
            this.tlpRightHeader.Controls.Add(this.tlpIssue, 0, 9);
            this.tlpRightHeader.Controls.Add(this.dgvCountries, 0, 13);
            this.tlpRightHeader.Controls.Add(this.tlpCountry, 0, 12);
            this.tlpRightHeader.Controls.Add(this.label24, 0, 11);
            this.tlpRightHeader.Controls.Add(this.tlpValidTill, 0, 10);
            this.tlpRightHeader.Controls.Add(this.lbBelmevelInfo, 0, 7);
            this.tlpRightHeader.Controls.Add(this.label10, 0, 6);
            this.tlpRightHeader.Controls.Add(this.tlpExtraSheets, 0, 5);
            this.tlpRightHeader.Controls.Add(this.label8, 0, 4);
            this.tlpRightHeader.Controls.Add(this.label6, 0, 2);
            this.tlpRightHeader.Controls.Add(this.label5, 0, 1);
            this.tlpRightHeader.Controls.Add(this.label4, 0, 0);
            this.tlpRightHeader.Controls.Add(this.tlpNumber, 0, 3);
            this.m_WarningProvider.SetErrorBackColor(this.tlpRightHeader, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpRightHeader.Name = "tlpRightHeader";
            // 
            // tlpBelmevelCity
            // 
            this.tlpBelmevelCity.BackColor = global::System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tlpBelmevelCity, "tlpBelmevelCity");
            this.tlpBelmevelCity.Controls.Add(this.lbBelmevelCity, 0, 0);
            this.tlpBelmevelCity.Controls.Add(this.label25, 1, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpBelmevelCity, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpBelmevelCity.Name = "tlpBelmevelCity";
            // 
            // lbBelmevelCity
            // 
            resources.ApplyResources(this.lbBelmevelCity, "lbBelmevelCity");
            this.lbBelmevelCity.BackColor = global::System.Drawing.SystemColors.Window;
            this.m_WarningProvider.SetErrorBackColor(this.lbBelmevelCity, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbBelmevelCity.Name = "lbBelmevelCity";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.BackColor = global::System.Drawing.SystemColors.Window;
            this.m_WarningProvider.SetErrorBackColor(this.label25, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label25.Name = "label25";
            // 
            // tlpIssue
            // 
            resources.ApplyResources(this.tlpIssue, "tlpIssue");
            this.tlpIssue.Controls.Add(this.label19, 0, 0);
            this.tlpIssue.Controls.Add(this.dtIssued, 1, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpIssue, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpIssue.Name = "tlpIssue";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.m_WarningProvider.SetErrorBackColor(this.label19, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label19.Name = "label19";
            // 
            // dtIssued
            // 
            this.m_WarningProvider.SetErrorBackColor(this.dtIssued, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.dtIssued.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtIssued, "dtIssued");
            this.dtIssued.Name = "dtIssued";
            // 
            // dgvCountries
            // 
            this.dgvCountries.AllowUserToAddRows = false;
            this.dgvCountries.AllowUserToDeleteRows = false;
            this.dgvCountries.AutoGenerateColumns = false;
            this.dgvCountries.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCountries.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCountryIdx,
            this.ColumnCountryTitle,
            this.ColumnCountryCode});
            this.dgvCountries.ContextMenuStrip = this.cmsCountry;
            this.dgvCountries.DataSource = this.bsCountries;
            resources.ApplyResources(this.dgvCountries, "dgvCountries");
            this.m_WarningProvider.SetErrorBackColor(this.dgvCountries, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.dgvCountries.Name = "dgvCountries";
            this.dgvCountries.ReadOnly = true;
            this.dgvCountries.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCountries_CellDoubleClick);
            // 
            // ColumnCountryIdx
            // 
            resources.ApplyResources(this.ColumnCountryIdx, "ColumnCountryIdx");
            this.ColumnCountryIdx.MaxInputLength = 10;
            this.ColumnCountryIdx.Name = "ColumnCountryIdx";
            this.ColumnCountryIdx.ReadOnly = true;
            // 
            // ColumnCountryTitle
            // 
            resources.ApplyResources(this.ColumnCountryTitle, "ColumnCountryTitle");
            this.ColumnCountryTitle.MaxInputLength = 200;
            this.ColumnCountryTitle.Name = "ColumnCountryTitle";
            this.ColumnCountryTitle.ReadOnly = true;
            // 
            // ColumnCountryCode
            // 
            resources.ApplyResources(this.ColumnCountryCode, "ColumnCountryCode");
            this.ColumnCountryCode.MaxInputLength = 10;
            this.ColumnCountryCode.Name = "ColumnCountryCode";
            this.ColumnCountryCode.ReadOnly = true;
            // 
            // cmsCountry
            // 
            this.m_WarningProvider.SetErrorBackColor(this.cmsCountry, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.cmsCountry.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_country_choose,
            this.mi_country_delete});
            this.cmsCountry.Name = "cmsCountry";
            resources.ApplyResources(this.cmsCountry, "cmsCountry");
            // 
            // mi_country_choose
            // 
            this.mi_country_choose.Name = "mi_country_choose";
            resources.ApplyResources(this.mi_country_choose, "mi_country_choose");
            this.mi_country_choose.Click += new System.EventHandler(this.mi_country_choose_Click);
            // 
            // mi_country_delete
            // 
            this.mi_country_delete.Name = "mi_country_delete";
            resources.ApplyResources(this.mi_country_delete, "mi_country_delete");
            this.mi_country_delete.Click += new System.EventHandler(this.mi_country_delete_Click);
            // 
            // tlpCountry
            // 
            resources.ApplyResources(this.tlpCountry, "tlpCountry");
            this.tlpCountry.Controls.Add(this.tsCountry, 0, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpCountry, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpCountry.Name = "tlpCountry";
            // 
            // tsCountry
            // 
            resources.ApplyResources(this.tsCountry, "tsCountry");
            this.m_WarningProvider.SetErrorBackColor(this.tsCountry, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tsCountry.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDeleteCountry,
            this.btnChooseCountry});
            this.tsCountry.Name = "tsCountry";
            // 
            // btnDeleteCountry
            // 
            this.btnDeleteCountry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteCountry.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_delete_16;
            resources.ApplyResources(this.btnDeleteCountry, "btnDeleteCountry");
            this.btnDeleteCountry.Name = "btnDeleteCountry";
            this.btnDeleteCountry.Click += new System.EventHandler(this.btnDeleteCountry_Click);
            // 
            // btnChooseCountry
            // 
            this.btnChooseCountry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnChooseCountry.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_import_16;
            resources.ApplyResources(this.btnChooseCountry, "btnChooseCountry");
            this.btnChooseCountry.Name = "btnChooseCountry";
            this.btnChooseCountry.Click += new System.EventHandler(this.btnChooseCountry_Click);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.m_WarningProvider.SetErrorBackColor(this.label24, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label24.Name = "label24";
            // 
            // tlpValidTill
            // 
            resources.ApplyResources(this.tlpValidTill, "tlpValidTill");
            this.tlpValidTill.Controls.Add(this.label12, 0, 0);
            this.tlpValidTill.Controls.Add(this.dtExpiration, 1, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpValidTill, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpValidTill.Name = "tlpValidTill";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.m_WarningProvider.SetErrorBackColor(this.label12, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label12.Name = "label12";
            // 
            // dtExpiration
            // 
            this.m_WarningProvider.SetErrorBackColor(this.dtExpiration, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.dtExpiration.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtExpiration, "dtExpiration");
            this.dtExpiration.Name = "dtExpiration";
            // 
            // lbBelmevelInfo
            // 
            resources.ApplyResources(this.lbBelmevelInfo, "lbBelmevelInfo");
            this.m_WarningProvider.SetErrorBackColor(this.lbBelmevelInfo, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbBelmevelInfo.Name = "lbBelmevelInfo";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.m_WarningProvider.SetErrorBackColor(this.label10, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label10.Name = "label10";
            // 
            // tlpExtraSheets
            // 
            resources.ApplyResources(this.tlpExtraSheets, "tlpExtraSheets");
            this.tlpExtraSheets.Controls.Add(this.label9, 1, 0);
            this.tlpExtraSheets.Controls.Add(this.tbExtraSheetsCount, 2, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpExtraSheets, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpExtraSheets.Name = "tlpExtraSheets";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.m_WarningProvider.SetErrorBackColor(this.label9, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label9.Name = "label9";
            // 
            // tbExtraSheetsCount
            // 
            this.tbExtraSheetsCount.BackColor = global::System.Drawing.Color.LemonChiffon;
            this.tbExtraSheetsCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbExtraSheetsCount, "tbExtraSheetsCount");
            this.m_WarningProvider.SetErrorBackColor(this.tbExtraSheetsCount, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbExtraSheetsCount.Name = "tbExtraSheetsCount";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.m_WarningProvider.SetErrorBackColor(this.label8, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label8.Name = "label8";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.m_WarningProvider.SetErrorBackColor(this.label6, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.m_WarningProvider.SetErrorBackColor(this.label5, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.m_WarningProvider.SetErrorBackColor(this.label4, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label4.Name = "label4";
            // 
            // tlpNumber
            // 
            resources.ApplyResources(this.tlpNumber, "tlpNumber");
            this.tlpNumber.Controls.Add(this.lbRefNo, 1, 0);
            this.tlpNumber.Controls.Add(this.tbRefNo, 2, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpNumber, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpNumber.Name = "tlpNumber";
            // 
            // lbRefNo
            // 
            resources.ApplyResources(this.lbRefNo, "lbRefNo");
            this.m_WarningProvider.SetErrorBackColor(this.lbRefNo, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbRefNo.Name = "lbRefNo";
            // 
            // tbRefNo
            // 
            this.tbRefNo.BackColor = global::System.Drawing.Color.LemonChiffon;
            this.tbRefNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbRefNo, "tbRefNo");
            this.m_WarningProvider.SetErrorBackColor(this.tbRefNo, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbRefNo.Name = "tbRefNo";
            // 
            // tlpLeftHeader
            // 
            resources.ApplyResources(this.tlpLeftHeader, "tlpLeftHeader");
            this.tlpLeftHeader.Controls.Add(this.tlpOtherUsage, 0, 9);
            this.tlpLeftHeader.Controls.Add(this.dgvUsages, 0, 8);
            this.tlpLeftHeader.Controls.Add(this.tlpUsageHeader, 0, 7);
            this.tlpLeftHeader.Controls.Add(this.tlpRepresentativeHeader, 0, 4);
            this.tlpLeftHeader.Controls.Add(this.label3, 0, 6);
            this.tlpLeftHeader.Controls.Add(this.label2, 0, 3);
            this.tlpLeftHeader.Controls.Add(this.tbHolderAddress, 0, 2);
            this.tlpLeftHeader.Controls.Add(this.tbHolder, 0, 1);
            this.tlpLeftHeader.Controls.Add(this.label1, 0, 0);
            this.tlpLeftHeader.Controls.Add(this.dgvRepresentatives, 0, 5);
            this.m_WarningProvider.SetErrorBackColor(this.tlpLeftHeader, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpLeftHeader.Name = "tlpLeftHeader";
            // 
            // tlpOtherUsage
            // 
            resources.ApplyResources(this.tlpOtherUsage, "tlpOtherUsage");
            this.tlpOtherUsage.Controls.Add(this.rtbOtherUsage, 0, 1);
            this.tlpOtherUsage.Controls.Add(this.label23, 0, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpOtherUsage, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpOtherUsage.Name = "tlpOtherUsage";
            // 
            // rtbOtherUsage
            // 
            this.rtbOtherUsage.BackColor = global::System.Drawing.Color.LemonChiffon;
            this.rtbOtherUsage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tlpOtherUsage.SetColumnSpan(this.rtbOtherUsage, 2);
            this.rtbOtherUsage.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.rtbOtherUsage, "rtbOtherUsage");
            this.m_WarningProvider.SetErrorBackColor(this.rtbOtherUsage, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.rtbOtherUsage.Name = "rtbOtherUsage";
            // 
            // cmsEmpty
            // 
            this.m_WarningProvider.SetErrorBackColor(this.cmsEmpty, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.cmsEmpty.Name = "cmsEmpty";
            resources.ApplyResources(this.cmsEmpty, "cmsEmpty");
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.m_WarningProvider.SetErrorBackColor(this.label23, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label23.Name = "label23";
            // 
            // dgvUsages
            // 
            this.dgvUsages.AllowUserToAddRows = false;
            this.dgvUsages.AllowUserToDeleteRows = false;
            this.dgvUsages.AutoGenerateColumns = false;
            this.dgvUsages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUsages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnUsageIdx,
            this.ColumnUsageTitle});
            this.dgvUsages.ContextMenuStrip = this.cmsUsage;
            this.dgvUsages.DataSource = this.bsUsages;
            resources.ApplyResources(this.dgvUsages, "dgvUsages");
            this.m_WarningProvider.SetErrorBackColor(this.dgvUsages, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.dgvUsages.Name = "dgvUsages";
            this.dgvUsages.ReadOnly = true;
            this.dgvUsages.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvUsages_CellDoubleClick);
            // 
            // ColumnUsageIdx
            // 
            resources.ApplyResources(this.ColumnUsageIdx, "ColumnUsageIdx");
            this.ColumnUsageIdx.MaxInputLength = 10;
            this.ColumnUsageIdx.Name = "ColumnUsageIdx";
            this.ColumnUsageIdx.ReadOnly = true;
            // 
            // ColumnUsageTitle
            // 
            resources.ApplyResources(this.ColumnUsageTitle, "ColumnUsageTitle");
            this.ColumnUsageTitle.MaxInputLength = 200;
            this.ColumnUsageTitle.Name = "ColumnUsageTitle";
            this.ColumnUsageTitle.ReadOnly = true;
            // 
            // cmsUsage
            // 
            this.m_WarningProvider.SetErrorBackColor(this.cmsUsage, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.cmsUsage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_usage_choose,
            this.mi_usage_delete,
            this.mi_serviceMark_separator1,
            this.mi_usage_font8,
            this.mi_usage_font9,
            this.mi_usage_font10,
            this.mi_usage_font11,
            this.mi_usage_font12});
            this.cmsUsage.Name = "cmsMadeIn";
            resources.ApplyResources(this.cmsUsage, "cmsUsage");
            this.cmsUsage.Opening += new System.ComponentModel.CancelEventHandler(this.cmsUsage_Opening);
            // 
            // mi_usage_choose
            // 
            this.mi_usage_choose.Name = "mi_usage_choose";
            resources.ApplyResources(this.mi_usage_choose, "mi_usage_choose");
            this.mi_usage_choose.Click += new System.EventHandler(this.mi_usage_choose_Click);
            // 
            // mi_usage_delete
            // 
            this.mi_usage_delete.Name = "mi_usage_delete";
            resources.ApplyResources(this.mi_usage_delete, "mi_usage_delete");
            this.mi_usage_delete.Click += new System.EventHandler(this.mi_usage_delete_Click);
            // 
            // mi_serviceMark_separator1
            // 
            this.mi_serviceMark_separator1.Name = "mi_serviceMark_separator1";
            resources.ApplyResources(this.mi_serviceMark_separator1, "mi_serviceMark_separator1");
            // 
            // mi_usage_font8
            // 
            this.mi_usage_font8.Name = "mi_usage_font8";
            resources.ApplyResources(this.mi_usage_font8, "mi_usage_font8");
            this.mi_usage_font8.Tag = "8";
            this.mi_usage_font8.Click += new System.EventHandler(this.mi_usage_font_Click);
            // 
            // mi_usage_font9
            // 
            this.mi_usage_font9.Name = "mi_usage_font9";
            resources.ApplyResources(this.mi_usage_font9, "mi_usage_font9");
            this.mi_usage_font9.Tag = "9";
            this.mi_usage_font9.Click += new System.EventHandler(this.mi_usage_font_Click);
            // 
            // mi_usage_font10
            // 
            this.mi_usage_font10.Name = "mi_usage_font10";
            resources.ApplyResources(this.mi_usage_font10, "mi_usage_font10");
            this.mi_usage_font10.Tag = "10";
            this.mi_usage_font10.Click += new System.EventHandler(this.mi_usage_font_Click);
            // 
            // mi_usage_font11
            // 
            this.mi_usage_font11.Name = "mi_usage_font11";
            resources.ApplyResources(this.mi_usage_font11, "mi_usage_font11");
            this.mi_usage_font11.Tag = "11";
            this.mi_usage_font11.Click += new System.EventHandler(this.mi_usage_font_Click);
            // 
            // mi_usage_font12
            // 
            this.mi_usage_font12.Name = "mi_usage_font12";
            resources.ApplyResources(this.mi_usage_font12, "mi_usage_font12");
            this.mi_usage_font12.Tag = "12";
            this.mi_usage_font12.Click += new System.EventHandler(this.mi_usage_font_Click);
            // 
            // tlpUsageHeader
            // 
            resources.ApplyResources(this.tlpUsageHeader, "tlpUsageHeader");
            this.tlpUsageHeader.Controls.Add(this.tsUsage, 0, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpUsageHeader, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpUsageHeader.Name = "tlpUsageHeader";
            // 
            // tsUsage
            // 
            resources.ApplyResources(this.tsUsage, "tsUsage");
            this.m_WarningProvider.SetErrorBackColor(this.tsUsage, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tsUsage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDeleteUsage,
            this.btnChooseUsage});
            this.tsUsage.Name = "tsUsage";
            // 
            // btnDeleteUsage
            // 
            this.btnDeleteUsage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteUsage.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_delete_16;
            resources.ApplyResources(this.btnDeleteUsage, "btnDeleteUsage");
            this.btnDeleteUsage.Name = "btnDeleteUsage";
            this.btnDeleteUsage.Click += new System.EventHandler(this.btnDeleteUsage_Click);
            // 
            // btnChooseUsage
            // 
            this.btnChooseUsage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnChooseUsage.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_import_16;
            resources.ApplyResources(this.btnChooseUsage, "btnChooseUsage");
            this.btnChooseUsage.Name = "btnChooseUsage";
            this.btnChooseUsage.Click += new System.EventHandler(this.btnChooseUsage_Click);
            // 
            // tlpRepresentativeHeader
            // 
            resources.ApplyResources(this.tlpRepresentativeHeader, "tlpRepresentativeHeader");
            this.tlpRepresentativeHeader.Controls.Add(this.tsRepresentative, 0, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpRepresentativeHeader, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpRepresentativeHeader.Name = "tlpRepresentativeHeader";
            // 
            // tsRepresentative
            // 
            resources.ApplyResources(this.tsRepresentative, "tsRepresentative");
            this.m_WarningProvider.SetErrorBackColor(this.tsRepresentative, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tsRepresentative.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddRepresentative,
            this.btnEditRepresentative,
            this.btnDeleteRepresentative,
            this.btnChooseRepresentative});
            this.tsRepresentative.Name = "tsRepresentative";
            // 
            // btnAddRepresentative
            // 
            this.btnAddRepresentative.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddRepresentative.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_create_16;
            resources.ApplyResources(this.btnAddRepresentative, "btnAddRepresentative");
            this.btnAddRepresentative.Name = "btnAddRepresentative";
            this.btnAddRepresentative.Click += new System.EventHandler(this.btnAddRepresentative_Click);
            // 
            // btnEditRepresentative
            // 
            this.btnEditRepresentative.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditRepresentative.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_edit_16;
            resources.ApplyResources(this.btnEditRepresentative, "btnEditRepresentative");
            this.btnEditRepresentative.Name = "btnEditRepresentative";
            this.btnEditRepresentative.Click += new System.EventHandler(this.btnEditRepresentative_Click);
            // 
            // btnDeleteRepresentative
            // 
            this.btnDeleteRepresentative.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteRepresentative.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_delete_16;
            resources.ApplyResources(this.btnDeleteRepresentative, "btnDeleteRepresentative");
            this.btnDeleteRepresentative.Name = "btnDeleteRepresentative";
            this.btnDeleteRepresentative.Click += new System.EventHandler(this.btnDeleteRepresentative_Click);
            // 
            // btnChooseRepresentative
            // 
            this.btnChooseRepresentative.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnChooseRepresentative.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_import_16;
            resources.ApplyResources(this.btnChooseRepresentative, "btnChooseRepresentative");
            this.btnChooseRepresentative.Name = "btnChooseRepresentative";
            this.btnChooseRepresentative.Click += new System.EventHandler(this.btnChooseRepresentative_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.m_WarningProvider.SetErrorBackColor(this.label3, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.m_WarningProvider.SetErrorBackColor(this.label2, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label2.Name = "label2";
            // 
            // tbHolderAddress
            // 
            this.tbHolderAddress.BackColor = global::System.Drawing.SystemColors.Window;
            this.tbHolderAddress.ContextMenuStrip = this.cmsHolder;
            resources.ApplyResources(this.tbHolderAddress, "tbHolderAddress");
            this.m_WarningProvider.SetErrorBackColor(this.tbHolderAddress, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbHolderAddress.Name = "tbHolderAddress";
            this.tbHolderAddress.ReadOnly = true;
            this.tbHolderAddress.DoubleClick += new System.EventHandler(this.tbHolderAddress_DoubleClick);
            // 
            // cmsHolder
            // 
            this.m_WarningProvider.SetErrorBackColor(this.cmsHolder, global::System.Drawing.SystemColors.GradientActiveCaption);
            resources.ApplyResources(this.cmsHolder, "cmsHolder");
            this.cmsHolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_holder_edit,
            this.mi_holder_choose,
            this.mi_holder_add,
            this.mi_holder_clear,
            this.toolStripSeparator3,
            this.mi_holder_bold,
            this.toolStripSeparator2,
            this.mi_holder_font8,
            this.mi_holder_font9,
            this.mi_holder_font10,
            this.mi_holder_font11,
            this.mi_holder_font12,
            this.toolStripSeparator4,
            this.mi_holder_cut,
            this.mi_holder_copy,
            this.mi_holder_paste,
            this.mi_holder_delete,
            this.mi_holder_selectall});
            this.cmsHolder.Name = "cmsContragent";
            this.cmsHolder.Opening += new System.ComponentModel.CancelEventHandler(this.cmsHolder_Opening);
            // 
            // mi_holder_edit
            // 
            this.mi_holder_edit.Name = "mi_holder_edit";
            resources.ApplyResources(this.mi_holder_edit, "mi_holder_edit");
            this.mi_holder_edit.Click += new System.EventHandler(this.mi_holder_edit_Click);
            // 
            // mi_holder_choose
            // 
            this.mi_holder_choose.Name = "mi_holder_choose";
            resources.ApplyResources(this.mi_holder_choose, "mi_holder_choose");
            this.mi_holder_choose.Click += new System.EventHandler(this.mi_holder_choose_Click);
            // 
            // mi_holder_add
            // 
            this.mi_holder_add.Name = "mi_holder_add";
            resources.ApplyResources(this.mi_holder_add, "mi_holder_add");
            this.mi_holder_add.Click += new System.EventHandler(this.mi_holder_add_Click);
            // 
            // mi_holder_clear
            // 
            this.mi_holder_clear.Name = "mi_holder_clear";
            resources.ApplyResources(this.mi_holder_clear, "mi_holder_clear");
            this.mi_holder_clear.Click += new System.EventHandler(this.mi_holder_clear_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mi_holder_bold
            // 
            this.mi_holder_bold.Name = "mi_holder_bold";
            resources.ApplyResources(this.mi_holder_bold, "mi_holder_bold");
            this.mi_holder_bold.Click += new System.EventHandler(this.mi_holder_bold_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mi_holder_font8
            // 
            this.mi_holder_font8.Name = "mi_holder_font8";
            resources.ApplyResources(this.mi_holder_font8, "mi_holder_font8");
            this.mi_holder_font8.Tag = "8";
            this.mi_holder_font8.Click += new System.EventHandler(this.mi_holder_font_Click);
            // 
            // mi_holder_font9
            // 
            this.mi_holder_font9.Name = "mi_holder_font9";
            resources.ApplyResources(this.mi_holder_font9, "mi_holder_font9");
            this.mi_holder_font9.Tag = "9";
            this.mi_holder_font9.Click += new System.EventHandler(this.mi_holder_font_Click);
            // 
            // mi_holder_font10
            // 
            this.mi_holder_font10.Name = "mi_holder_font10";
            resources.ApplyResources(this.mi_holder_font10, "mi_holder_font10");
            this.mi_holder_font10.Tag = "10";
            this.mi_holder_font10.Click += new System.EventHandler(this.mi_holder_font_Click);
            // 
            // mi_holder_font11
            // 
            this.mi_holder_font11.Name = "mi_holder_font11";
            resources.ApplyResources(this.mi_holder_font11, "mi_holder_font11");
            this.mi_holder_font11.Tag = "11";
            this.mi_holder_font11.Click += new System.EventHandler(this.mi_holder_font_Click);
            // 
            // mi_holder_font12
            // 
            this.mi_holder_font12.Name = "mi_holder_font12";
            resources.ApplyResources(this.mi_holder_font12, "mi_holder_font12");
            this.mi_holder_font12.Tag = "12";
            this.mi_holder_font12.Click += new System.EventHandler(this.mi_holder_font_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // mi_holder_cut
            // 
            this.mi_holder_cut.Name = "mi_holder_cut";
            resources.ApplyResources(this.mi_holder_cut, "mi_holder_cut");
            this.mi_holder_cut.Click += new System.EventHandler(this.mi_cut_Click);
            // 
            // mi_holder_copy
            // 
            this.mi_holder_copy.Name = "mi_holder_copy";
            resources.ApplyResources(this.mi_holder_copy, "mi_holder_copy");
            this.mi_holder_copy.Click += new System.EventHandler(this.mi_copy_Click);
            // 
            // mi_holder_paste
            // 
            this.mi_holder_paste.Name = "mi_holder_paste";
            resources.ApplyResources(this.mi_holder_paste, "mi_holder_paste");
            this.mi_holder_paste.Click += new System.EventHandler(this.mi_paste_Click);
            // 
            // mi_holder_delete
            // 
            this.mi_holder_delete.Name = "mi_holder_delete";
            resources.ApplyResources(this.mi_holder_delete, "mi_holder_delete");
            this.mi_holder_delete.Click += new System.EventHandler(this.mi_delete_Click);
            // 
            // mi_holder_selectall
            // 
            this.mi_holder_selectall.Name = "mi_holder_selectall";
            resources.ApplyResources(this.mi_holder_selectall, "mi_holder_selectall");
            this.mi_holder_selectall.Click += new System.EventHandler(this.mi_selectall_Click);
            // 
            // tbHolder
            // 
            this.tbHolder.BackColor = global::System.Drawing.SystemColors.Window;
            this.tbHolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbHolder.ContextMenuStrip = this.cmsHolder;
            resources.ApplyResources(this.tbHolder, "tbHolder");
            this.m_WarningProvider.SetErrorBackColor(this.tbHolder, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbHolder.Name = "tbHolder";
            this.tbHolder.ReadOnly = true;
            this.tbHolder.DoubleClick += new System.EventHandler(this.tbHolder_DoubleClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.m_WarningProvider.SetErrorBackColor(this.label1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label1.Name = "label1";
            // 
            // dgvRepresentatives
            // 
            this.dgvRepresentatives.AllowUserToAddRows = false;
            this.dgvRepresentatives.AllowUserToDeleteRows = false;
            this.dgvRepresentatives.AutoGenerateColumns = false;
            this.dgvRepresentatives.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRepresentatives.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnRepresentativeIdx,
            this.ColumnRepresentativeTitle,
            this.ColumnRepresentativeAddress});
            this.dgvRepresentatives.ContextMenuStrip = this.cmsRepresentative;
            this.dgvRepresentatives.DataSource = this.bsRepresentatives;
            resources.ApplyResources(this.dgvRepresentatives, "dgvRepresentatives");
            this.m_WarningProvider.SetErrorBackColor(this.dgvRepresentatives, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.dgvRepresentatives.Name = "dgvRepresentatives";
            this.dgvRepresentatives.ReadOnly = true;
            this.dgvRepresentatives.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRepresentatives_CellDoubleClick);
            // 
            // ColumnRepresentativeIdx
            // 
            resources.ApplyResources(this.ColumnRepresentativeIdx, "ColumnRepresentativeIdx");
            this.ColumnRepresentativeIdx.MaxInputLength = 10;
            this.ColumnRepresentativeIdx.Name = "ColumnRepresentativeIdx";
            this.ColumnRepresentativeIdx.ReadOnly = true;
            // 
            // ColumnRepresentativeTitle
            // 
            resources.ApplyResources(this.ColumnRepresentativeTitle, "ColumnRepresentativeTitle");
            this.ColumnRepresentativeTitle.MaxInputLength = 200;
            this.ColumnRepresentativeTitle.Name = "ColumnRepresentativeTitle";
            this.ColumnRepresentativeTitle.ReadOnly = true;
            // 
            // ColumnRepresentativeAddress
            // 
            resources.ApplyResources(this.ColumnRepresentativeAddress, "ColumnRepresentativeAddress");
            this.ColumnRepresentativeAddress.MaxInputLength = 700;
            this.ColumnRepresentativeAddress.Name = "ColumnRepresentativeAddress";
            this.ColumnRepresentativeAddress.ReadOnly = true;
            // 
            // cmsRepresentative
            // 
            this.m_WarningProvider.SetErrorBackColor(this.cmsRepresentative, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.cmsRepresentative.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_representative_choose,
            this.mi_representative_add,
            this.mi_representative_edit,
            this.mi_representative_delete,
            this.toolStripSeparator5,
            this.mi_representative_font8,
            this.mi_representative_font9,
            this.mi_representative_font10,
            this.mi_representative_font11,
            this.mi_representative_font12});
            this.cmsRepresentative.Name = "cmsRepresentative";
            resources.ApplyResources(this.cmsRepresentative, "cmsRepresentative");
            this.cmsRepresentative.Opening += new System.ComponentModel.CancelEventHandler(this.cmsRepresentative_Opening);
            // 
            // mi_representative_choose
            // 
            this.mi_representative_choose.Name = "mi_representative_choose";
            resources.ApplyResources(this.mi_representative_choose, "mi_representative_choose");
            this.mi_representative_choose.Click += new System.EventHandler(this.mi_representative_choose_Click);
            // 
            // mi_representative_add
            // 
            this.mi_representative_add.Name = "mi_representative_add";
            resources.ApplyResources(this.mi_representative_add, "mi_representative_add");
            this.mi_representative_add.Click += new System.EventHandler(this.mi_representative_add_Click);
            // 
            // mi_representative_edit
            // 
            this.mi_representative_edit.Name = "mi_representative_edit";
            resources.ApplyResources(this.mi_representative_edit, "mi_representative_edit");
            this.mi_representative_edit.Click += new System.EventHandler(this.mi_representative_edit_Click);
            // 
            // mi_representative_delete
            // 
            this.mi_representative_delete.Name = "mi_representative_delete";
            resources.ApplyResources(this.mi_representative_delete, "mi_representative_delete");
            this.mi_representative_delete.Click += new System.EventHandler(this.mi_representative_delete_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // mi_representative_font8
            // 
            this.mi_representative_font8.Name = "mi_representative_font8";
            resources.ApplyResources(this.mi_representative_font8, "mi_representative_font8");
            this.mi_representative_font8.Tag = "8";
            this.mi_representative_font8.Click += new System.EventHandler(this.mi_representative_font_Click);
            // 
            // mi_representative_font9
            // 
            this.mi_representative_font9.Name = "mi_representative_font9";
            resources.ApplyResources(this.mi_representative_font9, "mi_representative_font9");
            this.mi_representative_font9.Tag = "9";
            this.mi_representative_font9.Click += new System.EventHandler(this.mi_representative_font_Click);
            // 
            // mi_representative_font10
            // 
            this.mi_representative_font10.Name = "mi_representative_font10";
            resources.ApplyResources(this.mi_representative_font10, "mi_representative_font10");
            this.mi_representative_font10.Tag = "10";
            this.mi_representative_font10.Click += new System.EventHandler(this.mi_representative_font_Click);
            // 
            // mi_representative_font11
            // 
            this.mi_representative_font11.Name = "mi_representative_font11";
            resources.ApplyResources(this.mi_representative_font11, "mi_representative_font11");
            this.mi_representative_font11.Tag = "11";
            this.mi_representative_font11.Click += new System.EventHandler(this.mi_representative_font_Click);
            // 
            // mi_representative_font12
            // 
            this.mi_representative_font12.Name = "mi_representative_font12";
            resources.ApplyResources(this.mi_representative_font12, "mi_representative_font12");
            this.mi_representative_font12.Tag = "12";
            this.mi_representative_font12.Click += new System.EventHandler(this.mi_representative_font_Click);
            // 
            // tlpTable1
            // 
            resources.ApplyResources(this.tlpTable1, "tlpTable1");
            this.tlpMain.SetColumnSpan(this.tlpTable1, 2);
            this.tlpTable1.Controls.Add(this.tableLayoutPanel1, 1, 1);
            this.tlpTable1.Controls.Add(this.lbTable1header1, 0, 1);
            this.tlpTable1.Controls.Add(this.tlpTable1header, 0, 3);
            this.tlpTable1.Controls.Add(this.tlpTable1Content, 0, 4);
            this.tlpTable1.Controls.Add(this.tlpTable1Pagination, 0, 2);
            this.m_WarningProvider.SetErrorBackColor(this.tlpTable1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpTable1.MinimumSize = new System.Drawing.Size(0, 250);
            this.tlpTable1.Name = "tlpTable1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tsItemTable, 0, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tableLayoutPanel1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tsItemTable
            // 
            resources.ApplyResources(this.tsItemTable, "tsItemTable");
            this.m_WarningProvider.SetErrorBackColor(this.tsItemTable, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tsItemTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCheckNumeric,
            this.btnRenumber});
            this.tsItemTable.Name = "tsItemTable";
            // 
            // btnCheckNumeric
            // 
            this.btnCheckNumeric.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCheckNumeric.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_checkbox_16;
            resources.ApplyResources(this.btnCheckNumeric, "btnCheckNumeric");
            this.btnCheckNumeric.Name = "btnCheckNumeric";
            this.btnCheckNumeric.Click += new System.EventHandler(this.btnCheckNumeric_Click);
            // 
            // btnRenumber
            // 
            this.btnRenumber.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRenumber.Image = global::JalvaTor.Carnet.Properties.Resources.glyph_sort_16;
            resources.ApplyResources(this.btnRenumber, "btnRenumber");
            this.btnRenumber.Name = "btnRenumber";
            this.btnRenumber.Click += new System.EventHandler(this.btnRenumber_Click);
            // 
            // lbTable1header1
            // 
            resources.ApplyResources(this.lbTable1header1, "lbTable1header1");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header1.Name = "lbTable1header1";
            // 
            // tlpTable1header
            // 
            resources.ApplyResources(this.tlpTable1header, "tlpTable1header");
            this.tlpTable1.SetColumnSpan(this.tlpTable1header, 2);
            this.tlpTable1header.Controls.Add(this.label20, 5, 1);
            this.tlpTable1header.Controls.Add(this.label18, 1, 1);
            this.tlpTable1header.Controls.Add(this.lbTable1header_11, 2, 1);
            this.tlpTable1header.Controls.Add(this.lbTable1header_10, 2, 0);
            this.tlpTable1header.Controls.Add(this.lbTable1header_8, 5, 0);
            this.tlpTable1header.Controls.Add(this.lbTable1header_7_1, 4, 1);
            this.tlpTable1header.Controls.Add(this.lbTable1header_7, 4, 0);
            this.tlpTable1header.Controls.Add(this.lbTable1header_6, 3, 1);
            this.tlpTable1header.Controls.Add(this.lbTable1header_5, 3, 0);
            this.tlpTable1header.Controls.Add(this.lbTable1header_4, 1, 0);
            this.tlpTable1header.Controls.Add(this.lbTable1header_3, 0, 0);
            this.tlpTable1header.Controls.Add(this.lbTable1header_1, 0, 1);
            this.m_WarningProvider.SetErrorBackColor(this.tlpTable1header, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpTable1header.Name = "tlpTable1header";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.m_WarningProvider.SetErrorBackColor(this.label20, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label20.Name = "label20";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.m_WarningProvider.SetErrorBackColor(this.label18, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label18.Name = "label18";
            // 
            // lbTable1header_11
            // 
            resources.ApplyResources(this.lbTable1header_11, "lbTable1header_11");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_11, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_11.Name = "lbTable1header_11";
            // 
            // lbTable1header_10
            // 
            resources.ApplyResources(this.lbTable1header_10, "lbTable1header_10");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_10, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_10.Name = "lbTable1header_10";
            // 
            // lbTable1header_8
            // 
            resources.ApplyResources(this.lbTable1header_8, "lbTable1header_8");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_8, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_8.Name = "lbTable1header_8";
            // 
            // lbTable1header_7_1
            // 
            resources.ApplyResources(this.lbTable1header_7_1, "lbTable1header_7_1");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_7_1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_7_1.Name = "lbTable1header_7_1";
            // 
            // lbTable1header_7
            // 
            resources.ApplyResources(this.lbTable1header_7, "lbTable1header_7");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_7, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_7.Name = "lbTable1header_7";
            // 
            // lbTable1header_6
            // 
            resources.ApplyResources(this.lbTable1header_6, "lbTable1header_6");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_6, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_6.Name = "lbTable1header_6";
            // 
            // lbTable1header_5
            // 
            resources.ApplyResources(this.lbTable1header_5, "lbTable1header_5");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_5, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_5.Name = "lbTable1header_5";
            // 
            // lbTable1header_4
            // 
            resources.ApplyResources(this.lbTable1header_4, "lbTable1header_4");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_4, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_4.Name = "lbTable1header_4";
            // 
            // lbTable1header_3
            // 
            resources.ApplyResources(this.lbTable1header_3, "lbTable1header_3");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_3, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_3.Name = "lbTable1header_3";
            // 
            // lbTable1header_1
            // 
            resources.ApplyResources(this.lbTable1header_1, "lbTable1header_1");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1header_1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1header_1.Name = "lbTable1header_1";
            // 
            // tlpTable1Content
            // 
            resources.ApplyResources(this.tlpTable1Content, "tlpTable1Content");
            this.tlpTable1.SetColumnSpan(this.tlpTable1Content, 2);
            this.m_WarningProvider.SetErrorBackColor(this.tlpTable1Content, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpTable1Content.MinimumSize = new System.Drawing.Size(0, 100);
            this.tlpTable1Content.Name = "tlpTable1Content";
            // 
            // tlpTable1Pagination
            // 
            resources.ApplyResources(this.tlpTable1Pagination, "tlpTable1Pagination");
            this.tlpTable1.SetColumnSpan(this.tlpTable1Pagination, 2);
            this.tlpTable1Pagination.Controls.Add(this.lbTable1Pager1, 6, 0);
            this.tlpTable1Pagination.Controls.Add(this.tbTable1Total, 3, 0);
            this.tlpTable1Pagination.Controls.Add(this.linkNextPager1, 4, 0);
            this.tlpTable1Pagination.Controls.Add(this.linkLastPager1, 5, 0);
            this.tlpTable1Pagination.Controls.Add(this.linkPrevPager1, 1, 0);
            this.tlpTable1Pagination.Controls.Add(this.linkFirstPager1, 0, 0);
            this.tlpTable1Pagination.Controls.Add(this.cbTable1Pager, 2, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpTable1Pagination, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpTable1Pagination.Name = "tlpTable1Pagination";
            // 
            // lbTable1Pager1
            // 
            resources.ApplyResources(this.lbTable1Pager1, "lbTable1Pager1");
            this.m_WarningProvider.SetErrorBackColor(this.lbTable1Pager1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbTable1Pager1.Name = "lbTable1Pager1";
            // 
            // tbTable1Total
            // 
            this.tbTable1Total.BackColor = System.Drawing.SystemColors.Info;
            this.tbTable1Total.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbTable1Total.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbTable1Total, "tbTable1Total");
            this.m_WarningProvider.SetErrorBackColor(this.tbTable1Total, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbTable1Total.FocusSelect = true;
            this.tbTable1Total.Name = "tbTable1Total";
            this.tbTable1Total.PromptFont = new System.Drawing.Font("Microsoft Sans Serif", DEFAULT_FONT_SIZE, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbTable1Total.PromptForeColor = global::System.Drawing.SystemColors.GrayText;
            this.tbTable1Total.PromptText = "";
            this.tbTable1Total.ReadOnly = true;
            // 
            // linkNextPager1
            // 
            resources.ApplyResources(this.linkNextPager1, "linkNextPager1");
            this.linkNextPager1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_WarningProvider.SetErrorBackColor(this.linkNextPager1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.linkNextPager1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkNextPager1.LinkColor = global::System.Drawing.Color.Black;
            this.linkNextPager1.Name = "linkNextPager1";
            this.linkNextPager1.TabStop = true;
            this.linkNextPager1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNextPager1_LinkClicked);
            // 
            // linkLastPager1
            // 
            resources.ApplyResources(this.linkLastPager1, "linkLastPager1");
            this.linkLastPager1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_WarningProvider.SetErrorBackColor(this.linkLastPager1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.linkLastPager1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLastPager1.LinkColor = global::System.Drawing.Color.Black;
            this.linkLastPager1.Name = "linkLastPager1";
            this.linkLastPager1.TabStop = true;
            this.linkLastPager1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLastPager1_LinkClicked);
            // 
            // linkPrevPager1
            // 
            resources.ApplyResources(this.linkPrevPager1, "linkPrevPager1");
            this.linkPrevPager1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_WarningProvider.SetErrorBackColor(this.linkPrevPager1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.linkPrevPager1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkPrevPager1.LinkColor = global::System.Drawing.Color.Black;
            this.linkPrevPager1.Name = "linkPrevPager1";
            this.linkPrevPager1.TabStop = true;
            this.linkPrevPager1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkPrevPager1_LinkClicked);
            // 
            // linkFirstPager1
            // 
            resources.ApplyResources(this.linkFirstPager1, "linkFirstPager1");
            this.linkFirstPager1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_WarningProvider.SetErrorBackColor(this.linkFirstPager1, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.linkFirstPager1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkFirstPager1.LinkColor = global::System.Drawing.Color.Black;
            this.linkFirstPager1.Name = "linkFirstPager1";
            this.linkFirstPager1.TabStop = true;
            this.linkFirstPager1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFirstPager1_LinkClicked);
            // 
            // cbTable1Pager
            // 
            this.cbTable1Pager.BackColor = global::System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.cbTable1Pager, "cbTable1Pager");
            this.cbTable1Pager.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_WarningProvider.SetErrorBackColor(this.cbTable1Pager, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.cbTable1Pager.FormattingEnabled = true;
            this.cbTable1Pager.Name = "cbTable1Pager";
            this.cbTable1Pager.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbTable1Pager_DrawItem);
            this.cbTable1Pager.Leave += new System.EventHandler(this.cbTable1Pager_Leave);
            this.cbTable1Pager.SelectedValueChanged += new System.EventHandler(this.cbTable1Pager_SelectedValueChanged);
            // 
            // tlpFooter
            // 
            resources.ApplyResources(this.tlpFooter, "tlpFooter");
            this.tlpMain.SetColumnSpan(this.tlpFooter, 2);
            this.tlpFooter.Controls.Add(this.tlpFooterRight, 1, 0);
            this.tlpFooter.Controls.Add(this.tlpFooterLeft, 0, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpFooter, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpFooter.Name = "tlpFooter";
            // 
            // tlpFooterRight
            // 
            resources.ApplyResources(this.tlpFooterRight, "tlpFooterRight");
            this.tlpFooterRight.Controls.Add(this.lbCity, 0, 2);
            this.tlpFooterRight.Controls.Add(this.label11, 0, 1);
            this.tlpFooterRight.Controls.Add(this.label7, 0, 0);
            this.m_WarningProvider.SetErrorBackColor(this.tlpFooterRight, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpFooterRight.Name = "tlpFooterRight";
            // 
            // lbCity
            // 
            resources.ApplyResources(this.lbCity, "lbCity");
            this.m_WarningProvider.SetErrorBackColor(this.lbCity, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.lbCity.Name = "lbCity";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.m_WarningProvider.SetErrorBackColor(this.label11, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label11.Name = "label11";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.m_WarningProvider.SetErrorBackColor(this.label7, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label7.Name = "label7";
            // 
            // tlpFooterLeft
            // 
            resources.ApplyResources(this.tlpFooterLeft, "tlpFooterLeft");
            this.tlpFooterLeft.Controls.Add(this.tbOutgoingCountriesCount, 1, 3);
            this.tlpFooterLeft.Controls.Add(this.tbTransitCountriesCount, 1, 2);
            this.tlpFooterLeft.Controls.Add(this.tbSumText, 0, 7);
            this.tlpFooterLeft.Controls.Add(this.label22, 0, 6);
            this.tlpFooterLeft.Controls.Add(this.label21, 0, 5);
            this.tlpFooterLeft.Controls.Add(this.dtInsuranceDate, 1, 4);
            this.tlpFooterLeft.Controls.Add(this.label17, 0, 4);
            this.tlpFooterLeft.Controls.Add(this.label16, 0, 3);
            this.tlpFooterLeft.Controls.Add(this.label15, 0, 2);
            this.tlpFooterLeft.Controls.Add(this.label14, 0, 1);
            this.tlpFooterLeft.Controls.Add(this.cbCurrency, 1, 0);
            this.tlpFooterLeft.Controls.Add(this.label13, 0, 0);
            this.tlpFooterLeft.Controls.Add(this.tbInsuranceCertificate, 1, 5);
            this.tlpFooterLeft.Controls.Add(this.btnPrepareSumText, 1, 6);
            this.tlpFooterLeft.Controls.Add(this.tbIngoingCountriesCount, 1, 1);
            this.m_WarningProvider.SetErrorBackColor(this.tlpFooterLeft, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tlpFooterLeft.Name = "tlpFooterLeft";
            // 
            // tbOutgoingCountriesCount
            // 
            this.tbOutgoingCountriesCount.BackColor = global::System.Drawing.Color.LemonChiffon;
            this.tbOutgoingCountriesCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbOutgoingCountriesCount.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbOutgoingCountriesCount, "tbOutgoingCountriesCount");
            this.m_WarningProvider.SetErrorBackColor(this.tbOutgoingCountriesCount, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbOutgoingCountriesCount.Name = "tbOutgoingCountriesCount";
            this.tbOutgoingCountriesCount.TextChanged += new System.EventHandler(this.textBoxDigital_TextChanged);
            this.tbOutgoingCountriesCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDigital_KeyPress);
            // 
            // tbTransitCountriesCount
            // 
            this.tbTransitCountriesCount.BackColor = global::System.Drawing.Color.LemonChiffon;
            this.tbTransitCountriesCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbTransitCountriesCount.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbTransitCountriesCount, "tbTransitCountriesCount");
            this.m_WarningProvider.SetErrorBackColor(this.tbTransitCountriesCount, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbTransitCountriesCount.Name = "tbTransitCountriesCount";
            this.tbTransitCountriesCount.TextChanged += new System.EventHandler(this.textBoxDigital_TextChanged);
            this.tbTransitCountriesCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDigital_KeyPress);
            // 
            // tbSumText
            // 
            this.tbSumText.BackColor = global::System.Drawing.Color.LemonChiffon;
            this.tbSumText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tlpFooterLeft.SetColumnSpan(this.tbSumText, 2);
            this.tbSumText.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbSumText, "tbSumText");
            this.m_WarningProvider.SetErrorBackColor(this.tbSumText, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbSumText.Name = "tbSumText";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.m_WarningProvider.SetErrorBackColor(this.label22, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label22.Name = "label22";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.m_WarningProvider.SetErrorBackColor(this.label21, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label21.Name = "label21";
            // 
            // dtInsuranceDate
            // 
            this.m_WarningProvider.SetErrorBackColor(this.dtInsuranceDate, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.dtInsuranceDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtInsuranceDate, "dtInsuranceDate");
            this.dtInsuranceDate.Name = "dtInsuranceDate";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.m_WarningProvider.SetErrorBackColor(this.label17, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label17.Name = "label17";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.m_WarningProvider.SetErrorBackColor(this.label16, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label16.Name = "label16";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.m_WarningProvider.SetErrorBackColor(this.label15, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label15.Name = "label15";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.m_WarningProvider.SetErrorBackColor(this.label14, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label14.Name = "label14";
            // 
            // cbCurrency
            // 
            this.cbCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_WarningProvider.SetErrorBackColor(this.cbCurrency, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.cbCurrency.FormattingEnabled = true;
            resources.ApplyResources(this.cbCurrency, "cbCurrency");
            this.cbCurrency.Name = "cbCurrency";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.m_WarningProvider.SetErrorBackColor(this.label13, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.label13.Name = "label13";
            // 
            // tbInsuranceCertificate
            // 
            this.tbInsuranceCertificate.BackColor = global::System.Drawing.Color.LemonChiffon;
            this.tbInsuranceCertificate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbInsuranceCertificate.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbInsuranceCertificate, "tbInsuranceCertificate");
            this.m_WarningProvider.SetErrorBackColor(this.tbInsuranceCertificate, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbInsuranceCertificate.Name = "tbInsuranceCertificate";
            // 
            // btnPrepareSumText
            // 
            resources.ApplyResources(this.btnPrepareSumText, "btnPrepareSumText");
            this.m_WarningProvider.SetErrorBackColor(this.btnPrepareSumText, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.btnPrepareSumText.Name = "btnPrepareSumText";
            this.btnPrepareSumText.UseVisualStyleBackColor = true;
            this.btnPrepareSumText.Click += new System.EventHandler(this.btnPrepareSumText_Click);
            // 
            // tbIngoingCountriesCount
            // 
            this.tbIngoingCountriesCount.BackColor = global::System.Drawing.Color.LemonChiffon;
            this.tbIngoingCountriesCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbIngoingCountriesCount.ContextMenuStrip = this.cmsEmpty;
            resources.ApplyResources(this.tbIngoingCountriesCount, "tbIngoingCountriesCount");
            this.m_WarningProvider.SetErrorBackColor(this.tbIngoingCountriesCount, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.tbIngoingCountriesCount.Name = "tbIngoingCountriesCount";
            this.tbIngoingCountriesCount.TextChanged += new System.EventHandler(this.textBoxDigital_TextChanged);
            this.tbIngoingCountriesCount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDigital_KeyPress);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.pcCertificate);
            this.m_WarningProvider.SetErrorBackColor(this.tabPage2, global::System.Drawing.SystemColors.GradientActiveCaption);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // pcCertificate
            // 
            this.pcCertificate.BackColor = global::System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.pcCertificate, "pcCertificate");
            this.m_WarningProvider.SetErrorBackColor(this.pcCertificate, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.pcCertificate.Name = "pcCertificate";
            this.pcCertificate.PageOffset = new System.Drawing.Point(10, 10);
            this.pcCertificate.UIStyle = FastReport.Utils.UIStyle.Office2007Black;
            // 
            // cmsGrafa11
            // 
            this.m_WarningProvider.SetErrorBackColor(this.cmsGrafa11, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.cmsGrafa11.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_grafa11_font8,
            this.mi_grafa11_font9,
            this.mi_grafa11_font10,
            this.mi_grafa11_font11,
            this.mi_grafa11_font12,
            this.toolStripSeparator9,
            this.mi_grafa11_cut,
            this.mi_grafa11_copy,
            this.mi_grafa11_paste,
            this.mi_grafa11_delete,
            this.mi_grafa11_selectall});
            this.cmsGrafa11.Name = "cmsGrafa13";
            resources.ApplyResources(this.cmsGrafa11, "cmsGrafa11");
            // 
            // mi_grafa11_font8
            // 
            this.mi_grafa11_font8.Name = "mi_grafa11_font8";
            resources.ApplyResources(this.mi_grafa11_font8, "mi_grafa11_font8");
            this.mi_grafa11_font8.Tag = "8";
            // 
            // mi_grafa11_font9
            // 
            this.mi_grafa11_font9.Name = "mi_grafa11_font9";
            resources.ApplyResources(this.mi_grafa11_font9, "mi_grafa11_font9");
            this.mi_grafa11_font9.Tag = "9";
            // 
            // mi_grafa11_font10
            // 
            this.mi_grafa11_font10.Name = "mi_grafa11_font10";
            resources.ApplyResources(this.mi_grafa11_font10, "mi_grafa11_font10");
            this.mi_grafa11_font10.Tag = "10";
            // 
            // mi_grafa11_font11
            // 
            this.mi_grafa11_font11.Name = "mi_grafa11_font11";
            resources.ApplyResources(this.mi_grafa11_font11, "mi_grafa11_font11");
            this.mi_grafa11_font11.Tag = "11";
            // 
            // mi_grafa11_font12
            // 
            this.mi_grafa11_font12.Name = "mi_grafa11_font12";
            resources.ApplyResources(this.mi_grafa11_font12, "mi_grafa11_font12");
            this.mi_grafa11_font12.Tag = "12";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // mi_grafa11_cut
            // 
            this.mi_grafa11_cut.Name = "mi_grafa11_cut";
            resources.ApplyResources(this.mi_grafa11_cut, "mi_grafa11_cut");
            this.mi_grafa11_cut.Click += new System.EventHandler(this.mi_cut_Click);
            // 
            // mi_grafa11_copy
            // 
            this.mi_grafa11_copy.Name = "mi_grafa11_copy";
            resources.ApplyResources(this.mi_grafa11_copy, "mi_grafa11_copy");
            this.mi_grafa11_copy.Click += new System.EventHandler(this.mi_copy_Click);
            // 
            // mi_grafa11_paste
            // 
            this.mi_grafa11_paste.Name = "mi_grafa11_paste";
            resources.ApplyResources(this.mi_grafa11_paste, "mi_grafa11_paste");
            this.mi_grafa11_paste.Click += new System.EventHandler(this.mi_paste_Click);
            // 
            // mi_grafa11_delete
            // 
            this.mi_grafa11_delete.Name = "mi_grafa11_delete";
            resources.ApplyResources(this.mi_grafa11_delete, "mi_grafa11_delete");
            this.mi_grafa11_delete.Click += new System.EventHandler(this.mi_delete_Click);
            // 
            // mi_grafa11_selectall
            // 
            this.mi_grafa11_selectall.Name = "mi_grafa11_selectall";
            resources.ApplyResources(this.mi_grafa11_selectall, "mi_grafa11_selectall");
            this.mi_grafa11_selectall.Click += new System.EventHandler(this.mi_selectall_Click);
            // 
            // cmsGrafa10
            // 
            this.m_WarningProvider.SetErrorBackColor(this.cmsGrafa10, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.cmsGrafa10.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_grafa10_font8,
            this.mi_grafa10_font9,
            this.mi_grafa10_font10,
            this.mi_grafa10_font11,
            this.mi_grafa10_font12,
            this.toolStripSeparator10,
            this.mi_grafa10_cut,
            this.mi_grafa10_copy,
            this.mi_grafa10_paste,
            this.mi_grafa10_delete,
            this.mi_grafa10_selectall});
            this.cmsGrafa10.Name = "cmsGrafa12";
            resources.ApplyResources(this.cmsGrafa10, "cmsGrafa10");
            // 
            // mi_grafa10_font8
            // 
            this.mi_grafa10_font8.Name = "mi_grafa10_font8";
            resources.ApplyResources(this.mi_grafa10_font8, "mi_grafa10_font8");
            this.mi_grafa10_font8.Tag = "8";
            // 
            // mi_grafa10_font9
            // 
            this.mi_grafa10_font9.Name = "mi_grafa10_font9";
            resources.ApplyResources(this.mi_grafa10_font9, "mi_grafa10_font9");
            this.mi_grafa10_font9.Tag = "9";
            // 
            // mi_grafa10_font10
            // 
            this.mi_grafa10_font10.Name = "mi_grafa10_font10";
            resources.ApplyResources(this.mi_grafa10_font10, "mi_grafa10_font10");
            this.mi_grafa10_font10.Tag = "10";
            // 
            // mi_grafa10_font11
            // 
            this.mi_grafa10_font11.Name = "mi_grafa10_font11";
            resources.ApplyResources(this.mi_grafa10_font11, "mi_grafa10_font11");
            this.mi_grafa10_font11.Tag = "11";
            // 
            // mi_grafa10_font12
            // 
            this.mi_grafa10_font12.Name = "mi_grafa10_font12";
            resources.ApplyResources(this.mi_grafa10_font12, "mi_grafa10_font12");
            this.mi_grafa10_font12.Tag = "12";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // mi_grafa10_cut
            // 
            this.mi_grafa10_cut.Name = "mi_grafa10_cut";
            resources.ApplyResources(this.mi_grafa10_cut, "mi_grafa10_cut");
            this.mi_grafa10_cut.Click += new System.EventHandler(this.mi_cut_Click);
            // 
            // mi_grafa10_copy
            // 
            this.mi_grafa10_copy.Name = "mi_grafa10_copy";
            resources.ApplyResources(this.mi_grafa10_copy, "mi_grafa10_copy");
            this.mi_grafa10_copy.Click += new System.EventHandler(this.mi_copy_Click);
            // 
            // mi_grafa10_paste
            // 
            this.mi_grafa10_paste.Name = "mi_grafa10_paste";
            resources.ApplyResources(this.mi_grafa10_paste, "mi_grafa10_paste");
            this.mi_grafa10_paste.Click += new System.EventHandler(this.mi_paste_Click);
            // 
            // mi_grafa10_delete
            // 
            this.mi_grafa10_delete.Name = "mi_grafa10_delete";
            resources.ApplyResources(this.mi_grafa10_delete, "mi_grafa10_delete");
            this.mi_grafa10_delete.Click += new System.EventHandler(this.mi_delete_Click);
            // 
            // mi_grafa10_selectall
            // 
            this.mi_grafa10_selectall.Name = "mi_grafa10_selectall";
            resources.ApplyResources(this.mi_grafa10_selectall, "mi_grafa10_selectall");
            this.mi_grafa10_selectall.Click += new System.EventHandler(this.mi_selectall_Click);
            // 
            // cmsCertificateItem
            // 
            this.m_WarningProvider.SetErrorBackColor(this.cmsCertificateItem, global::System.Drawing.SystemColors.GradientActiveCaption);
            resources.ApplyResources(this.cmsCertificateItem, "cmsCertificateItem");
            this.cmsCertificateItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fis_mi_renumber,
            this.fis_mi_validate,
            this.fis_mi_separator1,
            this.fis_mi_add,
            this.fis_mi_insert,
            this.fis_mi_delete,
            this.fis_mi_separator11,
            this.fis_mi_font_size_8,
            this.fis_mi_font_size_9,
            this.fis_mi_font_size_10,
            this.fis_mi_font_size_11,
            this.fis_mi_font_size_12,
            this.fis_mi_separator3,
            this.fis_mi_text_cut,
            this.fis_mi_text_copy,
            this.fis_mi_text_paste,
            this.fis_mi_text_delete,
            this.fis_mi_text_selectall});
            this.cmsCertificateItem.Name = "cmsForeign";
            this.cmsCertificateItem.Opening += new System.ComponentModel.CancelEventHandler(this.cmsCertificateItem_Opening);
            // 
            // fis_mi_renumber
            // 
            this.fis_mi_renumber.Name = "fis_mi_renumber";
            resources.ApplyResources(this.fis_mi_renumber, "fis_mi_renumber");
            this.fis_mi_renumber.Click += new System.EventHandler(this.fis_mi_renumber_Click);
            // 
            // fis_mi_validate
            // 
            this.fis_mi_validate.Name = "fis_mi_validate";
            resources.ApplyResources(this.fis_mi_validate, "fis_mi_validate");
            this.fis_mi_validate.Click += new System.EventHandler(this.fis_mi_validate_Click);
            // 
            // fis_mi_separator1
            // 
            this.fis_mi_separator1.Name = "fis_mi_separator1";
            resources.ApplyResources(this.fis_mi_separator1, "fis_mi_separator1");
            // 
            // fis_mi_add
            // 
            this.fis_mi_add.Name = "fis_mi_add";
            resources.ApplyResources(this.fis_mi_add, "fis_mi_add");
            this.fis_mi_add.Click += new System.EventHandler(this.fis_mi_add_Click);
            // 
            // fis_mi_insert
            // 
            this.fis_mi_insert.Name = "fis_mi_insert";
            resources.ApplyResources(this.fis_mi_insert, "fis_mi_insert");
            this.fis_mi_insert.Click += new System.EventHandler(this.fis_mi_insert_Click);
            // 
            // fis_mi_delete
            // 
            this.fis_mi_delete.Name = "fis_mi_delete";
            resources.ApplyResources(this.fis_mi_delete, "fis_mi_delete");
            this.fis_mi_delete.Click += new System.EventHandler(this.fis_mi_delete_Click);
            // 
            // fis_mi_separator11
            // 
            this.fis_mi_separator11.Name = "fis_mi_separator11";
            resources.ApplyResources(this.fis_mi_separator11, "fis_mi_separator11");
            // 
            // fis_mi_font_size_8
            // 
            this.fis_mi_font_size_8.Name = "fis_mi_font_size_8";
            resources.ApplyResources(this.fis_mi_font_size_8, "fis_mi_font_size_8");
            this.fis_mi_font_size_8.Tag = "8";
            this.fis_mi_font_size_8.Click += new System.EventHandler(this.fis_mi_font_size_Click);
            // 
            // fis_mi_font_size_9
            // 
            this.fis_mi_font_size_9.Name = "fis_mi_font_size_9";
            resources.ApplyResources(this.fis_mi_font_size_9, "fis_mi_font_size_9");
            this.fis_mi_font_size_9.Tag = "9";
            this.fis_mi_font_size_9.Click += new System.EventHandler(this.fis_mi_font_size_Click);
            // 
            // fis_mi_font_size_10
            // 
            this.fis_mi_font_size_10.Name = "fis_mi_font_size_10";
            resources.ApplyResources(this.fis_mi_font_size_10, "fis_mi_font_size_10");
            this.fis_mi_font_size_10.Tag = "10";
            this.fis_mi_font_size_10.Click += new System.EventHandler(this.fis_mi_font_size_Click);
            // 
            // fis_mi_font_size_11
            // 
            this.fis_mi_font_size_11.Name = "fis_mi_font_size_11";
            resources.ApplyResources(this.fis_mi_font_size_11, "fis_mi_font_size_11");
            this.fis_mi_font_size_11.Tag = "11";
            this.fis_mi_font_size_11.Click += new System.EventHandler(this.fis_mi_font_size_Click);
            // 
            // fis_mi_font_size_12
            // 
            this.fis_mi_font_size_12.Name = "fis_mi_font_size_12";
            resources.ApplyResources(this.fis_mi_font_size_12, "fis_mi_font_size_12");
            this.fis_mi_font_size_12.Tag = "12";
            this.fis_mi_font_size_12.Click += new System.EventHandler(this.fis_mi_font_size_Click);
            // 
            // fis_mi_separator3
            // 
            this.fis_mi_separator3.Name = "fis_mi_separator3";
            resources.ApplyResources(this.fis_mi_separator3, "fis_mi_separator3");
            // 
            // fis_mi_text_cut
            // 
            this.fis_mi_text_cut.Name = "fis_mi_text_cut";
            resources.ApplyResources(this.fis_mi_text_cut, "fis_mi_text_cut");
            this.fis_mi_text_cut.Click += new System.EventHandler(this.mi_cut_Click);
            // 
            // fis_mi_text_copy
            // 
            this.fis_mi_text_copy.Name = "fis_mi_text_copy";
            resources.ApplyResources(this.fis_mi_text_copy, "fis_mi_text_copy");
            this.fis_mi_text_copy.Click += new System.EventHandler(this.mi_copy_Click);
            // 
            // fis_mi_text_paste
            // 
            this.fis_mi_text_paste.Name = "fis_mi_text_paste";
            resources.ApplyResources(this.fis_mi_text_paste, "fis_mi_text_paste");
            this.fis_mi_text_paste.Click += new System.EventHandler(this.mi_paste_Click);
            // 
            // fis_mi_text_delete
            // 
            this.fis_mi_text_delete.Name = "fis_mi_text_delete";
            resources.ApplyResources(this.fis_mi_text_delete, "fis_mi_text_delete");
            this.fis_mi_text_delete.Click += new System.EventHandler(this.mi_delete_Click);
            // 
            // fis_mi_text_selectall
            // 
            this.fis_mi_text_selectall.Name = "fis_mi_text_selectall";
            resources.ApplyResources(this.fis_mi_text_selectall, "fis_mi_text_selectall");
            this.fis_mi_text_selectall.Click += new System.EventHandler(this.mi_selectall_Click);
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // m_WarningProvider
            // 
            this.m_WarningProvider.ContainerControl = this;
            this.m_WarningProvider.DefaultErrorColor = global::System.Drawing.SystemColors.GradientActiveCaption;
            // 
            // FrmEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tsMain);
            this.m_WarningProvider.SetErrorBackColor(this, global::System.Drawing.SystemColors.GradientActiveCaption);
            this.Name = "FrmEditor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FrmEditor_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmEditor_FormClosed);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tlpRightHeader.ResumeLayout(false);
            this.tlpRightHeader.PerformLayout();
            this.tlpBelmevelCity.ResumeLayout(false);
            this.tlpBelmevelCity.PerformLayout();
            this.tlpIssue.ResumeLayout(false);
            this.tlpIssue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCountries)).EndInit();
            this.cmsCountry.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCountries)).EndInit();
            this.tlpCountry.ResumeLayout(false);
            this.tlpCountry.PerformLayout();
            this.tsCountry.ResumeLayout(false);
            this.tsCountry.PerformLayout();
            this.tlpValidTill.ResumeLayout(false);
            this.tlpValidTill.PerformLayout();
            this.tlpExtraSheets.ResumeLayout(false);
            this.tlpExtraSheets.PerformLayout();
            this.tlpNumber.ResumeLayout(false);
            this.tlpNumber.PerformLayout();
            this.tlpLeftHeader.ResumeLayout(false);
            this.tlpLeftHeader.PerformLayout();
            this.tlpOtherUsage.ResumeLayout(false);
            this.tlpOtherUsage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUsages)).EndInit();
            this.cmsUsage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsUsages)).EndInit();
            this.tlpUsageHeader.ResumeLayout(false);
            this.tlpUsageHeader.PerformLayout();
            this.tsUsage.ResumeLayout(false);
            this.tsUsage.PerformLayout();
            this.tlpRepresentativeHeader.ResumeLayout(false);
            this.tlpRepresentativeHeader.PerformLayout();
            this.tsRepresentative.ResumeLayout(false);
            this.tsRepresentative.PerformLayout();
            this.cmsHolder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRepresentatives)).EndInit();
            this.cmsRepresentative.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsRepresentatives)).EndInit();
            this.tlpTable1.ResumeLayout(false);
            this.tlpTable1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tsItemTable.ResumeLayout(false);
            this.tsItemTable.PerformLayout();
            this.tlpTable1header.ResumeLayout(false);
            this.tlpTable1header.PerformLayout();
            this.tlpTable1Pagination.ResumeLayout(false);
            this.tlpTable1Pagination.PerformLayout();
            this.tlpFooter.ResumeLayout(false);
            this.tlpFooterRight.ResumeLayout(false);
            this.tlpFooterRight.PerformLayout();
            this.tlpFooterLeft.ResumeLayout(false);
            this.tlpFooterLeft.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.cmsGrafa11.ResumeLayout(false);
            this.cmsGrafa10.ResumeLayout(false);
            this.cmsCertificateItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_WarningProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
