/*
 * Declares the state of a Windows Forms editor window: a toolbar, tabs, context menus, grids fed
 * through BindingSource components, pagination links, a report preview and two marker providers.
 * It holds references to the certificate being edited, to the manager and action objects, to a
 * resource manager and to a certificates form. It also exposes three events for opening, closing
 * and a changed certificate. Dispose releases the component container and then defers to Form's
 * own cleanup.
 */
using System.Windows.Forms;
using System.Resources;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.util;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.controls;
using JalvaTor.Carnet.Forms.certificate;
using FastReport.Preview;


namespace JalvaTor.Carnet.Forms.editor {
    public partial class FrmEditor : Form {
		#region Init
		/// <summary>
		/// Declared as float because System.Drawing.Font takes its em size as a float. Being const,
		/// the value is fixed at compile time and shared by every instance.
		/// </summary>
		private const float DEFAULT_FONT_SIZE = 10f;
        /// <summary>
        /// Compile-time integer constant shared by all instances. Because it is const, its value of
        /// 20 is copied into every place in this assembly that reads it, not looked up at run time.
        /// </summary>
        private const int pageSize1 = 20;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        private ToolStrip tsMain;
        private ToolStripButton btnSave;
        private ToolStripButton btnCancel;
        private ToolStripSeparator toolStripSeparator1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        /// <summary>
        /// ScrollablePanel comes from the program's own Forms.controls namespace, not from
        /// System.Windows.Forms.
        /// </summary>
        private ScrollablePanel panel1;
        private TabPage tabPage2;
        /// <summary>
        /// Fully qualified because both System.Windows.Forms and JalvaTor.Carnet.Forms.controls are
        /// imported. If both namespaces define an ErrorProvider, the short name would be ambiguous
        /// and fail to compile, and the qualification avoids that.
        /// </summary>
        private JalvaTor.Carnet.Forms.controls.ErrorProvider m_ErrorProvider;
        private ContextMenuStrip cmsHolder;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem mi_holder_font8;
        private ToolStripMenuItem mi_holder_font9;
        private ToolStripMenuItem mi_holder_font10;
        private ToolStripMenuItem mi_holder_font11;
        private ToolStripMenuItem mi_holder_font12;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem mi_holder_cut;
        private ToolStripMenuItem mi_holder_copy;
        private ToolStripMenuItem mi_holder_paste;
        private ToolStripMenuItem mi_holder_delete;
        private ToolStripMenuItem mi_holder_selectall;
        /// <summary>
        /// PreviewControl is FastReport's preview surface, imported through FastReport.Preview.
        /// </summary>
        private PreviewControl pcCertificate;
        private TableLayoutPanel tlpMain;
        private ContextMenuStrip cmsUsage;
        private ToolStripMenuItem mi_usage_choose;
        private ContextMenuStrip cmsGrafa10;
        private ToolStripMenuItem mi_grafa10_font11;
        private ToolStripMenuItem mi_grafa10_font12;
        private ToolStripMenuItem mi_grafa10_font8;
        private ToolStripMenuItem mi_grafa10_font9;
        private ToolStripMenuItem mi_grafa10_font10;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem mi_grafa10_cut;
        private ToolStripMenuItem mi_grafa10_copy;
        private ToolStripMenuItem mi_grafa10_paste;
        private ToolStripMenuItem mi_grafa10_delete;
        private ToolStripMenuItem mi_grafa10_selectall;
        private ContextMenuStrip cmsGrafa11;
        private ToolStripMenuItem mi_grafa11_font8;
        private ToolStripMenuItem mi_grafa11_font9;
        private ToolStripMenuItem mi_grafa11_font10;
        private ToolStripMenuItem mi_grafa11_font11;
        private ToolStripMenuItem mi_grafa11_font12;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem mi_grafa11_cut;
        private ToolStripMenuItem mi_grafa11_copy;
        private ToolStripMenuItem mi_grafa11_paste;
        private ToolStripMenuItem mi_grafa11_delete;
        private ToolStripMenuItem mi_grafa11_selectall;
        private ToolStripButton btnExcel;
        private ToolStripMenuItem mi_holder_choose;
        private ToolStripMenuItem mi_holder_add;
        private ToolStripMenuItem mi_holder_clear;
        private ToolStripSeparator mi_serviceMark_separator1;
        private ToolStripMenuItem mi_usage_font8;
        private ToolStripMenuItem mi_usage_font9;
        private ToolStripMenuItem mi_usage_font10;
        private ToolStripMenuItem mi_usage_font11;
        private ToolStripMenuItem mi_usage_font12;
        private TableLayoutPanel tlpLeftHeader;
        private TableLayoutPanel tlpTable1;
        private Label lbTable1header1;
        private TableLayoutPanel tlpTable1header;
        private Label lbTable1header_3;
        private Label lbTable1header_4;
        private Label lbTable1header_7;
        private Label lbTable1header_5;
        private Label lbTable1header_8;
        private TableLayoutPanel tlpTable1Content;
        private ToolStripSeparator fis_mi_separator1;
        private ToolStripMenuItem fis_mi_add;
        private ToolStripMenuItem fis_mi_insert;
        private ToolStripMenuItem fis_mi_delete;
        private ToolStripMenuItem fis_mi_font_size_8;
        private ToolStripMenuItem fis_mi_font_size_9;
        private ToolStripMenuItem fis_mi_font_size_10;
        private ToolStripMenuItem fis_mi_font_size_11;
        private ToolStripMenuItem fis_mi_font_size_12;
        private ToolStripSeparator fis_mi_separator3;
        private ToolStripMenuItem fis_mi_text_cut;
        private ToolStripMenuItem fis_mi_text_copy;
        private ToolStripMenuItem fis_mi_text_paste;
        private ToolStripMenuItem fis_mi_text_delete;
        private ToolStripMenuItem fis_mi_text_selectall;
        /// <summary>
        /// Public, unlike most fields here, so code outside the form can read or replace this menu
        /// and the binding source below.
        /// </summary>
        public ContextMenuStrip cmsCertificateItem;
        public BindingSource bsCertificate;
        private TableLayoutPanel tlpTable1Pagination;
        private LinkLabel linkFirstPager1;
        private LinkLabel linkPrevPager1;
        private LinkLabel linkLastPager1;
        private LinkLabel linkNextPager1;
        /// <summary>
        /// PromptedTextBox is a control type from the program's own controls namespace.
        /// </summary>
        private PromptedTextBox tbTable1Total;
        private ComboBox cbTable1Pager;
        private Label lbTable1Pager1;
        private ToolStripMenuItem fis_mi_validate;
        private Label lbTable1header_10;
        private Label lbTable1header_11;
        private Label lbTable1header_7_1;
        private Label lbTable1header_6;
        private Label lbTable1header_1;
        private TableLayoutPanel tlpRightHeader;
        private RichTextBox tbHolderAddress;
        private RichTextBox tbHolder;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private TableLayoutPanel tlpNumber;
        private Label lbRefNo;
        private MaskedTextBox tbRefNo;
        private TableLayoutPanel tlpExtraSheets;
        private Label label9;
        private MaskedTextBox tbExtraSheetsCount;
        private Label label8;
        private Label label10;
        private Label lbBelmevelInfo;
        private TableLayoutPanel tlpValidTill;
        private Label label12;
        private DateTimePicker dtExpiration;
        private TableLayoutPanel tlpFooter;
        private TableLayoutPanel tlpFooterLeft;
        private TableLayoutPanel tlpFooterRight;
        private Label label11;
        private Label label7;
        private Label lbCity;
        private Label label18;
        private Label label20;
        private ToolStripMenuItem mi_holder_bold;
        private ToolStripSeparator toolStripSeparator2;
        private ContextMenuStrip cmsRepresentative;
        private ToolStripMenuItem mi_representative_choose;
        private ToolStripMenuItem mi_representative_add;
        private ToolStripMenuItem mi_representative_delete;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem mi_representative_font8;
        private ToolStripMenuItem mi_representative_font9;
        private ToolStripMenuItem mi_representative_font10;
        private ToolStripMenuItem mi_representative_font11;
        private ToolStripMenuItem mi_representative_font12;
        private ToolStripMenuItem mi_usage_delete;
        private ToolStripSeparator fis_mi_separator11;
        /// <summary>
        /// Public like cmsCertificateItem, so other code can reach this menu directly.
        /// </summary>
        public ContextMenuStrip cmsEmpty;
        private Label label17;
        private Label label16;
        private Label label15;
        private Label label14;
        private ComboBox cbCurrency;
        private Label label13;
        private DateTimePicker dtInsuranceDate;
        private Label label21;
        private TextBox tbInsuranceCertificate;
        private Label label22;
        private RichTextBox tbSumText;
        private Button btnPrepareSumText;
        private TextBox tbIngoingCountriesCount;
        private TextBox tbTransitCountriesCount;
        private TextBox tbOutgoingCountriesCount;
        private ToolStripMenuItem fis_mi_renumber;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton btnSim;
        private ToolStripMenuItem mi_holder_edit;
        private DataGridView dgvRepresentatives;
        private TableLayoutPanel tlpRepresentativeHeader;
        private ToolStrip tsRepresentative;
        private ToolStripButton btnAddRepresentative;
        private ToolStripButton btnEditRepresentative;
        private ToolStripButton btnDeleteRepresentative;
        /// <summary>
        /// Each grid gets its own BindingSource, so each keeps its own current position. Moving the
        /// selection in the representatives list does not move the one in usages or countries.
        /// </summary>
        private BindingSource bsRepresentatives;
        private DataGridViewTextBoxColumn ColumnRepresentativeIdx;
        private DataGridViewTextBoxColumn ColumnRepresentativeTitle;
        private DataGridViewTextBoxColumn ColumnRepresentativeAddress;
        private ToolStripButton btnChooseRepresentative;
        private TableLayoutPanel tlpUsageHeader;
        private ToolStrip tsUsage;
        private ToolStripButton btnDeleteUsage;
        private ToolStripButton btnChooseUsage;
        private DataGridView dgvUsages;
        private ToolStripMenuItem mi_representative_edit;
        private BindingSource bsUsages;
        private DataGridViewTextBoxColumn ColumnUsageIdx;
        private DataGridViewTextBoxColumn ColumnUsageTitle;
        private TableLayoutPanel tlpCountry;
        private ToolStrip tsCountry;
        private ToolStripButton btnDeleteCountry;
        private ToolStripButton btnChooseCountry;
        private Label label24;
        private DataGridView dgvCountries;
        private DataGridViewTextBoxColumn ColumnCountryIdx;
        private DataGridViewTextBoxColumn ColumnCountryTitle;
        private DataGridViewTextBoxColumn ColumnCountryCode;
        /// <summary>
        /// The third separate binding source, paired with the countries grid declared just above
        /// it.
        /// </summary>
        private BindingSource bsCountries;
        private ContextMenuStrip cmsCountry;
        private ToolStripMenuItem mi_country_choose;
        private ToolStripMenuItem mi_country_delete;
        private TableLayoutPanel tlpOtherUsage;
        private RichTextBox rtbOtherUsage;
        private Label label23;
        private TableLayoutPanel tlpIssue;
        private Label label19;
        private DateTimePicker dtIssued;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStrip tsItemTable;
        private ToolStripButton btnCheckNumeric;
        private ToolStripButton btnRenumber;
        /// <summary>
        /// A second instance of the same custom provider type, kept separate from m_ErrorProvider
        /// so the two sets of marks are held by different objects.
        /// </summary>
        private JalvaTor.Carnet.Forms.controls.ErrorProvider m_WarningProvider;
        private TableLayoutPanel tlpBelmevelCity;
        private Label lbBelmevelCity;
        private Label label25;

		#region Var
		/// <summary>
		/// Public and mutable, as are currentAction and currentCertificate. Any caller can swap the
		/// manager, action or certificate while the form is alive, and all three start as null
		/// until assigned.
		/// </summary>
		public ICertificateManager currentManager;
        public CertificateListAction currentAction;
        public Certificate currentCertificate;

        /// <summary>
        /// A System.Resources.ResourceManager; it is null until assigned.
        /// </summary>
        private ResourceManager localRm;
        /// <summary>
        /// Holds a reference to another form of the program; it is null until assigned.
        /// </summary>
        private FrmCertificates frmCertificates;
        #endregion

        private ToolStripMenuItem fis_mi_choose_good;
        private ToolStripMenuItem fis_mi_choose_country;
        private ToolStripMenuItem fis_mi_add_good;
        /// <summary>
        /// Pager is a type from the imported program namespaces; the field is null until assigned.
        /// </summary>
        private Pager pagerCertificateItems;

        #region Event Handlers Decl
        /// <summary>
        /// Field-like events are null while nothing is subscribed, so code raising any of these
        /// three must check for null first or it throws NullReferenceException.
        /// </summary>
        public event EditorOpenEventHandler editorOpenedEvent;
		public event EditorCloseEventHandler editorClosedEvent;
		public event CertificateChangedEventHandler certificateChangedEvent;
        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// When disposing is false, this branch is skipped and only base.Dispose runs. The null
			// check covers a form whose container was never created.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			// Called in every case, whether or not the container was disposed, so Form can release
			// its window handle and child controls.
			base.Dispose(disposing);
		}
    }
}
