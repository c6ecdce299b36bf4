/*
 * Collects search criteria for carnet certificate statistics and shows and exports the result.
 * Goods titles and exporter names are typed into two ten-row grids, with an AND/OR choice for
 * goods and an issue-date range. The criteria go to CertificateManager as a dictionary of keyed
 * Expression objects. The returned CertificateStat is kept in a field, drawn as a one-row grid and
 * reused by PreparePrint, which both the Excel and print buttons call. A search must therefore
 * succeed before either button produces a report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;

using System.Windows.Forms;

using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.manager;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util.xml;

namespace JalvaTor.Carnet.Forms.certificate {
	/// <summary>
	/// Формирование статистических данных по сертификатам carnet.
	/// </summary>
	public partial class FrmCertificateStat : System.Windows.Forms.Form {
		protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(FrmCertificateStat));

		/// <summary>
		/// Set by InitForm on Load; the search and the statistics grid read it.
		/// </summary>
		private Arm currentArm;
		private ResourceManager localRm;

		/// <summary>
		/// Result of the last successful search. After a failed search it keeps the previous value,
		/// which is then redrawn.
		/// </summary>
		private CertificateStat certificateStat;

		public FrmCertificateStat() {
			InitializeComponent();
		}

		private void InitGoodsGrid() {
			dgvGoodList.RowHeadersWidth = 4;
			// Ten blank rows let the user type entries directly; blank cells are skipped when
			// searching.
			dgvGoodList.Rows.Add(10);
		}
		private void InitExporterGrid() {
			dgvExporter.RowHeadersWidth = 4;
			dgvExporter.Rows.Add(10);
		}
		/// <summary>
		/// Returns early when there is no current arm, leaving localRm and both grids unset.
		/// </summary>
		private void InitForm() {
			this.currentArm = GlobalContextService.GetCurrentArm();
			if(this.currentArm == null) {
				ErrorMessage.Show("message_error", "error_current_armundefined");
				return;
			}

			this.localRm = new ResourceManager(typeof(FrmCertificateStat));

			this.rbGoodsAnd.Checked = true;
			InitGoodsGrid();
			InitExporterGrid();

			// The default range runs from three years ago to now.
			this.dtFrom.Value = DateUtil.Get3YearsAgo();
			this.dtTo.Value = DateTime.Now;
		}

		private void btnChooseGoods_Click(object sender, EventArgs e) {
		}

		private void OnChooseGoods(object sender, EventArgs e) {
		}

		private void btnDeleteGoods_Click(object sender, EventArgs e) {
			DataGridViewCell cell = dgvGoodList.CurrentCell;
			if(dgvGoodList.CurrentRow == null || cell == null)
				return;

			// Clears only the selected cell, so the ten rows remain; the empty value is ignored by
			// the search.
			cell.Value = string.Empty;
		}

		private void btnChooseExporter_Click(object sender, EventArgs e) {
		}

		private void btnDeleteExporter_Click(object sender, EventArgs e) {
			DataGridViewCell cell = dgvExporter.CurrentCell;
			if(dgvExporter.CurrentRow == null || cell == null)
				return;

			cell.Value = string.Empty;
		}

		private void OnChooseExporter(object sender, EventArgs e) {

		}

		private void btnClearFrom_Click(object sender, EventArgs e) {
			// Setting the picker's minimum date removes the lower bound, and dtFrom_ValueChanged
			// then relaxes dtTo's limit.
			this.dtFrom.Value = DateTimePicker.MinimumDateTime;
		}

		private void FrmCertificateStat_Load(object sender, EventArgs e) {
			InitForm();
		}

		private void dtFrom_ValueChanged(object sender, EventArgs e) {
			// The To picker cannot go earlier than the end of the From day.
			dtTo.MinDate = DateUtil.EndOfDay(dtFrom.Value);
		}

		private void btnSearch_Click(object sender, EventArgs e) {
			IDictionary<string, Expression> exps = new Dictionary<string, Expression>();
			// Keys name each criterion, so one field can appear under several keys, as Issued does
			// below.
			exps.Add("Arm", new Expression(Condition.Eq, "Arm", false, true, null, currentArm));

			bool isAnd = this.rbGoodsAnd.Checked;
			// The Or flag is the inverse of the AND button: with AND checked, the value is false.
			exps.Add("CertificateItem.Title.Or", new Expression(Condition.Eq, "Title", false, true, null, !isAnd));

			IList<string> goodList = new List<string>();
			string good;
			foreach(DataGridViewRow row in this.dgvGoodList.Rows) {
				good = (string) row.Cells[0].Value;
				// Values are trimmed, so "  steel " becomes "steel"; whitespace-only cells are
				// dropped.
				if(!string.IsNullOrEmpty(good) && !good.Trim().Equals(string.Empty))
					goodList.Add(good.Trim());
			}
			exps.Add("CertificateItem.Title", new Expression(Condition.Eq, "Items", false, true, null, goodList));

			// Exporters are always combined with the OR flag set to true.
			exps.Add("SenderListOr", new Expression(Condition.Eq, "Sender", false, true, null, true));
			IList<string> exporterList = new List<string>();
			string exporter;
			foreach(DataGridViewRow row in this.dgvExporter.Rows) {
				exporter = (string) row.Cells[0].Value;
				if(!string.IsNullOrEmpty(exporter) && !exporter.Trim().Equals(string.Empty))
					exporterList.Add(exporter.Trim());
			}
			exps.Add("SenderList", new Expression(Condition.Eq, "Sender", false, true, null, exporterList));

			// Widening to whole days means a same-day range covers that entire day.
			DateTime dtFrom = DateUtil.BeginOfDay(this.dtFrom.Value);
			DateTime dtTo = DateUtil.EndOfDay(this.dtTo.Value);
			exps.Add("IssuedFrom", new Expression(Condition.Eq, "Issued", false, true, null, dtFrom));
			exps.Add("IssuedTo", new Expression(Condition.Eq, "Issued", false, true, null, dtTo));

			try {
				this.certificateStat = CertificateManager.Instance.GetCertificateStat(exps);
			}
			catch(AppException ex) {
				ErrorMessage.ShowAndLog(ex.Message, ex);
			}
			catch(Exception ex) {
				ErrorMessage.ShowAndLog("error_get_stat_data", ex);
			}

			if(certificateStat != null)
				this.InitStatGrid(certificateStat.StatList);
		}

		/// <summary>
		/// Each entry is an object[] with a label at [0] and a count at [1]. For example,
		/// {"A",5},{"B",3} gives columns A and B, with 5 and 3 in the single row. The cast of [1]
		/// requires a boxed int.
		/// </summary>
		private void InitStatGrid(IList list) {
			this.dgvStat.Columns.Clear();
			this.dgvStat.Rows.Clear();

			DataGridViewTextBoxColumn column;
			foreach(object[] row in list) {
				column = new DataGridViewTextBoxColumn();
				column.HeaderText = row[0].ToString();
				column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
				column.Width = 150;
				dgvStat.Columns.Add(column);
			}
			dgvStat.RowHeadersWidth = 100;
			
			dgvStat.Rows.Add();

			DataGridViewRow r = dgvStat.Rows[0];
			// The row header is the localized label followed by the arm's index.
			r.HeaderCell.Value = localRm.GetString("lbArmNr") + " " + currentArm.Idx;

			int sum = 0;
			dgvStat.Rows[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
			for(int i = 0; i < list.Count; i++) {
				dgvStat.Rows[0].Cells[i].Value = ((object[]) list[i])[1].ToString();
				sum += (int) ((object[]) list[i])[1];
			}
		}

		/// <summary>
		/// Returns null when the template is missing, when no search result exists, or on any
		/// failure. Otherwise the caller owns the report and must dispose it.
		/// </summary>
		public FastReport.Report PreparePrint() {
			FileInfo fileTemplate = new FileInfo(
				Path.GetDirectoryName(Application.ExecutablePath) + @"\Templates\CertificateStat.frx");
			if(!fileTemplate.Exists) {
				ErrorMessage.ShowAndLog("message_error", "error_statreport_template_notfound");
				return null;
			}
			if(certificateStat == null)
				return null;

			Stream statStream;
			try {
				// Builds the report definition stream from the statistics and the template; the
				// finally block below disposes it on every path.
				statStream = XmlParser.Instance.PrepareStatReport(certificateStat, fileTemplate.FullName);
			}
			catch(Exception ex) {
				ErrorMessage.ShowAndLog("error_prepare_statreport", ex);
				return null;
			}
			FastReport.Report report = new FastReport.Report();
			try {
				report.Load(statStream);

				//регистрируем данные
				List<CertificateStat> csList = new List<CertificateStat>();
				csList.Add(certificateStat);
				// The single result is registered as a one-item list named CertStat.
				report.RegisterData(csList, "CertStat", FastReport.Data.BOConverterFlags.AllowFields, 3);

				report.SetParameterValue("CertGoods", certificateStat.GetGoodsString);
				report.SetParameterValue("CertExporters", certificateStat.GetExportersString);
				report.SetParameterValue("ArmLabel", certificateStat.GetArmLabel);

				// Hides the named text objects when the goods list is empty; names not found in
				// the template are skipped.
				if(certificateStat.LstGoods == null || certificateStat.LstGoods.Count == 0) {
					FastReport.TextObject textGoods = report.FindObject("Text7") as FastReport.TextObject;
					if(textGoods != null)
						textGoods.Visible = false;

					textGoods = report.FindObject("Text9") as FastReport.TextObject;
					if(textGoods != null)
						textGoods.Visible = false;
				}
				if(certificateStat.LstExporters == null || certificateStat.LstExporters.Count == 0) {
					FastReport.TextObject textExporters = report.FindObject("Text10") as FastReport.TextObject;
					if(textExporters != null)
						textExporters.Visible = false;

					textExporters = report.FindObject("Text11") as FastReport.TextObject;
					if(textExporters != null)
						textExporters.Visible = false;
				}

				report.Prepare();
			}
			catch(Exception ex) {
				// Disposing the report on failure means only a fully prepared report is returned.
				report.Dispose();
				ErrorMessage.ShowAndLog("error_load_statreport", ex);
				return null;
			}
			finally {
				statStream.Dispose();
			}

			return report;
		}
		private void btnToExcel_Click(object sender, EventArgs e) {
			FastReport.Report report = PreparePrint();
			if(report == null)
				return;

			try {
				FastReport.Export.Xml.XMLExport xml = new FastReport.Export.Xml.XMLExport();
				xml.OpenAfterExport = true;
				// Writes to the temp folder under a new GUID name with an .xls extension, using
				// FastReport's XML export, then opens the file.
				report.Export(xml, Path.GetTempPath() + string.Format(@"{0}.xls", Guid.NewGuid()));
			}
			catch(Exception ex) {
				ErrorMessage.ShowAndLog("error_exporttoexcel_statreport", ex);
			}
			report.Dispose();
		}
		private void btnPrint_Click(object sender, EventArgs e) {
			FastReport.Report report = PreparePrint();
			if(report == null)
				return;

			try {
				// The report is disposed once Show returns.
				report.Show();
			}
			catch(Exception ex) {
				ErrorMessage.ShowAndLog("error_print_statreport", ex);
			}
			report.Dispose();
		}
	}
}
