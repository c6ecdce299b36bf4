/*
 * Lists certificates in a paged, sortable grid with the selected certificate's items below it, and
 * lets the user create, edit, issue, corrupt, delete, return, preview, print and export them to
 * PDF. One CertificateListAction holds the page, sort order, filters, loaded list and selected
 * model. Each handler that changes the list moves that action and then reassigns
 * bsCertificates.DataSource, whose DataSourceChanged handler rebinds the grid and redraws the
 * page-number bar. Selecting a row makes the matching certificate the action's model, binds its
 * items and enables toolbar buttons by its status. Editor and status dialogs report back through
 * CertificateChanged, which reloads the list, and column layout is read from user settings at
 * construction and written back on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using log4net;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.actionForm;
using JalvaTor.Carnet.Forms.editor;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.Forms.printCertificate;
using JalvaTor.Carnet.util.helper;
using JalvaTor.Carnet.util.xml;
using JalvaTor.Framework.action;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.settings;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Carnet.util.exception;

namespace JalvaTor.Carnet.Forms.certificate
{
	public partial class FrmCertificates : Form
	{
		/// <summary>
		/// Static logger shared by all instances; in this class only SaveSettings writes to it.
		/// </summary>
		protected static readonly ILog log = LogManager.GetLogger(typeof(FrmCertificates));
		
		/// <summary>
		/// Page position that btnReturnToList_Click restores into the scroller; it starts at the
		/// first page.
		/// </summary>
		private int PrevSelectPos = 1;

		/// <summary>
		/// Lookup sets behind IsExistOkei and IsExistTnved; membership uses the default ordinal,
		/// case-sensitive string comparison.
		/// </summary>
		private HashSet<string> okeiCache = new HashSet<string>();
        private HashSet<string> tnvedCache = new HashSet<string>();

		/// <summary>
		/// The one list action, also handed to every editor opened from here (see InitShowEditor):
		/// it carries the current page, sort order, filter expressions, the loaded list and the
		/// selected model.
		/// </summary>
		private CertificateListAction currentAction;
		/// <summary>
		/// Column-dialog entries in display order, built by InitColumnVisible and applied back to
		/// the grid by RefreshMainGrid.
		/// </summary>
		private IList<_ColumnVisible> mainGridColumnVisible;
		/// <summary>
		/// Name of the first visible entry of mainGridColumnVisible. Code that sets CurrentCell
		/// uses it because the grid refuses a hidden cell as the current cell, and CellFormatting
		/// paints the status colour into it.
		/// </summary>
		private string firstVisibleColumn;
		
		/// <summary>
		/// The value firstVisibleColumn had when the column dialog was opened, so CellFormatting
		/// can repaint that old column white once another column becomes first.
		/// </summary>
		private string prevVisibleColumn;
		
		protected ICertificateManager currentManager;

		/// <summary>
		/// Layout of both grids for this form, stored in the user's settings under the form's Name.
		/// </summary>
		private FormSettings currentSettings;

		private UserProfile currentUser;
		
		/// <summary>
		/// Page-link layout; rebuilt on each DataSourceChanged from the action's page and page
		/// count.
		/// </summary>
		private PagerStrategy pagerStrategy;
		
		/// <summary>
		/// Resources of this form, read for the texts of the print prompt after issuing.
		/// </summary>
		private ResourceManager localRm;

		/// <summary>
		/// Read-only access to the shared action; the filter handlers at the end of the class go
		/// through it.
		/// </summary>
		public CertificateListAction CurrentAction
		{
			get {
				return currentAction;
			}
		}

		/// <summary>
		/// List that RefreshMainGrid applies; public so code holding this form can read and replace
		/// it.
		/// </summary>
		public IList<_ColumnVisible> MainGridColumnVisible
		{
			get {
				return mainGridColumnVisible;
			}
			set {
				mainGridColumnVisible = value;
			}
		}

		/// <summary>
		/// Construction order matters. The culture is set first so that InitializeComponent's
		/// ApplyResources picks the localized texts. InitForm runs last because it binds to the
		/// controls and to the action created just before it.
		/// </summary>
		public FrmCertificates()
		{			
			SetCultureInfo(Program.appSettings.Culture);
			
            this.InitializeComponent();

            // Replaces the Info background colour that the designer sets on the form.
            this.BackColor = Color.FromArgb(0xff,0xeb,0xe5,0xd9);
			

            try {
            	currentManager = new CertificateManager();
            	currentAction = new CertificateListAction();

            	localRm = new ResourceManager(typeof(FrmCertificates));

            	InitForm();
			} catch (Exception ex) {
				throw ex;
			}
		}
		
		/// <summary>
		/// Loads the current user's settings, sets the page size, binds the first page of
		/// certificates and the selected model's items, then configures the columns. With no
		/// current user it shows an error and returns early, leaving settings, grid setup and the
		/// column list uninitialised.
		/// </summary>
		private void InitForm()
		{
			currentUser = GlobalContextService.GetCurrentUser();

            if (currentUser == null) {
			    ErrorMessage.ShowAndLog("message_error", "error_current_userundefined");
                return;
            }

			// Null for a user with no saved layout for this form; a fresh FormSettings is made
			// then.
			currentSettings = currentUser.UserSettings.GetFormSettings(this.Name);

			if (currentSettings == null) {
				currentSettings = new FormSettings(this.Name);
			}

			// The page size comes from the user's setting and is set before the list is bound, so
			// the first page already has that many rows.
			currentAction.RowCount = currentUser.UserSettings.ItemCountOnPage;
		
			// Assigning DataSource raises bsCertificates_DataSourceChanged, which already draws
			// the pager.
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
			
			Scroller<Certificate> scroller = currentAction.getScroller();
			if (scroller != null) {
				scroller.SelectPos = 1;
				// Here the page count is rounded to the nearest whole number: 45 rows at 20 per
				// page gives 2.25 and so 2. This strategy is replaced on the next
				// DataSourceChanged.
				this.pagerStrategy = new PagerStrategy(scroller.SelectPos,(int)Math.Round((float)scroller.AllRowCount / (float)scroller.RowCount), 3, 3, 3);
			}
			
			this.bsCertificateItems.DataSource = currentAction.getModel().Items;
		
		// InitMainGrid sets the defaults, LoadSettings overrides them with the saved layout, and
		// InitColumnVisible reads the result, so the three must run in this order.
		InitMainGrid();
        	
        	LoadSettings();

        	InitColumnVisible();
		}
		
		private void LoadSettings()
		{
			LoadGridSettings(this.dgvCertificates);
        	LoadGridSettings(this.dgvCertificateItem);
		}
		
		/// <summary>
		/// Applies the saved visibility, width and display position of each column. The whole saved
		/// layout is ignored when its column count differs from the grid's, e.g. 10 saved entries
		/// for an 11-column grid. A saved name that matches no grid column is skipped.
		/// </summary>
		private void LoadGridSettings(DataGridView dataGridView)
		{
			GridSettings gridSetting = currentSettings.GetGridSettings(dataGridView.Name);
			if (gridSetting == null || gridSetting.ColumnSettingsList.Count != dataGridView.Columns.Count) {
				return;
			}
			
			dataGridView.RowHeadersWidth = gridSetting.RowHeadersWidth;
			
			foreach (ColumnSettings columnSettings in gridSetting.ColumnSettingsList) {
				DataGridViewColumn dataGridColumn = dataGridView.Columns[columnSettings.Name];
				if (dataGridColumn == null) {
					continue;
				}
				
				dataGridColumn.Visible = columnSettings.Visible;
				dataGridColumn.Width = columnSettings.Width;
				dataGridColumn.DisplayIndex = columnSettings.DisplayIndex;
			}
		}
		
		/// <summary>
		/// Writes both grid layouts into the form settings and saves the user profile. Only
		/// AppException is caught here; anything else reaches FrmCertificates_FormClosing, which
		/// swallows it.
		/// </summary>
		private void SaveSettings()
		{
			try {
				// The current user is fetched again rather than reusing the field, so the profile
				// saved is whatever the global context holds at closing.
				currentUser = GlobalContextService.GetCurrentUser();
				SaveGridSettings(this.dgvCertificates);
				SaveGridSettings(this.dgvCertificateItem);
				
				currentUser.UserSettings.AddFormSettings(currentSettings);
				
				IUserProfileManager userProfileManager = new UserProfileManager();
				userProfileManager.SaveUserSettings(currentUser);
				
			} catch (AppException e) {
				log.Error("error_saving_userSettings", e);
			}
		}
		
		/// <summary>
		/// Rebuilds the grid's saved column list from scratch. For each column it records name,
		/// visibility, DisplayIndex, position in the Columns collection and width, then stores the
		/// grid entry back into the form settings.
		/// </summary>
		private void SaveGridSettings(DataGridView dataGridView)
		{
			GridSettings gridSettings = currentSettings.GetGridSettings(dataGridView.Name);
			
			if (gridSettings == null) {
				gridSettings = new GridSettings(dataGridView.Name);
			}
			
			gridSettings.RowHeadersWidth = dataGridView.RowHeadersWidth;
			gridSettings.ColumnSettingsList.Clear();
				
			int displayIndex = 0;
			foreach (DataGridViewColumn col in dataGridView.Columns) {
				ColumnSettings columnSettings = new ColumnSettings(col.Name, col.Visible, col.DisplayIndex, displayIndex, col.Width);
				gridSettings.ColumnSettingsList.Add(columnSettings);
				
				displayIndex++;
			}
			currentSettings.AddGridSettings(gridSettings);
		}
		
		/// <summary>
		/// Applies the configured culture name to both culture properties of the UI thread. An
		/// unknown name makes the CultureInfo constructor throw, which aborts construction of the
		/// form.
		/// </summary>
		private void SetCultureInfo(string culture)
		{
			CultureInfo info = new CultureInfo(culture);
			
			Thread.CurrentThread.CurrentCulture = info;
			Thread.CurrentThread.CurrentUICulture = info;
		}
		
		/// <summary>
		/// Builds the dialog list from the grid's current display order, with ties broken by column
		/// name. ColumnId is left out, so the key column cannot be hidden or moved through the
		/// dialog.
		/// </summary>
		private void InitColumnVisible()
		{
			mainGridColumnVisible = new List<_ColumnVisible>();

         	IEnumerable<DataGridViewColumn> dataGridViewColumns = from DataGridViewColumn dgvc in dgvCertificates.Columns
                       orderby dgvc.DisplayIndex ascending, dgvc.Name ascending
                       select dgvc;
         	
         	
			foreach(DataGridViewColumn column in dataGridViewColumns) {
				if (!column.Name.Equals("ColumnId") && !column.Name.Equals("ColumnBelmevelInfo")) {
					mainGridColumnVisible.Add(new _ColumnVisible(column.Name, column.HeaderText, column.Visible));
				}
			}

         	GetMinVisibleColumnIndex();
		}
		
	
		private void InitMainGrid()
		{
			dgvCertificates.RowHeadersWidth = 25;

			this.dgvCertificates.Columns["ColumnId"].DataPropertyName = "Id";
			this.dgvCertificates.Columns["ColumnReferenceNo"].DataPropertyName = "ReferenceNo";
			this.dgvCertificates.Columns["ColumnCurrency"].DataPropertyName = "Currency";
			this.dgvCertificates.Columns["ColumnHolder"].DataPropertyName = "HolderString";
			this.dgvCertificates.Columns["ColumnRepresentative"].DataPropertyName = "RepresentativeString";
			this.dgvCertificates.Columns["ColumnExpiration"].DataPropertyName = "Expiration";
			this.dgvCertificates.Columns["ColumnExpiration"].DefaultCellStyle.Format = "dd.MM.yyyy";
			this.dgvCertificates.Columns["ColumnIssued"].DataPropertyName = "Issued";
			this.dgvCertificates.Columns["ColumnIssued"].DefaultCellStyle.Format = "dd.MM.yyyy";
			this.dgvCertificates.Columns["ColumnExpert"].DataPropertyName = "Expert";
			this.dgvCertificates.Columns["ColumnReturnExpert"].DataPropertyName = "ReturnExpert";
			this.dgvCertificates.Columns["ColumnSumText"].DataPropertyName = "SumTextStr";
			this.dgvCertificates.Columns["ColumnCreated"].DataPropertyName = "CreatedModified";
			this.dgvCertificates.Columns["ColumnCreated"].DefaultCellStyle.Format = "dd.MM.yyyy";
			
			dgvCertificates.ColumnHeadersDefaultCellStyle.Font = new Font(dgvCertificates.Font, FontStyle.Bold);
			
			dgvCertificates.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvCertificates.DefaultCellStyle.Font = new Font(dgvCertificates.DefaultCellStyle.Font.FontFamily, currentUser.UserSettings.GridFontSize);
			
			dgvCertificateItem.RowHeadersWidth = 25;
		}
		
		
		/// <summary>
		/// Despite its name it stores a column name, not an index. First throws
		/// InvalidOperationException when no entry is visible, so at least one column other than
		/// ColumnId has to stay visible.
		/// </summary>
		private void GetMinVisibleColumnIndex()
		{
			var dataGridViewColumns = from column in MainGridColumnVisible
           							where column.Visible
           							select column.ColumnName;

			
			this.firstVisibleColumn =  dataGridViewColumns.First();		
		}
		
		/// <summary>
		/// Rebinds the current page of certificates and the selected model's items; the DataSource
		/// assignment triggers the pager and label update.
		/// </summary>
		public void RefreshGrid()
		{
			this.bsCertificates.Position = 0; // under Mono a kept position past the end of a shorter list throws
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
			this.bsCertificateItems.DataSource = currentAction.getModel().Items;
			dgvCertificateItem.Refresh();
		}
		
		/// <summary>
		/// Selects the row whose ColumnId equals the certificate's Id, or the first row when the
		/// certificate is null, always in the first visible column. Nothing happens on an empty
		/// grid or when no row matches.
		/// </summary>
		private void GoToCurrentRow(Certificate certificate)
		{
			if (this.dgvCertificates.Rows.Count == 0) {
				return;
			}
			
			if (certificate == null) {
				dgvCertificates.CurrentCell = dgvCertificates[firstVisibleColumn, 0];
				return;
			}

			
			// Rows are copied into an array so LINQ can query them; each ColumnId cell value is
			// unboxed as int.
			DataGridViewRow[] rows = new DataGridViewRow[this.dgvCertificates.Rows.Count];
			this.dgvCertificates.Rows.CopyTo(rows, 0);
			
			var gridRows = from row in rows
					where certificate.Id == (int)row.Cells["ColumnId"].Value
					select row.Index;
			
			
			if (gridRows == null || gridRows.Count() ==  0 || gridRows.First() < 0) {
				return;
			}
			dgvCertificates.CurrentCell = dgvCertificates[firstVisibleColumn, gridRows.First()];
		}
		
		
		/// <summary>
		/// Keeps the action's model and the item grid in step with the selected row. The
		/// certificate is looked up by Id in the loaded page, its items are bound below, and the
		/// toolbar is set for its status.
		/// </summary>
		private void dgvCertificates_CurrentCellChanged(object sender, EventArgs e)
		{
				// With no usable current row the model is cleared: the action makes it an empty
				// draft, never null, so its Items can still be bound.
				if (this.dgvCertificates.CurrentRow == null || dgvCertificates.CurrentRow.Index < 0 || this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
					currentAction.setModel(null);
					return;
				}
				
				IList<Certificate> currentList = currentAction.List;
				// ToArray takes a snapshot, so the query does not enumerate the action's list
				// directly.
				var modelFind = from cert in currentList.ToArray()
								where cert.Id == (int)this.dgvCertificates.CurrentRow.Cells["ColumnId"].Value
								select cert;
				
				// A row whose Id is no longer in the list leaves the previous model, items and
				// toolbar in place.
				if (modelFind == null || modelFind.Count() == 0 || modelFind.First() == null)  {
					return;
				}
				
				currentAction.setModel(modelFind.First());
				
				bsCertificateItems.Position = 0; // under Mono a kept position past the end of a shorter list throws
				bsCertificateItems.DataSource = currentAction.GetItems(modelFind.First());
                SetToolBar(currentAction.getModel());
		}

        /// <summary>
        /// Enables edit, issue, corrupt and delete by status: a New certificate can be edited,
        /// issued or deleted, an Issued one only corrupted, and a Corrupt one none of these. Any
        /// other status, such as Canceled, leaves the buttons as they were. The main form's Edit
        /// button is reached by casting MdiParent, so this form must be an MDI child of
        /// FrmMainForm.
        /// </summary>
        private void SetToolBar(Certificate certificate)
        {
            switch (certificate.CertificateStatus)
            {
				case CertificateStatus.New:
				{
					((FrmMainForm)this.MdiParent).btnEdit.Enabled = true;
                    btnEditWe.Enabled = true;
					btnIssued.Enabled = true;
					btnCorrupt.Enabled = false;
					btnDelete.Enabled = true;
					break;
				}
				case CertificateStatus.Issued:
				{
					((FrmMainForm)this.MdiParent).btnEdit.Enabled = false;
                    btnEditWe.Enabled = false;
					btnIssued.Enabled = false;
					btnCorrupt.Enabled = true;
					btnDelete.Enabled = false;
					break;
				}
				case CertificateStatus.Corrupt:
				{
					((FrmMainForm)this.MdiParent).btnEdit.Enabled = false;
                    btnEditWe.Enabled = false;
					btnIssued.Enabled = false;
					btnCorrupt.Enabled = false;
					btnDelete.Enabled = false;
					break;
				}
            }
        }
		
		
		

		/// <summary>
		/// The window is maximized here and again in Shown.
		/// </summary>
		void FrmCertificates_Load(object sender, EventArgs e)
		{
		    WindowState = FormWindowState.Maximized;
		    UpdateReferenceCache();
		}
		
		void FrmCertificates_Shown(object sender, EventArgs e)
		{
		    WindowState = FormWindowState.Maximized;
		}

		
		/// <summary>
		/// Records the current first column before the dialog opens, so CellFormatting can clear
		/// the old first column if RefreshMainGrid later picks a different one.
		/// </summary>
		public void btnColumnVisible_Click(object sender, EventArgs e)
		{
			prevVisibleColumn = firstVisibleColumn;
			
			FrmColumnVisible frmColumnVisible = new FrmColumnVisible(this);
			frmColumnVisible.ShowDialog(this);
			
		}
		
		/// <summary>
		/// Applies mainGridColumnVisible to the grid. List position becomes DisplayIndex 0, 1, 2
		/// and so on, visibility is copied, the first visible column is recomputed, and the grid is
		/// repainted.
		/// </summary>
		internal void RefreshMainGrid()
		{
			int displayIndex = 0;
			foreach (_ColumnVisible column in mainGridColumnVisible) {
				dgvCertificates.Columns[column.ColumnName].DisplayIndex = displayIndex;
				dgvCertificates.Columns[column.ColumnName].Visible = column.Visible;
				displayIndex++;
			}
			
			GetMinVisibleColumnIndex();
			
			this.dgvCertificates.Refresh();
			dgvCertificates.Update();
		}
		
		/// <summary>
		/// Opens the search dialog owned by this form; when it raises FindCertificates,
		/// OnFindCertificates reruns the search and rebinds. Exceptions thrown while the dialog
		/// runs are shown and logged instead of propagating.
		/// </summary>
		internal void ShowSearchForm()
		{
			FrmSearch frmSearch = new FrmSearch();
			frmSearch.FindCertificates += OnFindCertificates;
			frmSearch.Owner = this;
			try
			{
				frmSearch.ShowDialog();
			} 
			catch (Exception ex)
			{
				ErrorMessage.ShowAndLog("message_error", "system_error", ex);
			}
		}

        private void btnNewCertificate_Click(object sender, EventArgs e)
        {
            this.btnNewWe_Click(sender, e);
        }

		/// <summary>
		/// Applies the same status rules as SetToolBar to the context menu. Return is enabled only
		/// for an Issued certificate with no Returned value, and the New and Template items are
		/// never disabled here.
		/// </summary>
		private void InitContextMenu(Certificate certificate) 
		{
		    switch (certificate.CertificateStatus) 
		    {
                case CertificateStatus.New:
		        {
                    this.contextMenuissueToolStripMenuItem.Enabled = true;
                    this.contextMenucorruptToolStripMenuItem.Enabled = false;
                    this.contextMenudeleteToolStripMenuItem.Enabled = true;
                    this.mi_return.Enabled = false;
                    break;
		        }
                case CertificateStatus.Issued:
		        {
                    this.contextMenuissueToolStripMenuItem.Enabled = false;
                    this.contextMenucorruptToolStripMenuItem.Enabled = true;
                    this.contextMenudeleteToolStripMenuItem.Enabled = false;
					this.mi_return.Enabled = certificate.Returned == null;
                    break;
		        }
                case CertificateStatus.Corrupt:
		        {
                    this.contextMenuissueToolStripMenuItem.Enabled = false;
                    this.contextMenucorruptToolStripMenuItem.Enabled = false;
                    this.contextMenudeleteToolStripMenuItem.Enabled = false;
					this.mi_return.Enabled = false;
                    break;
		        }
		    }
		}

		void contextMenunewToolStripMenuItem_Click(object sender, EventArgs e)
		{
            btnNewCertificate_Click(sender, e);
		}
		
		void contextMenutemplateToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// A free reference number in the workstation's range must exist before a new
			// certificate is made from a template.
			if (!CheckReferenceNr()) {
				return;
			}
			
			if (dgvCertificates.CurrentRow == null || dgvCertificates.CurrentRow.Index < 0 || dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

			// Builds an unsaved copy of the selected certificate for the configured issuing
			// country; null means nothing could be built, and no editor opens.
			Certificate  certificateTemplate = currentAction.GetNewModelByTemplate((int)dgvCertificates.CurrentRow.Cells["ColumnId"].Value, Program.appSettings.CountryIssued);
			if (certificateTemplate == null) {
			    return;
			}

			try {
				FrmEditor frmCertificateEditor = new FrmEditor(ActionType.ADD, certificateTemplate, this);
				InitShowEditor(frmCertificateEditor);
			} catch (Exception exc) {
                ErrorMessage.ShowAndLog("error_cant_open_editor", exc);
			}
		}


		/// <summary>
		/// Issues the selected certificate: reloads it from its XML, validates it, asks for
		/// confirmation in an ActionForm, and on OK offers to print it. An
		/// AppValidateWarningException or AppValidateException is shown with the certificate Id and
		/// ends the handler.
		/// </summary>
		void contextMenuissueToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (dgvCertificates.CurrentRow == null || dgvCertificates.CurrentRow.Index < 0  || dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}
			
            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            Certificate currentCertificate = currentAction.getModel();

			
			if (currentCertificate == null) {
				return;
			}

			try {
				// The certificate is replaced by the one rebuilt from its XML for the current Arm
				// before validation.
				currentCertificate = this.GetCertificateFromXml(currentCertificate, GlobalContextService.GetCurrentArm());
				currentAction.ValidateBeforeIssue(currentCertificate);
			} catch (AppValidateWarningException ae) {
				ErrorMessage.ShowCertificateInvalid("message_error", ae.Message, currentCertificate.Id, this);
				return;
			} catch (AppSyncValidateException ae) {
				ErrorMessage.ShowCertificateInvalid("message_error", ae.GetErrorDescription(), currentCertificate.Id, this);
			}
			catch (AppValidateException ae) {
				ErrorMessage.ShowCertificateInvalid("message_error", ae.Message, currentCertificate.Id, this);
				return;
			}
			
			
			// The ActionForm's CertificateChanged is wired to OnCertificateChanged, so a completed
			// status change reloads the list.
			ActionForm frmActionForm = new ActionForm(currentCertificate, CertificateStatus.Issued, this.currentUser);
			InitShowActionForm(frmActionForm);
			DialogResult result = frmActionForm.ShowDialog();
			
			if (result == DialogResult.OK) {
				PrintIssuedCertificate(currentCertificate);
			}
		}
		
		/// <summary>
		/// Asks Yes/No with a prompt made of a resource text, the reference number and " ?"; only
		/// Yes opens the print form for that certificate.
		/// </summary>
		private void PrintIssuedCertificate(Certificate certificate)
		{
			if (certificate == null) {
				return;
			}
			
			string message = localRm.GetString("warning_attantionmessage_issued") + certificate.ReferenceNo + " ?";
			DialogResult resultPrint = MessageBox.Show(message, localRm.GetString("message_warning"), MessageBoxButtons.YesNo);
			
			if (resultPrint == DialogResult.No) {
				return;
			}
			
			FrmPrintCertificate frmPrint = new FrmPrintCertificate(certificate, GlobalContextService.GetCurrentUser());
			frmPrint.Owner = this;
			frmPrint.ShowDialog();
		}
		

		
		/// <summary>
		/// Marks the selected certificate as Canceled through an ActionForm. On OK it raises
		/// SyncCertificate, in addition to the list reload wired by InitShowActionForm.
		/// </summary>
		void contextMenucancelToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (dgvCertificates.CurrentRow == null || dgvCertificates.CurrentRow.Index < 0 || dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

			this.currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);	
			if (currentAction.getModel() == null) {
				return;
			}

			ActionForm frmActionForm = new ActionForm(currentAction.getModel(), CertificateStatus.Canceled, this.currentUser);
			InitShowActionForm(frmActionForm);
			
			DialogResult result = frmActionForm.ShowDialog();
			
			if (result == DialogResult.OK) {
				OnSyncCertificate();
			}
		}
		
		/// <summary>
		/// Marks the selected certificate as Corrupt. The XML reload reports an unreadable
		/// certificate before the ActionForm opens, and no issue validation is run.
		/// </summary>
		void contextMenucorruptToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (dgvCertificates.CurrentRow == null || dgvCertificates.CurrentRow.Index < 0 || dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

            this.currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);	
			Certificate currentCertificate = currentAction.getModel();
			
			if (currentCertificate == null) {
				return;
			}
			
			try {
				currentCertificate = this.GetCertificateFromXml(currentCertificate, GlobalContextService.GetCurrentArm());
			} catch (AppValidateWarningException ae) {
				ErrorMessage.ShowCertificateInvalid("message_error", ae.Message, currentCertificate.Id, this);
				return;
			} catch (AppSyncValidateException ae) {
				ErrorMessage.ShowCertificateInvalid("message_error", ae.GetErrorDescription(), currentCertificate.Id, this);
			}
			catch (AppValidateException ae) {
				ErrorMessage.ShowCertificateInvalid("message_error", ae.Message, currentCertificate.Id, this);
				return;
			}
			

			ActionForm frmActionForm = new ActionForm(currentAction.getModel(), CertificateStatus.Corrupt, this.currentUser);
			InitShowActionForm(frmActionForm);
			DialogResult result = frmActionForm.ShowDialog();
		}
		
		
		/// <summary>
		/// Deletes the selected certificate through the manager. A failure is shown and logged, and
		/// the list is reloaded either way.
		/// </summary>
		void contextMenudeleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
            if (dgvCertificates.CurrentRow == null || dgvCertificates.CurrentRow.Index < 0 || dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

			currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
			Certificate certificateForDelete = currentAction.getModel();
			if (certificateForDelete == null) {
				return;
			}
			
			try {
				currentManager.DeleteCertificate(certificateForDelete);
			} catch (AppException ex) {
                ErrorMessage.ShowAndLog("message_error", ex.Message, ex);
			} catch (Exception ex) {
                ErrorMessage.ShowAndLog("message_error", "system_error", ex);
			}

			// Reloading also moves the selection to the first row, since the deleted row is gone.
			OnCertificateChanged(this, new EventArgs());
		}

		/// <summary>
		/// Opens the editor on a new empty model after checking that a reference number is free.
		/// </summary>
		void btnNewWe_Click(object sender, EventArgs e)
		{
			if (!CheckReferenceNr()) {
				return;
			}
			
			try {
				FrmEditor frmCertificateEditor = new FrmEditor(ActionType.ADD, currentAction.GetNewModel(), this);
				InitShowEditor(frmCertificateEditor);
			} catch (Exception exc) {
                ErrorMessage.ShowAndLog("message_error", exc);
			}
			
		}
		
		/// <summary>
		/// Previews the selected certificate: reloads it from XML, checks each item for errors,
		/// prepares the copy template and shows it. EmulateModalFormStart and EmulateModalFormEnd
		/// bracket the preview, and the finally block raises End even when preparing fails.
		/// </summary>
		public void btnViewWe_Click(object sender, EventArgs e)
		{
			if (dgvCertificates.CurrentRow == null) {
				return;
			}
			
			if (dgvCertificates.CurrentRow.Index < 0) {
				return;
			}

			if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

			currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
			if (currentAction.getModel() == null) {
				return;
			}
			
			OnEmulateModalFormStart();
			
			try {
				Certificate certificateForPrint = currentAction.getModel();
				certificateForPrint = this.GetCertificateFromXml(certificateForPrint, GlobalContextService.GetCurrentArm());

				foreach (var certificateItem in certificateForPrint.Items)
				{
					// ValidateOnlyErrors runs on every item; an exception from it lands in the
					// catch below and shows error_cant_preview.
					certificateItem.ValidateOnlyErrors();
				}

				var report = this.PrepareCertificatePrint(certificateForPrint);
				report.ShowPrepared();
				report.Dispose();
				
			} catch (Exception ex) {
                ErrorMessage.ShowAndLog("error_cant_preview", ex);
			} finally {
				OnEmulateModalFormEnd();
			}
		}


		/// <summary>
		/// Any mouse button, including the right one before the context menu opens, makes the
		/// clicked row current, so menu actions apply to it. Header clicks have row index -1 and
		/// are ignored.
		/// </summary>
		void dgvCertificates_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex < 0) {
				return;
			}
			
			this.dgvCertificates.Rows[e.RowIndex].Selected = true;
			this.dgvCertificates.CurrentCell = this.dgvCertificates[firstVisibleColumn, e.RowIndex];
		}
		
		/// <summary>
		/// Opens the editor for a New certificate. The reference range is checked first, and only
		/// an exception from that check stops the edit: a ReferenceNrGenerateException gives a
		/// warning, anything else an error.
		/// </summary>
		public void btnEditWe_Click(object sender, EventArgs e)
		{
		    try
		    {
		        Arm arm = GlobalContextService.GetCurrentArm();
		        currentAction.IsFreeReferenceNrInRange(arm, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));
			}
			catch (ReferenceNrGenerateException ae)
			{
				ErrorMessage.Show("message_warning", ae.Message);
				return;
			}
			catch (AppException exc)
            {
                ErrorMessage.ShowAndLog("message_error", exc.Message, exc);
				return;
			}
			catch (Exception exc)
			{
                ErrorMessage.ShowAndLog("message_error", "system_error", exc);
				return;
			}
			
			if (dgvCertificates.CurrentRow == null) {
				return;
			}
			
			if (dgvCertificates.CurrentRow.Index < 0) {
				return;
			}

			if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

			currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
			if (currentAction.getModel() == null) {
				return;
			}
			
			// Issued, Corrupt and other statuses are not edited; the handler returns without a
			// message.
			if (!currentAction.getModel().CertificateStatus.Equals(CertificateStatus.New)) {
				return;
			}
			
			try {
				Certificate certificateForEdit = currentAction.getModel();
				certificateForEdit = this.GetCertificateFromXml(certificateForEdit, GlobalContextService.GetCurrentArm());
				
				FrmEditor frmCertificateEditor = new FrmEditor(ActionType.EDIT, certificateForEdit, this);
				InitShowEditor(frmCertificateEditor);
			} catch (Exception exc) {
				ErrorMessage.ShowAndLog("error_cant_open_editor", exc);
			}
		}
		
		/// <summary>
		/// Colours each row's cell in the first visible column with the certificate's GetColor.
		/// After a column change, e.g. ColumnReferenceNo was first and is hidden so ColumnCurrency
		/// becomes first, the old column's cells are painted white again. Nothing is painted before
		/// InitColumnVisible has set firstVisibleColumn.
		/// </summary>
		private void dgvCertificates_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (string.IsNullOrEmpty(firstVisibleColumn)) {
				return;
			}

			this.dgvCertificates.Rows[e.RowIndex].Cells[firstVisibleColumn].Style.BackColor = ((Certificate)dgvCertificates.Rows[e.RowIndex].DataBoundItem).GetColor();
			
			if (string.IsNullOrEmpty(prevVisibleColumn) || prevVisibleColumn.Equals(firstVisibleColumn)) {
				return;
			}
			
			this.dgvCertificates.Rows[e.RowIndex].Cells[prevVisibleColumn].Style.BackColor = Color.White;
		}
		
		
		/// <summary>
		/// Sorts through the action rather than the grid. The column's Tag, when it is a non-empty
		/// string, names the sort field; otherwise its DataPropertyName does, so ColumnHolder sorts
		/// by HolderString. The action reloads in the new order, and the glyph shows ascending
		/// unless the sort field reports descending.
		/// </summary>
		void dgvCertificates_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridViewColumn column = this.dgvCertificates.Columns[e.ColumnIndex];
			
			
			string fieldName;
			if (column.Tag != null && !string.IsNullOrEmpty((string)column.Tag)) {
				fieldName = (string)column.Tag;
			} else {
				fieldName = column.DataPropertyName;
			}
			
			// A column with no bound property and no Tag cannot be sorted.
			if (string.IsNullOrEmpty(fieldName)) {
				return;
			}
			
			currentAction.sort(fieldName);
			
			RefreshGrid();
		
			column.HeaderCell.SortGlyphDirection = currentAction.getSortField(fieldName) == null || currentAction.getSortField(fieldName).isAsc() ? SortOrder.Ascending : SortOrder.Descending;
			
			this.dgvCertificates.Refresh();
		}
		
		
		/// <summary>
		/// Double-click edits a New certificate and previews any other; both handlers look up the
		/// row again themselves.
		/// </summary>
		void dgvCertificates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (dgvCertificates.CurrentRow == null) {
				return;
			}

			currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            if (currentAction.getModel() == null) {
                return;
            }
			
			if (currentAction.getModel().CertificateStatus == CertificateStatus.New) {
				btnEditWe_Click(sender, new EventArgs());
			} else {
				btnViewWe_Click(sender, new EventArgs());
			}
			
		}
		
		void btnTemplate_Click(object sender, EventArgs e)
		{
			contextMenutemplateToolStripMenuItem_Click(sender , new EventArgs());
		}
		
		void btnIssued_Click(object sender, EventArgs e)
		{
			contextMenuissueToolStripMenuItem_Click(sender , new EventArgs());
		}
		
		void btnCancel_Click(object sender, EventArgs e)
		{
			contextMenucancelToolStripMenuItem_Click(sender , new EventArgs());
		}
		
		void btnCorrupt_Click(object sender, EventArgs e)
		{
			contextMenucorruptToolStripMenuItem_Click(sender , new EventArgs());
		}
		
		void btnDelete_Click(object sender, EventArgs e)
		{
			contextMenudeleteToolStripMenuItem_Click(sender , new EventArgs());
		}
		
		/// <summary>
		/// Enables the menu only on a real certificate row, then loads that certificate through
		/// CertificateManager.Instance and sets the items by its status.
		/// </summary>
		void contextMenuCertificate_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
			if (dgvCertificates.CurrentRow == null || dgvCertificates.CurrentRow.Index < 0 || dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				contextMenuCertificate.Enabled = false;
				return;
			}
			
			contextMenuCertificate.Enabled = true;
			currentAction.setModel(CertificateManager.Instance.findModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value));
			InitContextMenu(this.currentAction.getModel());
		}
		
		void FrmCertificates_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Under Mono, Application.Exit raises FormClosing once more after the form is disposed,
			// when the grids have no columns left: the layout saved the first time is kept.
			if (IsDisposed) {
				return;
			}
			// Any error while saving the layout is ignored, so closing always proceeds.
			try {
				SaveSettings();
			} catch (Exception) {}
		}
		
		/// <summary>
		/// Runs after every DataSource assignment on bsCertificates: resets the bindings, rebinds
		/// and repaints the grid, then refreshes the row-range label and the page links. The page
		/// and filter handlers rely on this and only move the action before assigning.
		/// </summary>
		void bsCertificates_DataSourceChanged(object sender, EventArgs e)
		{
			bsCertificates.ResetBindings(false);
		    dgvCertificates.DataSource = bsCertificates;
		    dgvCertificates.Invalidate();
		    dgvCertificates.Update();

			UpdateScrollerLayer();
			UpdatePageLayer(currentAction.getScroller());
		}
		
		/// <summary>
		/// Rebuilds the page-number bar. From left to right, tlpPager's columns hold the first and
		/// previous links, left block, left separator, middle block, right separator, right block,
		/// next and last links, the return button and the info label. Columns 2 to 6 are resized to
		/// their content, and nothing changes without a scroller or with a page size of zero.
		/// </summary>
		private void UpdatePageLayer(Scroller<Certificate> scroller)
		{
			if (scroller == null || scroller.RowCount == 0) {
				return;
			}
			
			this.pagerStrategy = new PagerStrategy(currentAction.getPage(), currentAction.getPageAmount(), 3, 3 ,3);

			// The first and previous links need an earlier page, the next and last links a later
			// one.
			this.linkFirstPage.Enabled = scroller.hasPrev();
			this.linkPrevPage.Enabled = scroller.hasPrev();
			this.linkNextPage.Enabled = scroller.hasNext();
			this.linkLastPage.Enabled = scroller.hasNext();
			
		    int setColPos = 0;
		    
		    // The last redraw's links and separators are disposed, freeing their handles.
		    foreach (Control block in new Control[] { tlpLeftBlock, tlpLeftSeparator, tlpMiddleBlock, tlpRightSeparator, tlpRightBlock })
		    	foreach (Control link in block.Controls.Cast<Control>().ToArray()) link.Dispose();
		    this.tlpLeftBlock.ColumnStyles.Clear();
		    this.tlpLeftBlock.Controls.Clear();
		    // The left block shows the first getLeftSize pages; index i is page i+1.
		    this.tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();
		    
		    for (int i = 0; i < pagerStrategy.getLeftSize(); i++) {
		    	this.tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
		    	LinkLabel linkLabelPageNumber = null;
		    	int currentPage = currentAction.getPage();
		    	// The current page's link is created disabled, with a 3D border, so it cannot be
		    	// clicked.
		    	if (currentPage == i+1) {
		    		linkLabelPageNumber = CreateLinkPageNumber(i, false);
		    	} else {
		    		linkLabelPageNumber = CreateLinkPageNumber(i, true);	
		    	}
		    	
		    	this.tlpLeftBlock.Controls.Add(linkLabelPageNumber, setColPos, 0);
		    	setColPos++;
		    }
		    
		    this.tlpPager.ColumnStyles[2].SizeType = SizeType.Absolute;
		    // Each link takes 50 pixels plus 1: three links give 153, and none gives 0 and
		    // collapses the column.
		    this.tlpPager.ColumnStyles[2].Width = tlpLeftBlock.Controls.Count * 50 + tlpLeftBlock.Controls.Count;
		    
    	    this.tlpLeftSeparator.ColumnStyles.Clear();
    	    this.tlpLeftSeparator.Controls.Clear();
		    // A disabled "..." is added only when the strategy reports a gap before the middle
		    // block.
		    if (pagerStrategy.hasLeftSeparator()) {
		    	this.tlpLeftSeparator.ColumnCount = 1;
		    	this.tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
		    	this.tlpLeftSeparator.Controls.Add(this.CreatePageNumberSeparator(), 0, 0);
		    }
		    
		    this.tlpPager.ColumnStyles[3].SizeType = SizeType.Absolute;
		    this.tlpPager.ColumnStyles[3].Width = tlpLeftSeparator.Controls.Count * 50 + tlpLeftSeparator.Controls.Count;


    	    this.tlpMiddleBlock.ColumnStyles.Clear();
    	    this.tlpMiddleBlock.Controls.Clear();
    	    this.tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();
		    setColPos = 0;
    	    // Middle links start at the zero-based index getFirstNumberPageInMiddle and run for
    	    // getMiddleSize pages.
    	    for (int i = pagerStrategy.getFirstNumberPageInMiddle(); i < pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle(); i++) {
    	    	this.tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
    	    	
    	    	LinkLabel linkLabelPageNumber = null;
    	    	if (currentAction.getPage() == i+1) {
    	    		linkLabelPageNumber = CreateLinkPageNumber(i, false);
    	    	} else {
    	    		linkLabelPageNumber = CreateLinkPageNumber(i, true);	
    	    	}
    	    	
    	    	this.tlpMiddleBlock.Controls.Add(linkLabelPageNumber, setColPos, 0);
		    	setColPos++;
    	    }
    	    
		    this.tlpPager.ColumnStyles[4].SizeType = SizeType.Absolute;
		    this.tlpPager.ColumnStyles[4].Width = tlpMiddleBlock.Controls.Count * 50 + tlpMiddleBlock.Controls.Count;
    	    
    	    
    	    this.tlpRightSeparator.ColumnStyles.Clear();
    	    this.tlpRightSeparator.Controls.Clear();
		    if (pagerStrategy.hasRightSeparator()) {
		    	this.tlpRightSeparator.ColumnCount = 1;
		    	this.tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
		    	this.tlpRightSeparator.Controls.Add(this.CreatePageNumberSeparator(), 0, 0);
		    }
		    
		    this.tlpPager.ColumnStyles[5].SizeType = SizeType.Absolute;
		    this.tlpPager.ColumnStyles[5].Width = this.tlpRightSeparator.Controls.Count * 50 + this.tlpRightSeparator.Controls.Count;
    	    

    	    this.tlpRightBlock.ColumnStyles.Clear();
    	    this.tlpRightBlock.Controls.Clear();
    	    this.tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
		    setColPos = 0;
    	    // Right links run from getFirstNumberPageInRight up to the last page, whose index is
    	    // getPageTotal minus 1.
    	    for (int i = pagerStrategy.getFirstNumberPageInRight(); i < pagerStrategy.getPageTotal(); i++) {
    	    	this.tlpRightBlock.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50));
    	    	LinkLabel linkLabelPageNumber = null;
    	    	int currentPage = currentAction.getPage();
    	    	if (currentPage == i+1) {
    	    		linkLabelPageNumber = CreateLinkPageNumber(i, false);
    	    	} else {
    	    		linkLabelPageNumber = CreateLinkPageNumber(i, true);	
    	    	}
    	    	
    	    	this.tlpRightBlock.Controls.Add(linkLabelPageNumber, setColPos, 0);
		    	setColPos++;
    	    }

		    this.tlpPager.ColumnStyles[6].SizeType = SizeType.Absolute;
		    this.tlpPager.ColumnStyles[6].Width = tlpRightBlock.Controls.Count * 50 + tlpRightBlock.Controls.Count;
		}
		
		/// <summary>
		/// Disabled "..." label marking a gap in the page numbers; it has no Tag and no click
		/// handler.
		/// </summary>
		private Control CreatePageNumberSeparator()
		{
			LinkLabel linkLabel = new LinkLabel();
			linkLabel.Text = "...";
			linkLabel.Dock = DockStyle.Fill;
			linkLabel.Font = new Font(linkLabel.Font.FontFamily, 10, FontStyle.Bold);
			linkLabel.LinkColor = Color.Black;
			linkLabel.TextAlign = ContentAlignment.MiddleCenter;
			linkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
			linkLabel.Enabled = false;
			
			return linkLabel;
		}
		
		/// <summary>
		/// Builds a link for the zero-based page index pageNumber. The text is the one-based number
		/// padded to three digits, so index 0 shows 001 and index 11 shows 012, while page 1000 or
		/// later shows all its digits. Tag holds the one-based number for
		/// linkPageNumber_LinkClicked.
		/// </summary>
		private LinkLabel CreateLinkPageNumber(int pageNumber, bool active)
		{
			LinkLabel linkLabel = new LinkLabel();
			linkLabel.Text = (pageNumber+1).ToString("000");
			linkLabel.Dock = DockStyle.Fill;
			linkLabel.Font = new Font(linkLabel.Font.FontFamily, 10, FontStyle.Bold);
			linkLabel.LinkColor = Color.Black;
			linkLabel.TextAlign = ContentAlignment.MiddleCenter;
			linkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
			linkLabel.Tag = pageNumber+1;
			linkLabel.LinkClicked += linkPageNumber_LinkClicked;
			linkLabel.Enabled = active;
			
			if (!active) {
				linkLabel.BorderStyle = BorderStyle.Fixed3D;
			} else {
				linkLabel.BorderStyle = BorderStyle.FixedSingle;
			}

			return linkLabel;
		}
		
		/// <summary>
		/// Jumps to the one-based page in the link's Tag; the DataSource assignment then redraws
		/// the grid and the pager.
		/// </summary>
		private void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			if (((LinkLabel)sender).Tag == null) {
				return;
			}
			
			int pageNumber = (int)((LinkLabel)sender).Tag;
			
			currentAction.setPage(pageNumber);
			this.bsCertificates.Position = 0; // under Mono a kept position past the end of a shorter list throws
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
		}
		
		/// <summary>
		/// Shows the range on the page and the total. For example, getFirst 20, getLast 40 and 137
		/// rows give "21 .. 40 из 137"; getFirst is zero-based, hence the +1.
		/// </summary>
		private void UpdateScrollerLayer()
		{
			lbPagesInfo.Text = (currentAction.getFirst() + 1) + " .. " + currentAction.getLast() + " из " + currentAction.getAllRowCount();
		}
		
		/// <summary>
		/// Each paging link moves the action's page and keeps the scroller's SelectPos in step with
		/// it before rebinding.
		/// </summary>
		void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			currentAction.first();
			currentAction.getScroller().SelectPos = 1;
			this.bsCertificates.Position = 0; // under Mono a kept position past the end of a shorter list throws
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
		}
		

		void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			currentAction.prev();
			currentAction.getScroller().SelectPos -= 1;
			this.bsCertificates.Position = 0; // under Mono a kept position past the end of a shorter list throws
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
		}

		void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			currentAction.next();
			currentAction.getScroller().SelectPos += 1;
			this.bsCertificates.Position = 0; // under Mono a kept position past the end of a shorter list throws
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
		}
		
		void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			currentAction.last();
			// The last page number rounds up: 45 rows at 20 per page gives 2.25, so page 3.
			currentAction.getScroller().SelectPos = (int)Math.Ceiling((float)currentAction.getScroller().AllRowCount/(float)currentAction.getScroller().RowCount);
			this.bsCertificates.Position = 0; // under Mono a kept position past the end of a shorter list throws
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
		}


		
		/// <summary>
		/// The button toggles on each click. When checked, the Expert expression is set to the
		/// current user's login; when unchecked, that expression is cleared. Either way the search
		/// reruns and the view returns to page 1.
		/// </summary>
		void btnFilter_Click(object sender, EventArgs e)
		{
			if (btnFilter.Checked) {
				this.currentAction.getExpression("Expert").ExpValue = currentUser.Login;
			} else {
				this.currentAction.getExpression("Expert").ExpValue = null;
			}
			
			currentAction.find();
			
			currentAction.getScroller().SelectPos = 1;
			
			this.bsCertificates.Position = 0; // under Mono a kept position past the end of a shorter list throws
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
		}
		
		/// <summary>
		/// Reloads the list, restores the page position from PrevSelectPos and hides the button.
		/// </summary>
		void btnReturnToList_Click(object sender, EventArgs e)
		{
			currentAction.refresh();
			currentAction.getScroller().SelectPos = PrevSelectPos;
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
			this.btnReturnToList.Visible = false;
		}
		
		/// <summary>
		/// Reruns the search with the action's current filters and rebinds both grids; the search
		/// dialog and the filter menu items call it.
		/// </summary>
		void OnFindCertificates(object sender, EventArgs e)
		{
			currentAction.find();
			this.bsCertificates.Position = 0; // under Mono a kept position past the end of a shorter list throws
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
			this.bsCertificateItems.DataSource = currentAction.getModel().Items;
			
			dgvCertificateItem.Refresh();
		}

		/// <summary>
		/// Opens the print form for the selected certificate after reloading it from XML; unlike
		/// the preview, this handler does not catch exceptions from the reload.
		/// </summary>
		public void btnPrint_Click(object sender, System.EventArgs e)
		{
			if (dgvCertificates.CurrentRow == null) {
				return;
			}
			
			if (dgvCertificates.CurrentRow.Index < 0) {
				return;
			}

			if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

			currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
			if (currentAction.getModel() == null) {
				return;
			}
			
			Certificate certificateForPrint = currentAction.getModel();
			certificateForPrint = this.GetCertificateFromXml(certificateForPrint, GlobalContextService.GetCurrentArm());
			
			new FrmPrintCertificate(certificateForPrint, GlobalContextService.GetCurrentUser())
			{
				Owner = this
			}.ShowDialog();
		}
		
		/// <summary>
		/// Returns the full path of the named template when it sits in the executable's folder,
		/// otherwise an empty string.
		/// </summary>
		private string checkPrintFormTemplate(string template)
		{
            //попробуем найти файл в той же папке где и exe
            FileInfo printFormFile = new FileInfo(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + template);
            if (!printFormFile.Exists) {
                return string.Empty;
            }
            return printFormFile.FullName;
		}
		
	
		void toPdfToolStripMenuItem_Click(object sender, EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Start is raised when a preview or the WYSIWYG editor opens, End when it closes; with no
		/// subscriber the On methods do nothing.
		/// </summary>
		public event EmulateModalFormStartEventHandler EmulateModalFormStart;
		
		public event EmulateModalFormEndEventHandler EmulateModalFormEnd;
		
		public	delegate void EmulateModalFormStartEventHandler(object sender, EventArgs e);
		public virtual void OnEmulateModalFormStart() 
		{
			if (EmulateModalFormStart != null) {
				EmulateModalFormStart(this, new EventArgs());
			}
		}
		
		public	delegate void EmulateModalFormEndEventHandler(object sender, EventArgs e);
		public virtual void OnEmulateModalFormEnd() 
		{
			if (EmulateModalFormEnd != null) {
				EmulateModalFormEnd(this, new EventArgs());
			}
		}

		/// <summary>
		/// The toolbar stays disabled until OnWysiwygEditorClose, so no toolbar action starts while
		/// the editor is open.
		/// </summary>
		public void OnWysiwygEditorOpen(object sender, EventArgs e)
		{
			this.toolStrip1.Enabled = false;
			
			this.OnEmulateModalFormStart();
		}

		public void OnWysiwygEditorClose(object sender, EventArgs e)
		{
			this.toolStrip1.Enabled = true;

			this.OnEmulateModalFormEnd();
		}
		
		
		/// <summary>
		/// Every editor and action dialog subscribes to this handler. It reloads the default list
		/// and, when rows exist, makes the first row current, which through CurrentCellChanged also
		/// reloads the items and the toolbar.
		/// </summary>
		public void OnCertificateChanged(object sender, EventArgs e)
		{
			GetAllCertificateList();

			if (this.dgvCertificates.Rows.Count > 0)
			{
				this.dgvCertificates.CurrentCell = this.dgvCertificates[firstVisibleColumn, 0];
			}

		}

		/// <summary>
		/// The dialog is owned by this form and reloads the list on CertificateChanged.
		/// </summary>
		private void InitShowActionForm(ActionForm frmAction)
		{
			frmAction.Owner = this;
			frmAction.CertificateChanged += OnCertificateChanged;
		}
		

		/// <summary>
		/// Reruns the action's default search and rebinds both grids.
		/// </summary>
		public void GetAllCertificateList()
		{
			currentAction.defaultFind();
			this.RefreshGrid();
		}
		
		/// <summary>
		/// Returns whether the action finds a free reference number in the range from
		/// ArmSettingsHelper. A missing current Arm or any exception gives false after a message,
		/// and a ReferenceNrGenerateException is shown as a warning.
		/// </summary>
		private bool CheckReferenceNr() 
		{
			Arm arm = GlobalContextService.GetCurrentArm();
			if (arm == null) {
				ErrorMessage.Show("message_error", "error_current_armundefined");
				return false;
			}
			
			bool result;
			try 
			{
				result = this.currentAction.IsFreeReferenceNrInRange(arm, ArmSettingsHelper.ReferenceNrStart, ArmSettingsHelper.ReferenceNrEnd);
			} 
			catch (ReferenceNrGenerateException rnge) {
                ErrorMessage.ShowAndLog("message_warning", rnge.Message, rnge);
				return false;
			}
			catch (AppException ae) {
                ErrorMessage.ShowAndLog(ae.Message, ae);
				return false;
			}
			catch(Exception e) {
                ErrorMessage.ShowAndLog("error_check_free_referencenr", e);
				return false;
			}
			
			
			return result;
		}
		
		


		
		public event SyncCertificateEventHandler SyncCertificate;
		
		public	delegate void SyncCertificateEventHandler(object sender, EventArgs e);
		/// <summary>
		/// Raised after a confirmed cancellation; nothing happens without subscribers.
		/// </summary>
		public virtual void OnSyncCertificate() 
		{
			if (SyncCertificate != null) {
				SyncCertificate(this, new EventArgs());
			}
		}
		
		
		/// <summary>
		/// The editor shares this form's action, so it works on the same list and model. It reloads
		/// this list on CertificateChanged and runs modally with the MDI parent as owner.
		/// </summary>
		private void InitShowEditor(FrmEditor frmEditor)
		{
			frmEditor.currentAction = currentAction;
			frmEditor.CertificateChanged += OnCertificateChanged;
			frmEditor.ShowDialog(this.MdiParent);
		}
		
		/// <summary>
		/// Prepares the certificate copy report from the Templates folder beside the executable.
		/// The certificate becomes a one-row master source named Certificate, with a nesting depth
		/// of 3 for its fields, and its Items become source Item, to which the template's band
		/// Data3 is bound. Page2 margins, in millimetres, are set when that page exists, and
		/// callers dispose the prepared report.
		/// </summary>
		public FastReport.Report PrepareCertificatePrint(Certificate certificate)
		{
			FastReport.Report report = new FastReport.Report();
			List<Certificate> datasource = new List<Certificate>();
			datasource.Add(certificate);
			
			report.Load(Path.GetDirectoryName(Application.ExecutablePath) + "\\Templates\\Carnet_Template_Copy.frx");
			
			report.RegisterData(datasource, "Certificate", FastReport.Data.BOConverterFlags.AllowFields, 3);
			report.RegisterData(certificate.Items, "Item");

			FastReport.Data.DataSourceBase masterData = report.GetDataSource("Certificate");

			masterData.Enabled = true;
			FastReport.DataBand dataBand = (FastReport.DataBand) report.FindObject("Data3");

			dataBand.DataSource = report.GetDataSource("Item");
			dataBand.DataSource.Enabled = true;
			
			FastReport.ReportPage page = (FastReport.ReportPage) report.FindObject("Page2");
			if (page  != null) {
				page.LeftMargin = 15;
				page.RightMargin = 10;
				page.TopMargin = 15;
				page.BottomMargin = 5;
			}
			
			report.Prepare();

			return report;
		}
		
		/// <summary>
		/// Multi-certificate version. All certificates form the master source, but only the first
		/// one's Items are registered as Item, so the list must not be empty. Margins are set only
		/// when currentUser is set, and the report is returned without Prepare being called.
		/// </summary>
		public FastReport.Report PrepareCertificatePrint(IList<Certificate> certificates)
		{
			FastReport.Report report = new FastReport.Report();

			report.Load(Path.GetDirectoryName(Application.ExecutablePath) + "\\Templates\\Carnet_Template_Copy.frx");
			report.RegisterData(certificates, "Certificate", FastReport.Data.BOConverterFlags.AllowFields, 3);
			report.RegisterData(certificates[0].Items, "Item");

			FastReport.Data.DataSourceBase masterData = report.GetDataSource("Certificate");

			masterData.Enabled = true;
			FastReport.DataBand dataBand = (FastReport.DataBand) report.FindObject("Data3");

			dataBand.DataSource = report.GetDataSource("Item");
			dataBand.DataSource.Enabled = true;
			if (currentUser != null) {
				FastReport.ReportPage page = (FastReport.ReportPage) report.FindObject("Page2");
				if (page  != null) {
					page.LeftMargin = 15;
					page.RightMargin = 10;
					page.TopMargin = 15;
					page.BottomMargin = 5;
				}
			}

			return report;
		}
		
		/// <summary>
		/// Prepares the annex report with only the Certificate source and no item source.
		/// </summary>
		public FastReport.Report PrepareAnnexPrint(Certificate certificate)
		{
			FastReport.Report report = new FastReport.Report();
			List<Certificate> datasource = new List<Certificate>();
			datasource.Add(certificate);
			report.Load(Path.GetDirectoryName(Application.ExecutablePath) + "\\Templates\\Carnet_Template_Annex.frx");
			report.RegisterData(datasource, "Certificate", FastReport.Data.BOConverterFlags.AllowFields, 3);

			report.Prepare();
			
			return report;
		}
		
		/// <summary>
		/// Previews the selected certificate's annex in a modal viewer and disposes the report
		/// afterwards.
		/// </summary>
		public void PrintAnnex()
		{
			if (dgvCertificates.CurrentRow == null) {
				return;
			}
			
			if (dgvCertificates.CurrentRow.Index < 0) {
				return;
			}

			if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

			currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
			if (currentAction.getModel() == null) {
				return;
			}
			
			FastReport.Report report = PrepareAnnexPrint(currentAction.getModel());
			if (report != null) {
				report.Prepare();
				report.ShowPrepared(true);
				report.Dispose();
			}
		}
		
		/// <summary>
		/// Exports the selected certificate's annex to PDF. The folder dialog starts at the
		/// application directory; cancelling it uses the export folder under that directory
		/// instead.
		/// </summary>
		void btnAnnexToPdf_Click(object sender, EventArgs e)
		{
			if (dgvCertificates.CurrentRow == null) {
				return;
			}
			
			if (dgvCertificates.CurrentRow.Index < 0) {
				return;
			}

			if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

			currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
			if (currentAction.getModel() == null) {
				return;
			}
			
			Certificate certificate = currentAction.getModel();
			
			string saveFolder;
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.SelectedPath = AppDomain.CurrentDomain.BaseDirectory;
			folderBrowserDialog.ShowNewFolderButton = true;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK) {
				saveFolder =  folderBrowserDialog.SelectedPath;
			} else {
				saveFolder = AppDomain.CurrentDomain.BaseDirectory + "export";
			}
			
			// The file name is the reference number with its slashes as underscores plus a suffix;
			// RU/AB/24/0007, for example, gives RU_AB_24_0007_annex.pdf.
			string fullname = saveFolder + "\\" + certificate.ReferenceNo.Replace("/", "_") + "_annex.pdf";

			try
			{
				using (FastReport.Report report = PrepareAnnexPrint(certificate)) {
					var pdfExport = new FastReport.Export.Pdf.PDFExport();
					// CreateDirectory makes a missing folder and does nothing when the folder
					// exists.
					Directory.CreateDirectory(saveFolder);
					
					report.Export(pdfExport, fullname);
				}
			}
			catch (Exception exc)
			{
                ErrorMessage.ShowAndLog("error_cant_export_into_pdf", exc);
			}
		}
		
		/// <summary>
		/// Same export flow for the certificate copy report.
		/// </summary>
		void btnCertificateToPdf_Click(object sender, EventArgs e)
		{
			if (dgvCertificates.CurrentRow == null) {
				return;
			}
			
			if (dgvCertificates.CurrentRow.Index < 0) {
				return;
			}

			if (dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}

			currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
			if (currentAction.getModel() == null) {
				return;
			}
			
			Certificate certificate = currentAction.getModel();
			
			string saveFolder;
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.SelectedPath = AppDomain.CurrentDomain.BaseDirectory;
			folderBrowserDialog.ShowNewFolderButton = true;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK) {
				saveFolder =  folderBrowserDialog.SelectedPath;
			} else {
				saveFolder = AppDomain.CurrentDomain.BaseDirectory + "export";
			}
			
			// Same naming without the suffix: RU/AB/24/0007 gives RU_AB_24_0007.pdf.
			string fullname = saveFolder + "\\" + certificate.ReferenceNo.Replace("/", "_") + ".pdf";
			try
			{
				using (FastReport.Report report = PrepareCertificatePrint(certificate)) {
					var pdfExport = new FastReport.Export.Pdf.PDFExport();
					Directory.CreateDirectory(saveFolder);
					
					report.Export(pdfExport, fullname);
				}
			}
			catch (Exception exc)
			{
                ErrorMessage.ShowAndLog("error_cant_export_into_pdf", exc);
				
			}
		}
		
		/// <summary>
		/// Opens the editor for the certificate with the given Id, with the same reference-range
		/// check and New-only rule as btnEditWe_Click but without depending on the grid's
		/// selection.
		/// </summary>
		public void EditInvalidCertificate(int id)
		{
			try {

				Arm arm = GlobalContextService.GetCurrentArm();
				currentAction.IsFreeReferenceNrInRange(arm, arm.ArmSettings.GetInt("ReferenceNrStart"), arm.ArmSettings.GetInt("ReferenceNrEnd"));

			} catch (ReferenceNrGenerateException ae) {
				ErrorMessage.Show("message_warning", ae.Message);
				return;
			} catch (AppException exc) {
                ErrorMessage.ShowAndLog("message_error", exc.Message, exc);
				return;
			} catch (Exception exc) {
                ErrorMessage.ShowAndLog("message_error", "system_error", exc);
				return;
			}

			currentAction.setModelById(id);
			if (currentAction.getModel() == null) {
				return;
			}
			
			if (!currentAction.getModel().CertificateStatus.Equals(CertificateStatus.New)) {
				return;
			}
			
			try
			{
				Certificate certificateForEdit = currentAction.getModel();
				certificateForEdit = this.GetCertificateFromXml(certificateForEdit, GlobalContextService.GetCurrentArm());
				
				FrmEditor frmCertificateEditor = new FrmEditor(ActionType.EDIT, certificateForEdit, this);
				InitShowEditor(frmCertificateEditor);
			} catch (Exception exc) {
				ErrorMessage.ShowAndLog("error_cant_open_editor", exc);
			}
		}
		
		/// <summary>
		/// Membership test against okeiCache; a null code gives false.
		/// </summary>
		public bool IsExistOkei(string okei)
		{
			return okeiCache.Contains(okei);
		}

		public bool IsExistTnved(string tnved)
		{
			return tnvedCache.Contains(tnved);
		}
		
		public void UpdateReferenceCache()
		{
		}

		/// <summary>
		/// Returns the certificate that XmlParser rebuilds from the given one for the given Arm.
		/// Exceptions pass to the caller, whose catch blocks choose the message.
		/// </summary>
		private Certificate GetCertificateFromXml(Certificate certificate, Arm arm)
		{
			Certificate deserialized = XmlParser.DeserializeCertificate(certificate, arm);
			
			return deserialized;
		}

		/// <summary>
		/// The filter menu items set the action's filter, go back to page 1 and reuse
		/// OnFindCertificates.
		/// </summary>
		private void btnNotReturned_Click(object sender, EventArgs e)
		{
			this.CurrentAction.SetNotReturnedFilter();
			this.CurrentAction.getScroller().SelectPos = 1;
			this.OnFindCertificates(this, new EventArgs());
		}

		private void btnExpirationDate_Click(object sender, EventArgs e)
		{
			this.CurrentAction.SetExpirationFilter();
			this.CurrentAction.getScroller().SelectPos = 1;
			this.OnFindCertificates(this, new EventArgs());
		}

		/// <summary>
		/// Shows the default list from page 1 and rebinds the item grid to the current model.
		/// </summary>
		private void btnAllList_Click(object sender, EventArgs e)
		{
			this.CurrentAction.getScroller().SelectPos = 1;
			this.CurrentAction.defaultFind();
			this.bsCertificates.Position = 0; // under Mono a kept position past the end of a shorter list throws
			this.bsCertificates.DataSource = new BindingList<Certificate>(currentAction.List);
			this.bsCertificateItems.DataSource = currentAction.getModel().Items;
			dgvCertificateItem.Refresh();
		}

		/// <summary>
		/// Records the return of the selected certificate through ReturnedForm. The certificate is
		/// reloaded from XML, nothing happens when it already has a Returned value, and the form
		/// reloads the list on CertificateChanged.
		/// </summary>
		private void mi_return_Click(object sender, EventArgs e)
		{
			if (dgvCertificates.CurrentRow == null || dgvCertificates.CurrentRow.Index < 0  || dgvCertificates.CurrentRow.Cells["ColumnId"].Value == null) {
				return;
			}
			
            currentAction.setModelById(dgvCertificates.CurrentRow.Cells["ColumnId"].Value);
            Certificate currentCertificate = currentAction.getModel();

			if (currentCertificate == null) {
				return;
			}

			try {
				currentCertificate = this.GetCertificateFromXml(currentCertificate, GlobalContextService.GetCurrentArm());
				if (currentCertificate.Returned != null) {
					return;
				}
			} catch (AppValidateWarningException ae) {
				ErrorMessage.ShowCertificateInvalid("message_error", ae.Message, currentCertificate.Id, this);
				return;
			} catch (AppSyncValidateException ae) {
				ErrorMessage.ShowCertificateInvalid("message_error", ae.GetErrorDescription(), currentCertificate.Id, this);
			}
			catch (AppValidateException ae) {
				ErrorMessage.ShowCertificateInvalid("message_error", ae.Message, currentCertificate.Id, this);
				return;
			}
			
			ReturnedForm frmReturned = new ReturnedForm(currentCertificate, this.currentUser);
			frmReturned.Owner = this;
			frmReturned.CertificateChanged += OnCertificateChanged;
			try {
				frmReturned.ShowDialog();
			} catch (Exception ex) {
				throw ex;
			}
		}

		/// <summary>
		/// One row of the column dialog: grid column name, header text and visibility.
		/// </summary>
		public class _ColumnVisible
		{
			private string columnName;
			private string columnDisplayName;
			private bool visible;

			public string ColumnName {
				get { return columnName; }
				set { columnName = value; }
			}

			public string ColumnDisplayName {
				get { return columnDisplayName; }
				set { columnDisplayName = value; }
			}

			public bool Visible {
				get { return visible; }
				set { visible = value; }
			}

			public _ColumnVisible(string columnName, string columnDisplayName, bool visible)
			{
				this.columnName = columnName;
				this.columnDisplayName = columnDisplayName;
				this.visible = visible;
			}
		}
	}
}
