using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using JalvaTor.Framework;
using JalvaTor.Framework.models;
using JalvaTor.Framework.util;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Framework.gui;
using System.Threading;
using System.Globalization;

namespace JalvaTor.Carnet.Forms.reference
{
	public partial class FrmCountryList : Form
	{
		/// <summary>
		/// Форма действия
		/// </summary>
		protected CountryListAction currentAction;

		public CountryListAction CurrentAction
		{
			get
			{
				return this.currentAction;
			}			
		}

		public delegate void ChooseModelEventHandler(object sender, ChooseEventArgs<Country> e);
		public event ChooseModelEventHandler ChooseModel;

		/// <summary>
		/// Корректная обработка выбора строки из списка
		/// </summary>
		/// <param name="model">Выбранная сущность</param>
		public virtual void OnChooseModel(Country model)
		{
			if (ChooseModel != null)
			{
				ChooseModel(this, new ChooseEventArgs<Country>(model));
			}
		}

		/// <summary>
		/// Форма открыта в режиме выбора
		/// </summary>
		private uint formMode = (uint)ReferenceState.SELECT_MODE;

		/// <summary>
		/// Хранит имя выбранного столбца
		/// </summary>
		private string selectedColumn = string.Empty;

		/// <summary>
		/// Индекс выбранного столбца
		/// </summary>
		private int columnIdx;

		/// <summary>
		/// Вызывающий графический элемент
		/// </summary>
		public JalvaTor.Carnet.Forms.controls.CertificateItemString certificateItemString;

		/// <summary>
		/// Показывать только страны с заполненным английским наименованием
		/// </summary>
		private bool isOnlyEnTitle;

		public FrmCountryList()
		{
			// Culture is set before InitializeComponent because ApplyResources reads
			// CurrentUICulture when it loads the localized texts and layout. The setting applies
			// to the whole UI thread, not only this form.
			SetCultureInfo(Program.appSettings.Culture);
			InitializeComponent();
			currentAction = new CountryListAction();
			bsList.DataSource = currentAction.List;
			InitForm();
			InitGrid();
			// Runs the first search. With an empty filterInfo all three expressions are cleared.
			btnSearch_Click(null, null);
		}

		/// <summary>
		/// Создает форму с возможностью отбора по английскому наименованию
		/// </summary>
		/// <param name="isOnlyEnTitle">брать только у кого заполнено англ</param>
		public FrmCountryList(bool isOnlyEnTitle)
		{
			this.isOnlyEnTitle = isOnlyEnTitle;
			SetCultureInfo(Program.appSettings.Culture);
			InitializeComponent();
			currentAction = new CountryListAction();
			// Only this constructor clears TitleEn before the first search. The restriction itself
			// comes from isOnlyEnTitle in btnSearch_Click.
			currentAction.getExpression("TitleEn").ExpValue = null;
			bsList.DataSource = currentAction.List;
			InitForm();
			InitGrid();
			btnSearch_Click(null, null);
		}
		/// <summary>
		/// Добавить ссылку на вызывающий графический элемент 
		/// </summary>
		/// <param name="control"></param>
		public FrmCountryList(JalvaTor.Carnet.Forms.controls.CertificateItemString control) : this()
		{
			// this() has already built the form and run the first search before the control is
			// stored.
			this.certificateItemString = control;
		}
		
		/// <summary>
		/// Устанавливает настройки Культуры  
		/// </summary>
		/// <param name="culture"></param>
		private void SetCultureInfo(string culture)
		{
			CultureInfo cultureInfo = new CultureInfo(culture);

			System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
			System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
		}

		public void InitGrid()
		{			
			dgvList.RowHeadersWidth = 25;

			// идентификатор сущности
			ColumnId.DataPropertyName = "Id";
			ColumnId.Visible = false;

			this.ColumnTitle.DataPropertyName = "Title";
			this.ColumnCode.DataPropertyName = "Code";
			this.ColumnTitleEn.DataPropertyName = "TitleEn";

			// Indices 1 to 3 are Code, Title and TitleEn in designer order. Index 0 is the hidden
			// ColumnId.
			dgvList.AutoResizeColumn(1, DataGridViewAutoSizeColumnMode.AllCells);
			dgvList.AutoResizeColumn(2, DataGridViewAutoSizeColumnMode.AllCells);
			dgvList.AutoResizeColumn(3, DataGridViewAutoSizeColumnMode.AllCells);
		}

		/// <summary>
		/// Инициализация обработчиков событий
		/// </summary>
		private void InitForm()
		{
			this.btnChoose.Visible = formMode != QueryMode.List;
			// режим добавления/изменения
			this.btnNew.Enabled = formMode == QueryMode.List;
			this.btnEdit.Enabled = formMode == QueryMode.List;
			this.btnDelete.Enabled = formMode == QueryMode.List;
			// The page size must be set before List is read, because List is bound right after.
			currentAction.RowCount = 1000;
			// Each DataSource assignment raises DataSourceChanged, which runs UpdateScrollerLayer
			// and UpdatePageLayer. So the pager is drawn here, before pagerStrategy is assigned
			// below.
			bsList.DataSource = new BindingList<Country>(this.currentAction.List);
			Scroller<Country> scroller = currentAction.getScroller();

			if (scroller != null)
			{
				scroller.SelectPos = 1;
				// This page count is only an initial value. UpdatePageLayer builds a new
				// PagerStrategy from getPageAmount on every DataSourceChanged. For example, 2000
				// rows at 1000 per page gives 2.
				pagerStrategy = new PagerStrategy(scroller.SelectPos, (int)Math.Round((float)scroller.AllRowCount / (float)scroller.RowCount), 3, 3, 3);
			}
		}

		/// <summary>
		/// Выполняет поиск по параметрам фильтра
		/// </summary>
		public void btnSearch_Click(object sender, EventArgs e)
		{
			// сбросить поиск
			tbFilter.Text = "";

			if (!String.IsNullOrEmpty(filterInfo.Text.Trim()))
			{
				// какой столбец выбран в гриде
				string dataPropertyName = ColumnTitle.DataPropertyName;

				if (this.dgvList.CurrentCell != null)
				{
					dataPropertyName = dgvList.CurrentCell.OwningColumn.DataPropertyName;
				}

				// If filter text is present but no column is current (an empty result), the title
				// column is taken.
				if (!String.IsNullOrEmpty(dataPropertyName))
				{
					if (dataPropertyName.Equals("Title"))
					{
						currentAction.getExpression("Title").ExpValue = filterInfo.Text.Trim();
						currentAction.getExpression("TitleEn").ExpValue = null;
						currentAction.getExpression("Code").ExpValue = null;
					}
					else if(dataPropertyName.Equals("TitleEn"))
					{
						currentAction.getExpression("Title").ExpValue = null;
						currentAction.getExpression("TitleEn").ExpValue = filterInfo.Text.Trim();
						currentAction.getExpression("Code").ExpValue = null;
					}
					else
					{
						// Any column other than Title and TitleEn, in practice Code, filters on
						// Code.
						currentAction.getExpression("Title").ExpValue = null;
						currentAction.getExpression("Code").ExpValue = filterInfo.Text.Trim();
						currentAction.getExpression("TitleEn").ExpValue = null;
					}
				}
			}
			else
			{
				currentAction.getExpression("Title").ExpValue = null;
				currentAction.getExpression("TitleEn").ExpValue = null;
				currentAction.getExpression("Code").ExpValue = null;
			}

			// The English-name restriction is reapplied on every search, so clearing the filter
			// never drops it.
			if (isOnlyEnTitle)
			{
				currentAction.AddNotEmptyTitleEnFilter();
			}
			else
			{
				currentAction.RemoveExpression("NotEmptyTitleEn");
			}

			bsList.Position = 0; // under Mono a kept position past the end of a shorter result throws
			currentAction.find();			
			bsList.DataSource = currentAction.List;
			// ResetBindings makes the grid reread the rows that find() just loaded.
			bsList.ResetBindings(false);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Закрывает форму и передает в группу событий выбранную сущность при условии, что форма вызвана в режиме выбора
		/// </summary>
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

			// CurrentRow is used rather than e, because btnChoose_Click passes null arguments; e is
			// read only above, to skip header double clicks.
			// ColumnId is hidden but still carries the Id.
			if (dgvList.CurrentRow.Cells["ColumnId"].Value == null)
			{
				return;
			}

			this.currentAction.setModelById(dgvList.CurrentRow.Cells["ColumnId"].Value);

			if (this.currentAction.getModel() == null)
			{
				return;
			}

			// это режим выбора?
			if (this.formMode == QueryMode.List)
			{
				return;
			}

			OnChooseModel(this.currentAction.getModel());
			this.Close();
		}

		/// <summary>
		/// Закрывает форму и передает в группу событий выбранную сущность при условии, что форма вызвана в режиме выбора
		/// </summary>
		private void btnChoose_Click(object sender, EventArgs e)
		{
			dgvList_CellDoubleClick(null, null);
		}
		
		private void dgvList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// получить объект колонки, по которой был клик пользователем
			DataGridViewColumn column = dgvList.Columns[e.ColumnIndex];
			// получить имя колонки
			string columnName = column.DataPropertyName;

			if (String.IsNullOrEmpty(columnName))
			{
				return;
			}

			currentAction.sort(columnName);
			bsList.DataSource = currentAction.List;
			bsList.ResetBindings(false);
			// The glyph shows Ascending when no sort field exists for the column.
			column.HeaderCell.SortGlyphDirection = (currentAction.getSortField(columnName) == null || currentAction.getSortField(columnName).isAsc()) ? SortOrder.Ascending : SortOrder.Descending;
			dgvList.Refresh();
		}

		private void tbFilter_TextChanged(object sender, EventArgs e)
		{
			// проверка параметров			
			if (tbFilter.Text.Trim().Length == 0 || String.IsNullOrEmpty(selectedColumn))
			{
				return;
			}

			// Type-ahead jumps to the first loaded row whose cell in selectedColumn starts with
			// the typed text, ignoring case. Only rows of the current page are searched. A null
			// cell becomes an empty string and never matches, so typing "ge" lands on the first
			// row beginning with "Ge".
			DataGridViewRow row = dgvList.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToString(r.Cells[selectedColumn].Value).ToLower().StartsWith(tbFilter.Text.Trim().ToLower()));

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

			// The column Name (for example "ColumnTitle") is stored rather than DataPropertyName,
			// because tbFilter_TextChanged indexes cells by Name.
			selectedColumn = dgvList.CurrentCell.OwningColumn.Name;
			columnIdx = dgvList.CurrentCell.ColumnIndex;
		}

		/// <summary>
		/// Сброс параметров фильтра
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClear_Click(object sender, EventArgs e)
		{
			filterInfo.Text = string.Empty;
			this.tbFilter.Text = String.Empty;
			btnSearch_Click(this, new EventArgs());
		}

		public void OnUpdateList(object sender, EventArgs e)
		{
			// Handler for list updates: it clears both filters and reloads from the first page.
			btnClear_Click(this, new EventArgs());
		}

		/// <summary>
		/// Открытие формы в обычном размере в режиме выбора
		/// </summary>
		private void FrmCountryList_Shown(object sender, EventArgs e)
		{
			if (this.formMode != QueryMode.List)
			{
				this.WindowState = FormWindowState.Normal;
			}			
		}

		PagerStrategy pagerStrategy;

		/// <summary>
		/// Метод для обновления состояния компонента постраничной навигации
		/// </summary>
		private void UpdatePageLayer(Scroller<Country> scroller)
		{
			// With no scroller or a zero page size the pager keeps its previous state.
			if (scroller == null || scroller.RowCount == 0)
			{
				return;
			}

			pagerStrategy = new PagerStrategy(this.currentAction.getPage(),
				this.currentAction.getPageAmount(), 3, 3, 3);
			linkFirstPage.Enabled = scroller.hasPrev();
			linkPrevPage.Enabled = scroller.hasPrev();
			linkNextPage.Enabled = scroller.hasNext();
			linkLastPage.Enabled = scroller.hasNext();
			int index = 0;

			// The last redraw's links and separators are disposed, freeing their handles.
			foreach (Control block in new Control[] { tlpLeftBlock, tlpLeftSeparator, tlpMiddleBlock, tlpRightSeparator, tlpRightBlock })
				foreach (Control link in block.Controls.Cast<Control>().ToArray()) link.Dispose();
			tlpLeftBlock.ColumnStyles.Clear();
			tlpLeftBlock.Controls.Clear();
			tlpLeftBlock.ColumnCount = pagerStrategy.getLeftSize();

			for (int i = 0; i < pagerStrategy.getLeftSize(); i++)
			{
				tlpLeftBlock.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50f));

				LinkLabel link = null;
				int page = currentAction.getPage();

				if (page == i + 1)
				{
					link = CreateLinkPageNumber(i, false);
				}
				else
				{
					link = CreateLinkPageNumber(i, true);
				}

				tlpLeftBlock.Controls.Add(link, index, 0);
				index++;
			}

			// tlpPager columns 2 to 6 hold the left block, left separator, middle block, right
			// separator and right block, as laid out in the designer.
			this.tlpPager.ColumnStyles[2].SizeType = System.Windows.Forms.SizeType.Absolute;
			// Each link takes 50 px plus 1 px, so 3 links give 153 px, and an empty block gives 0.
			this.tlpPager.ColumnStyles[2].Width = tlpLeftBlock.Controls.Count * 50 + tlpLeftBlock.Controls.Count;
			
			tlpLeftSeparator.ColumnStyles.Clear();
			tlpLeftSeparator.Controls.Clear();

			if (pagerStrategy.hasLeftSeparator())
			{
				tlpLeftSeparator.ColumnCount = 1;
				tlpLeftSeparator.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50f));
				tlpLeftSeparator.Controls.Add(this.CreatePageNumberSeparator(), 0, 0);
			}

			this.tlpPager.ColumnStyles[3].SizeType = System.Windows.Forms.SizeType.Absolute;
			this.tlpPager.ColumnStyles[3].Width = tlpLeftSeparator.Controls.Count * 50 + tlpLeftSeparator.Controls.Count;

			tlpMiddleBlock.ColumnStyles.Clear();
			tlpMiddleBlock.Controls.Clear();
			tlpMiddleBlock.ColumnCount = pagerStrategy.getMiddleSize();
			index = 0;

			// Loop indices are 0-based; the page shown is i + 1.
			for (int i = pagerStrategy.getFirstNumberPageInMiddle(); i < pagerStrategy.getMiddleSize() + pagerStrategy.getFirstNumberPageInMiddle(); i++)
			{
				tlpMiddleBlock.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50f));

				LinkLabel link = null;

				if (currentAction.getPage() == i + 1)
				{
					link = CreateLinkPageNumber(i, false);
				}
				else
				{
					link = CreateLinkPageNumber(i, true);
				}

				tlpMiddleBlock.Controls.Add(link, index, 0);
				index++;
			}

			this.tlpPager.ColumnStyles[4].SizeType = System.Windows.Forms.SizeType.Absolute;
			this.tlpPager.ColumnStyles[4].Width = tlpMiddleBlock.Controls.Count * 50 + tlpMiddleBlock.Controls.Count;

			tlpRightSeparator.ColumnStyles.Clear();
			tlpRightSeparator.Controls.Clear();

			if (pagerStrategy.hasRightSeparator())
			{
				tlpRightSeparator.ColumnCount = 1;
				tlpRightSeparator.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50f));
				tlpRightSeparator.Controls.Add(CreatePageNumberSeparator(), 0, 0);
			}

			this.tlpPager.ColumnStyles[5].SizeType = System.Windows.Forms.SizeType.Absolute;
			this.tlpPager.ColumnStyles[5].Width = tlpRightSeparator.Controls.Count * 50 + tlpRightSeparator.Controls.Count;

			tlpRightBlock.ColumnStyles.Clear();
			tlpRightBlock.Controls.Clear();
			tlpRightBlock.ColumnCount = pagerStrategy.getRightSize();
			index = 0;

			// The right block always runs up to the last page.
			for (int i = pagerStrategy.getFirstNumberPageInRight(); i < pagerStrategy.getPageTotal(); i++)
			{
				tlpRightBlock.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50f));

				LinkLabel link = null;
				int page = currentAction.getPage();

				if (page == i + 1)
				{
					link = CreateLinkPageNumber(i, false);
				}
				else
				{
					link = CreateLinkPageNumber(i, true);
				}

				tlpRightBlock.Controls.Add(link, index, 0);
				index++;
			}

			this.tlpPager.ColumnStyles[6].SizeType = System.Windows.Forms.SizeType.Absolute;
			this.tlpPager.ColumnStyles[6].Width = tlpRightBlock.Controls.Count * 50 + tlpRightBlock.Controls.Count;
		}

		/// <summary>
		/// Метод для создания многоточия в панели постраничной навигации
		/// </summary>
		/// <returns>Возвращает многоточие для блока постраничной навигации</returns>
		private Control CreatePageNumberSeparator()
		{
			LinkLabel Separator = new LinkLabel();
			Separator.Text = "...";
			Separator.Dock = DockStyle.Fill;
			Separator.Font = new System.Drawing.Font(Separator.Font.FontFamily, 10f, System.Drawing.FontStyle.Bold);
			Separator.LinkColor = System.Drawing.Color.Black;
			Separator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Separator.LinkBehavior = LinkBehavior.NeverUnderline;
			Separator.Enabled = false;

			return Separator;
		}

		/// <summary>
		/// Метод для создания ссылки на страницу в панели постраничной навигации
		/// </summary>
		/// <param name="pageNumber">Номер страницы</param>
		/// <param name="active">Признак активности ссылки</param>
		/// <returns>Ссылка на страницу в панели постраничной навигации</returns>
		private LinkLabel CreateLinkPageNumber(int pageNumber, bool active)
		{
			LinkLabel link;
			link = new LinkLabel();
			// Shows the 1-based number padded to three digits, so index 6 becomes "007". Tag holds
			// the same 1-based number for setPage.
			link.Text = (pageNumber + 1).ToString("000");
			link.Dock = DockStyle.Fill;
			link.Font = new System.Drawing.Font(link.Font.FontFamily, 10f, System.Drawing.FontStyle.Bold);
			link.LinkColor = System.Drawing.Color.Black;
			link.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			link.LinkBehavior = LinkBehavior.NeverUnderline;
			link.Tag = pageNumber + 1;
			link.LinkClicked += new LinkLabelLinkClickedEventHandler(linkPageNumber_LinkClicked);
			// The link of the current page is disabled and drawn sunken, so it cannot be clicked.
			link.Enabled = active;

			if (!active)
				link.BorderStyle = BorderStyle.Fixed3D;
			else
				link.BorderStyle = BorderStyle.FixedSingle;

			return link;
		}

		/// <summary>
		/// Метод для переключения на указанную клиентом страницу
		/// </summary>
		/// <param name="sender">Компонент</param>
		/// <param name="e">Параметры события</param>
		private void linkPageNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (((LinkLabel)sender).Tag == null)
			{
				return;
			}

			int pageNumber = (int)((LinkLabel)sender).Tag;
			currentAction.setPage(pageNumber);
			bsList.DataSource = new BindingList<Country>(this.currentAction.List);
		}

		/// <summary>
		/// Метод для обновления состояния компонента обработки большого списка данных
		/// </summary>
		private void UpdateScrollerLayer()
		{
			// For example, first 0, last 1000 and total 2500 display "1 .. 1000 из 2500".
			lbPagesInfo.Text = (this.currentAction.getFirst() + 1) + " .. " + this.currentAction.getLast() + " из " + this.currentAction.getAllRowCount();
		}

		/// <summary>
		/// Метод для вызова параметра postgresql вывода указанного количества строк в списке
		/// </summary>
		/// <param name="sender">Компонент</param>
		/// <param name="e">Параметры события</param>
		private void linkFirstPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			currentAction.first();
			this.currentAction.getScroller().SelectPos = 1;
			// A new BindingList instance is assigned so that DataSourceChanged fires and the pager
			// is rebuilt for the new page.
			bsList.DataSource = new BindingList<Country>(this.currentAction.List);
		}

		/// <summary>
		/// Метод для вызова параметра postgresql вывода указанного количества предыдущих строк в списке
		/// </summary>
		/// <param name="sender">Компонент</param>
		/// <param name="e">Параметры события</param>
		private void linkPrevPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			currentAction.prev();
			// SelectPos is 1-based and is kept in step by hand after prev().
			this.currentAction.getScroller().SelectPos--;
			bsList.DataSource = new BindingList<Country>(this.currentAction.List);
		}

		/// <summary>
		/// Метод для вызова параметра postgresql вывода указанного количества следующих строк в списке
		/// </summary>
		/// <param name="sender">Компонент</param>
		/// <param name="e">Параметры события</param>
		private void linkNextPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			currentAction.next();
			this.currentAction.getScroller().SelectPos++;
			bsList.DataSource = new BindingList<Country>(this.currentAction.List);
		}	

		/// <summary>
		/// Метод для вызова параметра postgresql вывода указанного количества последних строк в списке
		/// </summary>
		/// <param name="sender">Компонент</param>
		/// <param name="e">Параметры события</param>
		private void linkLastPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			currentAction.last();
			// SelectPos becomes the 1-based number of the last page. For example, 2500 rows at
			// 1000 per page gives Ceiling(2.5) = 3.
			this.currentAction.getScroller().SelectPos = (int)Math.Ceiling((float)this.currentAction.getScroller().AllRowCount / (float)this.currentAction.getScroller().RowCount);
			bsList.DataSource = new BindingList<Country>(this.currentAction.List);
		}

		/// <summary>
		/// Событие на изменение источника данных:
		/// обновляет грид и компоненты постраничной навигации
		/// </summary>
		private void bsList_DataSourceChanged(object sender, EventArgs e)
		{
			// синхронизация
			bsList.ResetBindings(false);
			// The grid is rebound and repainted at once, so the rows are current before the pager
			// labels are rebuilt.
			dgvList.DataSource = bsList;
			dgvList.Invalidate();
			dgvList.Update();
			UpdateScrollerLayer();
			UpdatePageLayer(currentAction.getScroller());
		}
	}
}
