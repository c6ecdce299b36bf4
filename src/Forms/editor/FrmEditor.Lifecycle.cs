/*
 * Edits one certificate in a Windows Forms editor whose mode is kept in Tag as a uint and read
 * back with (uint)this.Tag. Every constructor chains through the private base constructor, which
 * sets the thread culture, builds the designer controls and adds the item menu entries; InitFrom
 * then binds currentCertificate to bsCertificate. On Load the grids are set up, EditorOpen is
 * raised, DataBinding ties the controls to bsCertificate and InitPages enables the controls for
 * modes below 3. Saving commits pending edits, validates, stores the certificate through
 * currentAction, closes the form and raises CertificateChanged. The clipboard and context-menu
 * handlers write each edit back through the control's binding at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;


using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Drawing;

using Ascend.Windows.Forms;

using FastReport;

using JalvaTor.Framework;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util;
using JalvaTor.Framework.action;
using JalvaTor.Framework.service;

using JalvaTor.Carnet;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.util;
using JalvaTor.Carnet.util.exception;
using JalvaTor.Carnet.command;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.Forms.certificate;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.Forms.reference;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.Forms.controls;
using System.Resources;

namespace JalvaTor.Carnet.Forms.editor {
    public partial class FrmEditor : Form {

        /// <summary>
        /// Item row controls that RenderedCertificateItemsTable lays out one per row;
        /// RefreshFormAfterImport clears the list so rows tied to the replaced certificate are
        /// dropped before the pager is rebuilt.
        /// </summary>
        private IList<CertificateItemString> itemStrings = new List<CertificateItemString>();

        /// <summary>
        /// Filled on every Load from CountryListAction and replaced as a whole, not merged.
        /// </summary>
        private IList<Country> _countryCache = new List<Country>();
        /// <summary>
        /// The part of _countryCache whose TitleEn is non-empty, built with a LINQ filter right
        /// after the full list loads.
        /// </summary>
        private IList<Country> _countryCacheForAddress = new List<Country>();

        // String.Format paramters:{0} - Certificate.GeneralListPositionCount , {1} - Certificate.GeneralListValueCurrency, {2} - Certificate.GeneralListValue, 
        // {3} - Certificate.GeneralListValueEuroCurency, {4} - Certificate.GeneralListValueEuro, {5} - Certificate.GeneralListValueHundred
        private string _sumTextFormat = "This general list contains {0} Items of total value {1} {2} ({3} {4} {5})";

        private FrmEditor() {
            // The culture must be set before InitializeComponent, because the designer code
            // applies localized resources for the thread's CurrentUICulture; set later, the
            // controls would keep the default language.
            SetCultureInfo(Program.appSettings.Culture);

            InitializeComponent();

            localRm = new ResourceManager(typeof(FrmEditor));

            pcCertificate.ToolbarVisible = false;


            #region horizontal fis control
            // These three menu items are built in code rather than by the designer and go in at
            // indexes 1, 2 and 3, so whatever sits at index 0 stays first and later designer items
            // move down.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmEditor));
            // choose good for fis
            fis_mi_choose_good = new ToolStripMenuItem();
            fis_mi_choose_good.Click += fis_mi_choose_good_Click;
            fis_mi_choose_good.Name = "mi_choose";
            resources.ApplyResources(fis_mi_choose_good, "mi_choose");
            cmsCertificateItem.Items.Insert(1, fis_mi_choose_good);
            // choose country for fis
            fis_mi_choose_country = new ToolStripMenuItem();
            fis_mi_choose_country.Click += fis_mi_choose_country_Click;
            // Both "choose" items take the same name and resource key, so they show the same text;
            // only their Click handlers differ.
            fis_mi_choose_country.Name = "mi_choose";
            resources.ApplyResources(fis_mi_choose_country, "mi_choose");
            cmsCertificateItem.Items.Insert(2, fis_mi_choose_country);

            // add good for fis
            fis_mi_add_good = new ToolStripMenuItem();
            fis_mi_add_good.Click += fis_mi_add_good_Click;
            fis_mi_add_good.Name = "mi_add";
            resources.ApplyResources(fis_mi_add_good, "mi_add");
            cmsCertificateItem.Items.Insert(3, fis_mi_add_good);
            #endregion
            // Routes wheel turns over the pager combo box to combobox_MouseWheel.
            cbTable1Pager.MouseWheel += new MouseEventHandler(combobox_MouseWheel);
        }

        /// <summary>
        /// создает окно редактирования карнета, устанавливая режим формы
        /// </summary>
        private FrmEditor(uint formMode, Certificate certificate)
            : this() {
            // Tag holds the mode as a boxed uint; Save, Load and the import refresh unbox it with
            // (uint), so any other type stored here would make those casts throw
            // InvalidCastException.
            this.Tag = formMode;
            currentManager = new CertificateManager();
            currentCertificate = certificate;
            // InitFrom binds currentCertificate and reads its Items, so the certificate must be
            // assigned first.
            InitFrom(formMode);
        }

        /// <summary>
        /// создает окно редактирования карнета, с передачей в параметрах ссылку на форму просмотра карнетов
        /// </summary>
        public FrmEditor(uint formMode, Certificate certificate, FrmCertificates frmCertificates)
            : this() {
                // Kept so the preview tab can call PrepareCertificatePrint on the list form.
                this.frmCertificates = frmCertificates;
                this.Tag = formMode;
                currentManager = new CertificateManager();
                currentCertificate = certificate;
                InitFrom(formMode);
        }

        public FrmEditor(uint formMode, Certificate certificate, FrmCertificates frmCertificates, bool validateOpen)
            : this(formMode, certificate, frmCertificates) {
        }

        /// <summary>
        /// Конвертор int в string для привязки данных
        /// </summary>
        private void FormatIntToString(object sender, ConvertEventArgs cevent) {
            // Check for if the current conversion is to a string type.
            if (cevent.DesiredType != typeof(string)) {
                // Any other target type is left untouched, so the binding falls back to its
                // default conversion.
                return;
            }

            // Assumes the bound value is a boxed int; for example 12 becomes "12".
            cevent.Value = ((int)cevent.Value).ToString();
        }

        /// <summary>
        /// Конвертор string в int для привязки данных
        /// </summary>
        private void ParseStringToInt(object sender, ConvertEventArgs cevent) {
            // Check for if the current conversion is INTO INT type.
            if (cevent.DesiredType != typeof(int)) {
                return;
            }

            // NumberStyles.Integer accepts surrounding spaces and a leading sign, and the null
            // provider means the current culture, so " 42 " parses to 42; text that isn't a number
            // throws FormatException, which the binding treats as a failed parse.
            cevent.Value = int.Parse(cevent.Value.ToString(), NumberStyles.Integer, null);
        }

        private void SetCultureInfo(string culture) {
            // An unknown culture name makes the CultureInfo constructor throw; only the calling
            // thread's culture changes.
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Инициализация формы
        /// </summary> 
        /// <param name="formMode">Параметр формы указывающий на необходимые режим (создания - 0, редактирования - 1, просмотра - 2)</param>
        private void InitFrom(uint formMode) {
            bsCertificate.DataSource = currentCertificate;

            // Only the ADD and EDIT modes add a suffix to the title; every other mode keeps the
            // designer caption.
            switch (formMode) {
                case ActionType.ADD:
                    this.Text += ". Новый карнет.";
                    break;
                case ActionType.EDIT:
                    this.Text += ". Редактирование карнета.";
                    break;
            }

            // Every mode except 4 gets at least one empty item, so the pager always has a row to
            // show; in mode 4 an empty item list stays empty.
            if (formMode != 4 && currentCertificate.Items.Count == 0) {
                currentCertificate.AddCertificateItem();
            }

            CreatePagerCertificateItems();

            // Matches InitPages, which enables the same button only for modes below 3.
            btnExcel.Visible = formMode <= 2;

        }


        /// <summary>
        /// Устанавливает разрешения на просмотр и изменение содержимого карнета (полей, товаров, готовности произвести печать и сохранить), в зависимости от режима формы
        /// </summary>
        /// <param name="formMode">Параметр формы указывающий на необходимые режим (создания - 0, редактирования - 1, просмотра - 2)</param>
        private void InitPages(uint formMode) {
            // The item page layer is updated before the field controls are switched, and modes 3
            // and up leave every listed control disabled, which makes the form read-only.
            UpdateCertificateItemPageLayer();

            btnSave.Enabled = formMode < 3;
            btnExcel.Enabled = formMode < 3;
            btnSim.Enabled = formMode < 3;

            tbRefNo.Enabled = formMode < 3;
            tbExtraSheetsCount.Enabled = formMode < 3;
            
            dtIssued.Enabled = formMode < 3;
            dtExpiration.Enabled = formMode < 3;
            tbHolder.Enabled = formMode < 3;
            tbHolderAddress.Enabled = formMode < 3;

            tsRepresentative.Enabled = formMode < 3;
            dgvRepresentatives.Enabled = formMode < 3;

            tsUsage.Enabled = formMode < 3;
            dgvUsages.Enabled = formMode < 3;

            tsCountry.Enabled = formMode < 3;
            dgvCountries.Enabled = formMode < 3;

            rtbOtherUsage.Enabled = formMode < 3;
            cbCurrency.Enabled = formMode < 3;
            tbIngoingCountriesCount.Enabled = formMode < 3;
            tbTransitCountriesCount.Enabled = formMode < 3;
            tbOutgoingCountriesCount.Enabled = formMode < 3;
            dtInsuranceDate.Enabled = formMode < 3;
            tbInsuranceCertificate.Enabled = formMode < 3;
            btnPrepareSumText.Enabled = formMode < 3;
            tbSumText.Enabled = formMode < 3;
            tsItemTable.Enabled = formMode < 3;
        }

        /// <summary>
        /// Необходим для пакетного связывания полей формы со свойствами Datasource (bsCertificate, которому Datasource указывает
        /// на объект кореня (в классе FrmEditor его имя - этот объект currentCertificate))) 
        /// </summary>
        private void DataBinding() {
            // OnPropertyChanged pushes every keystroke into HolderString at once instead of
            // waiting for validation.
            tbHolder.DataBindings.Add("Text", bsCertificate, "HolderString", false, DataSourceUpdateMode.OnPropertyChanged);
            tbHolder.MouseWheel += new MouseEventHandler(OnRichTextBox_MouseWheel);
            Font f = tbHolder.SelectionFont;
            // FSize1 is parsed with the culture set in the constructor, so a size such as "10,5"
            // or "10.5" is read according to it; text that does not parse throws FormatException
            // out of Load. Family and style come from the current selection font, and only the
            // size changes.
            float ff = float.Parse(currentCertificate.FSize1);
            Font d = new Font(f.FontFamily, ff, f.Style);
            tbHolder.Font = d;

            tbHolderAddress.DataBindings.Add("Text", bsCertificate, "HolderAddressString", false, DataSourceUpdateMode.OnPropertyChanged);
            tbHolderAddress.MouseWheel += new MouseEventHandler(OnRichTextBox_MouseWheel);
            // The address box takes the same Font object as the holder box, so both show the same
            // size.
            tbHolderAddress.Font = d;

            // Never makes this a display-only binding; the label never writes back to the
            // certificate.
            lbBelmevelInfo.DataBindings.Add("Text", bsCertificate, "BelmevelInfo", false, DataSourceUpdateMode.Never);

            lbBelmevelCity.DataBindings.Add("Text", bsCertificate, "BelmevelCity", false, DataSourceUpdateMode.Never);

            dtIssued.DataBindings.Add("Value", bsCertificate, "Issued", false, DataSourceUpdateMode.OnPropertyChanged);
            dtExpiration.DataBindings.Add("Value", bsCertificate, "Expiration", false, DataSourceUpdateMode.OnPropertyChanged);

            // OnValidation commits these counts only when the control validates, which is why
            // btnSave_Click calls Validate before checking the certificate.
            tbIngoingCountriesCount.DataBindings.Add("Text", bsCertificate, "IngoingCountriesCount", false, DataSourceUpdateMode.OnValidation );
            tbTransitCountriesCount.DataBindings.Add("Text", bsCertificate, "TransitCountriesCount", false, DataSourceUpdateMode.OnValidation);
            tbOutgoingCountriesCount.DataBindings.Add("Text", bsCertificate, "OutgoingCountriesCount", false, DataSourceUpdateMode.OnValidation);

            // The Format and Parse handlers turn a null InsuranceCertificateDate into an unchecked
            // picker and back, since a DateTimePicker cannot hold null.
            Binding bindingInsuranceCertificateDate = new Binding("Value", bsCertificate, "InsuranceCertificateDate", true);
            bindingInsuranceCertificateDate.Format += new ConvertEventHandler(NullableDate_Format);
            bindingInsuranceCertificateDate.Parse += new ConvertEventHandler(NullableDate_Parse);
            dtInsuranceDate.DataBindings.Add(bindingInsuranceCertificateDate);

            tbInsuranceCertificate.DataBindings.Add("Text", bsCertificate, "InsuranceCertificate", false, DataSourceUpdateMode.OnValidation);
            tbSumText.DataBindings.Add("Text", bsCertificate, "SumText", false, DataSourceUpdateMode.OnValidation);
            tbSumText.MouseWheel += new MouseEventHandler(OnRichTextBox_MouseWheel);

            InitCurrencies();

            // No currency chosen is written back as null: Mono's default, DBNull, fails the string
            // property, and Mono's Close, which validates every control, then kept the editor open.
            cbCurrency.DataBindings.Add("SelectedValue", bsCertificate, "Currency").DataSourceNullValue = null;

            // Both parts of the reference number are display-only here; tbRefNo never writes back
            // through its binding.
            lbRefNo.DataBindings.Add("Text", bsCertificate, "RefNoBelmevelY", false, DataSourceUpdateMode.Never);
            tbRefNo.DataBindings.Add("Text", bsCertificate, "RefNoNr", false, DataSourceUpdateMode.Never);

            rtbOtherUsage.DataBindings.Add("Text", bsCertificate, "OtherUsage", false, DataSourceUpdateMode.OnValidation);
            rtbOtherUsage.MouseWheel += new MouseEventHandler(OnRichTextBox_MouseWheel);
            f = rtbOtherUsage.SelectionFont;
            // FSize3 is parsed the same way as FSize1 and applies to the other-usage box only.
            ff = float.Parse(currentCertificate.FSize3);
            d = new Font(f.FontFamily, ff, f.Style);
            rtbOtherUsage.Font = d;

            //Грязный хак, с пересозданием объекта BindingList из за того, что нельзя устанавливать свойство Datasource двум контролам одному и тому же объекту 
            Certificate c = bsCertificate.DataSource as Certificate;
            if (c != null) {
                // The BindingList constructor wraps the given list instead of copying it, so rows
                // edited in the grids change the certificate's own collections.
                bsRepresentatives.DataSource = new BindingList<RepresentativeItem>(c.Representatives);
                bsUsages.DataSource = new BindingList<UsageItem>(c.Usages);
                bsCountries.DataSource = new BindingList<CountryItem>(c.Countries);
                // Under Mono a grid maps its columns to the data only when its DataSource is set,
                // so each grid is bound again now that its list is there.
                foreach (DataGridView grid in new[] { dgvRepresentatives, dgvUsages, dgvCountries }) {
                    // Setting the grid's DataSource to null and back forces the grid to map its
                    // columns again against the new lists.
                    object source = grid.DataSource;
                    grid.DataSource = null;
                    grid.DataSource = source;
                }
            }
        }

        /// <summary>
        /// Парсинг и форматирование дат
        /// </summary>
        private void NullableDate_Parse(object sender, ConvertEventArgs e) {
            Binding binding = sender as Binding;
            if (binding != null) {
                DateTimePicker dateTimePicker = binding.Control as DateTimePicker;

                if (dateTimePicker != null) {
                    // An unchecked picker writes null into the nullable property, and a checked
                    // one writes its date through Convert.ToDateTime. A sender that isn't a
                    // Binding on a DateTimePicker leaves e.Value unchanged.
                    if (!dateTimePicker.Checked) {
                        dateTimePicker.ShowCheckBox = true;
                        dateTimePicker.Checked = false;
                        e.Value = default(DateTime?);
                    } else {
                        DateTime dt = Convert.ToDateTime(e.Value);
                        e.Value = dt;
                    }
                }
            }
        }

        /// <summary>
        /// Парсинг и форматирование дат
        /// </summary>
        private void NullableDate_Format(object sender, ConvertEventArgs e) {
            Binding binding = sender as Binding;
            if (binding != null) {
                DateTimePicker dateTimePicker = binding.Control as DateTimePicker;

                if (dateTimePicker != null) {
                    // For a null date the picker is unchecked and keeps showing its own current
                    // Value, because the control needs some date to display; in both branches the
                    // checkbox is shown so the user can switch between empty and set.
                    if (e.Value == null) {
                        dateTimePicker.ShowCheckBox = true;
                        dateTimePicker.Checked = false;
                        e.Value = dateTimePicker.Value;
                    } else {
                        dateTimePicker.ShowCheckBox = true;
                        dateTimePicker.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Commits the pending edit of the focused control, as Form.Validate does. Mono's Validate
        /// only prints "not yet implemented", so there the focused controls' OnValidation bindings
        /// are written here; a value that does not parse fails validation and is not written.
        /// </summary>
        private new bool Validate(bool checkAutoValidate = false) {
            // Checks for Mono by looking for its runtime type; any other runtime uses the
            // framework's Validate.
            if (Type.GetType("Mono.Runtime") == null)
                return base.Validate(checkAutoValidate);
            // Walks down from the form's ActiveControl through nested ContainerControls, for
            // example form to UserControl to the TextBox inside it, and ends at the first control
            // that isn't a container. The first binding that throws makes the method return false,
            // and the remaining bindings are not written.
            for (Control control = ActiveControl; control != null; control = (control as ContainerControl)?.ActiveControl)
                foreach (Binding binding in control.DataBindings)
                    if (binding.DataSourceUpdateMode == DataSourceUpdateMode.OnValidation)
                        try { binding.WriteValue(); } catch (Exception) { return false; }
            return true;
        }

        /// <summary>
        /// Проверка и сохранение карнета
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e) {
            // The result is ignored; the call is there to push pending OnValidation edits into
            // currentCertificate before the checks read it.
            this.Validate(false);
            try {
                // нет ошибок ввода в полях грида в текущей закладке видимости
                this.BeforeSave();
                try {
                    // A warning lets the user choose whether to save anyway, while an
                    // AppValidateException from BeforeSave or ValidateCertificate reaches the
                    // outer catch and stops the save.
                    this.ValidateCertificate();
                } catch (AppValidateWarningException) {
                    DialogResult dr = MessageBox.Show(this, "В карнете найдены ошибки, все равно сохранить карнет?", "Предупреждение", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.No) {
                        return;
                    }
                }
            } catch (AppValidateException ave) {
                ErrorMessage.ShowAndLog(ave.Message, ave);
                return;
            }

            Arm currentArm = GlobalContextService.GetCurrentArm();
            // Only ADD, EDIT and mode 2 store the certificate; any other mode skips the store but
            // still runs the steps below, so the form closes and CertificateChanged is raised.
            if ((uint)this.Tag == ActionType.ADD || (uint)this.Tag == ActionType.EDIT || (uint)this.Tag == 2) {
                try {
                    currentAction.SaveCertificateFromEditor(currentCertificate);
                } catch (AppValidateException ave) {
                    ErrorMessage.ShowAndLog(ave.Message, ave);
                    return;
                } catch (AppException ae) {
                    ErrorMessage.ShowAndLog(ae.Message, ae);
                    return;
                } catch (Exception ex) {
                    ErrorMessage.ShowAndLog("error_certificate_save_newcertificate", ex);
                    return;
                }
            }
            // For every mode except EDIT, when an arm is current its settings are loaded, saved
            // and set back into the global context.
            if ((uint)this.Tag != ActionType.EDIT && currentArm != null) {
                IArmManager armManager = ArmManager.Instance;
                armManager.LoadArmSettings(currentArm);
                armManager.SaveArmSettings(currentArm);
                GlobalContextService.SetCurrentArm(currentArm);
            }

            // Close runs first, so FormClosed raises EditorClose before CertificateChanged reaches
            // its subscribers.
            Close();
            OnCertificateChanged();
        }


        private void FrmEditor_Load(object sender, EventArgs e) {
            // The grids are set up before DataBinding assigns their binding sources and re-binds
            // them.
            InitRepresentativeGrid();
            InitUsageGrid();
            InitCountryGrid();

            // EditorOpen is raised before any field binding exists.
            OnEditorOpen();
            DataBinding();
            InitPages((uint)this.Tag);

            // Centers tlpMain horizontally inside panel1: for a panel width of 1000 and a minimum
            // width of 800, X is 100. AutoScrollPosition.Y is zero or negative, so Y follows the
            // current scroll offset.
            tlpMain.Location = new Point((panel1.Width - tlpMain.MinimumSize.Width) / 2, panel1.Padding.Top + panel1.AutoScrollPosition.Y);
            panel1.VerticalScroll.Value = 0;

            // Читаем данные из БД  и сохраняем их в наш локальный кэш
            CountryListAction cla = new CountryListAction();
            _countryCache = cla.getList();
            _countryCacheForAddress = _countryCache.Where(x => !string.IsNullOrEmpty(x.TitleEn)).ToList();
            // EDIT and mode 2 run validation on open but discard its exceptions, so opening a
            // certificate with errors never stops the form; only what ValidateCertificate does
            // besides throwing remains.
            if ((uint)this.Tag == ActionType.EDIT || (uint)this.Tag == 2) {
                try {
                    this.ValidateCertificate();
                } catch (AppValidateException) {
                } catch (AppValidateWarningException) {
                }
            }
        }

        /// <summary>
        /// Отмена является окончательной (без сохранения в БД)
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            FrmWarningMessage frmWarningMessage = new FrmWarningMessage("message_warning", "Вы действительно хотите выйти из редактора?\nВсе не сохраненные данные будут утеряны.");
            // Any result other than OK keeps the editor open; nothing is saved on either path.
            if (frmWarningMessage.ShowDialog() == DialogResult.OK) {
                Close();
            }
        }

        /// <summary>
        /// Raised from Load before the bindings exist, always with an empty EventArgs.
        /// </summary>
        public event EditorOpenEventHandler EditorOpen;

        public virtual void OnEditorOpen() {
            if (EditorOpen != null)
                EditorOpen(this, new EventArgs());
        }

        /// <summary>
        /// Raised from FormClosed, so it fires on every way of closing, including after a save and
        /// after a cancel.
        /// </summary>
        public event EditorCloseEventHandler EditorClose;

        public virtual void OnEditorClose() {
            if (EditorClose != null)
                EditorClose(this, new EventArgs());
        }

        private void FrmEditor_FormClosed(object sender, FormClosedEventArgs e) {
            OnEditorClose();
        }

        /// <summary>
        /// Raised only after a save, once the form has closed.
        /// </summary>
        public event CertificateChangedEventHandler CertificateChanged;

        public virtual void OnCertificateChanged() {
            if (CertificateChanged != null)
                CertificateChanged(this, new EventArgs());
        }


        /// <summary>
        /// Событие, требуется в отдельных случаях, когда надо динамично изменять расзмер (высоту) richtextbox
        /// </summary>
        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e) {
            (sender as RichTextBox).Height = e.NewRectangle.Height;
        }

        /// <summary>
        /// Обработчик события колёсика мышки для отдельных RichTextBox в виду их тупости.
        /// </summary>
        public void OnRichTextBox_MouseWheel(object sender, MouseEventArgs e) {
            // пере фокусируемся на панель прокрутки, открывающуюся при пролистывании
            panel1.Focus();
        }

        private void panel1_Validating(object sender, CancelEventArgs e) {
        }

        /// <summary>
        /// Реализует вызов формы просмотра карнета на закладке Preview (pcCertificate - размещается на закладке)
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e) {
            // Tab index 1 is the preview page. The certificate is read again from bsCertificate,
            // and the report built by the list form is shown inside pcCertificate.
            if (e.TabPageIndex == 1) {
                try {
                    currentCertificate = bsCertificate.DataSource as Certificate;

                    Report report = frmCertificates.PrepareCertificatePrint(currentCertificate);
                    report.Preview = pcCertificate;
                    report.ShowPrepared();



                } catch (Exception ex) {
                    ErrorMessage.ShowAndLog("Ошибка при просмотре карнета", ex);
                    // Cancelling the tab change keeps the user on the editing page when the report
                    // fails to build.
                    e.Cancel = true;
                }
            }
        }


        /// <summary>
        /// Первый этап реализации контекстных комманд на клавиатуре
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e) {
            // Вставить
            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
                    || (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Insert)) {

                // Rich text boxes paste only Unicode text, so formatting from the clipboard does
                // not come in. The Text binding is written right away, so the certificate changes
                // without waiting for validation.
                if (sender is TextBoxBase) {
                    if (sender is RichTextBox) {
                        int len1 = (sender as TextBoxBase).TextLength;
                        int pos1 = (sender as TextBoxBase).SelectionStart;
                        (sender as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                        int len2 = (sender as TextBoxBase).TextLength;
                        // The caret goes after the pasted text: with 10 characters and the caret
                        // at 4, pasting 3 gives a length of 13 and a caret at 4 + 13 - 10 = 7. A
                        // negative result is held at 0.
                        int pos2 = pos1 + len2 - len1;
                        (sender as TextBoxBase).SelectionStart = pos2 < 0 ? 0 : pos2;
                    } else {
                        (sender as TextBoxBase).Paste();
                        (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    }
                }
                // Handled is set even when the sender isn't a text box, so the default handling of
                // the key combination is suppressed.
                e.Handled = true;
            }

            // Выделить все
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A) {
                if (sender is TextBoxBase) {
                    (sender as TextBoxBase).SelectAll();
                }
                e.Handled = true;
            }

            // Вырезать
            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.X)
                || (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Delete)) {
                // Cut acts only on a non-empty selection and afterwards puts the caret back where
                // the selection began.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0) {
                    int cursor = (sender as TextBoxBase).SelectionStart;
                    (sender as TextBoxBase).Cut();
                    (sender as TextBoxBase).DataBindings["Text"].WriteValue();
                    (sender as TextBoxBase).SelectionStart = cursor;
                }
                e.Handled = true;
            }

            // Копировать
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C) {
                // Modifiers must match exactly, so for example Ctrl+Shift+C falls through every
                // branch.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0) {
                    (sender as TextBoxBase).Copy();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Импорт товаров карнета из выбранного Excel-файла.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e) {
            String sFileName;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "XLSX|*.xlsx|XLS|*.xls";
            dlg.Title = "Выбирите Excel-файл";
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() == DialogResult.OK) {
                sFileName = dlg.FileName;
            } else { sFileName = string.Empty; }
            // A cancelled dialog leaves the name empty and ends the import with no change.
            if (string.IsNullOrEmpty(sFileName)) { return; }
            try {
                // The import returns the certificate to edit, which replaces currentCertificate
                // before the form is rebound to it.
                currentCertificate = currentAction.ImportCertificateItemFromExcel(sFileName, currentCertificate);
                RefreshFormAfterImport();
            } catch (AppException ae) {
                ErrorMessage.ShowAndLog(ae.Message, ae);
            } catch (Exception ex) {
                ErrorMessage.ShowAndLog("error_import_document", ex);
            }
        }

        private void RefreshFormAfterImport() {
            // удаление старых ссылок на items
            itemStrings.Clear();
            // As in InitFrom, at least one item row is kept, but here there is no exception for
            // mode 4.
            if (currentCertificate.Items.Count == 0) {
                currentCertificate.AddCertificateItem();
            }

            bsCertificate.DataSource = currentCertificate;
            // обновление
            bsCertificate.ResetBindings(false);
            // New BindingLists are wrapped around the new certificate's collections, so the grids
            // show the imported lists.
            bsRepresentatives.DataSource = new BindingList<RepresentativeItem>(currentCertificate.Representatives);
            bsUsages.DataSource = new BindingList<UsageItem>(currentCertificate.Usages);
            bsCountries.DataSource = new BindingList<CountryItem>(currentCertificate.Countries);

            CreatePagerCertificateItems();
            // Enabling is applied again for the current mode after the rebuilt pager.
            InitPages((uint)this.Tag);
            try {
                // As on open, validation runs and its exceptions are discarded.
                this.ValidateCertificate();
            } catch (AppValidateException) {
            } catch (AppValidateWarningException) {
            }
        }


        #region Холдер

        private void contextMenu_Opening(object sender, CancelEventArgs e) {
            // контекстное меню может иметь emty source control при клике на соответсвующее меню в таблице с товарами
            // если кликнули на товарном меню, то уже заранее все настроено
            if (sender != null && ((ContextMenuStrip)sender).SourceControl != null) {
                ((ContextMenuStrip)sender).SourceControl.Focus();
                // The default is overwritten at once by the source control's font size. Each
                // non-separator item is checked when its Tag string parses to that size, for
                // example Tag "10" for a 10 pt box; items with no Tag are unchecked. A menu opened
                // with no source control is left as it is.
                float fSize = FrmEditor.DEFAULT_FONT_SIZE;
                fSize = ((ContextMenuStrip)sender).SourceControl.Font.Size;
                foreach (ToolStripItem it in ((ContextMenuStrip)sender).Items) {
                    if (!(it is ToolStripSeparator)) {
                        if (it.Tag != null && float.Parse((string)it.Tag) == fSize) {
                            (it as ToolStripMenuItem).Checked = true;
                        } else {
                            (it as ToolStripMenuItem).Checked = false;
                        }
                    }
                }
            }
        }

        private void cmsHolder_Opening(object sender, CancelEventArgs e) {
            // Commits pending edits before the shared opening logic, so the holder menu actions
            // work with the current text.
            this.Validate();
            contextMenu_Opening(sender, e);
        }

        private void mi_holder_choose_Click(object sender, EventArgs e) {
            FrmHolderList frmHolderList = new FrmHolderList((uint)FrmHolderList.Modes.Reference);
            frmHolderList.Owner = this;
            frmHolderList.ChooseModel += OnChooseHolder;
            // Modal; a choice made in the list comes back through OnChooseHolder via the
            // ChooseModel event.
            frmHolderList.ShowDialog();
        }

        private void OnChooseHolder(object sender, ChooseEventArgs<Holder> e) {
            Certificate c = bsCertificate.DataSource as Certificate;
            if (c != null) {
                // The certificate gets a new Holder filled field by field from the chosen one, so
                // later edits here do not change the object returned by the list.
                c.HolderItem = new Holder();

                c.HolderItem.Title = e.ChoosenModel.Title;
                c.HolderItem.LastName = e.ChoosenModel.LastName;
                c.HolderItem.FirstName = e.ChoosenModel.FirstName;
                c.HolderItem.SecondName = e.ChoosenModel.SecondName;
                c.HolderItem.HolderType = e.ChoosenModel.HolderType;
                // новые адресные поля
                c.HolderItem.Country = e.ChoosenModel.Country;
                c.HolderItem.CountryCode = e.ChoosenModel.CountryCode;
                c.HolderItem.ZipCode = e.ChoosenModel.ZipCode;
                c.HolderItem.Region = e.ChoosenModel.Region;
                c.HolderItem.Town = e.ChoosenModel.Town;
                c.HolderItem.Address = e.ChoosenModel.Address;
                c.HolderItem.Phone = e.ChoosenModel.Phone;
                c.HolderItem.WebSite = e.ChoosenModel.WebSite;
                c.HolderItem.Email = e.ChoosenModel.Email;

                tbHolder.Text = e.ChoosenModel.Title;
                // The first binding on tbHolder is the HolderString one added in DataBinding;
                // writing it right away stores the new title without waiting for validation.
                tbHolder.DataBindings[0].WriteValue();

                // The address box shows the combined AddressString of the copied holder and writes
                // it back the same way.
                tbHolderAddress.Text = c.HolderItem.AddressString;
                tbHolderAddress.DataBindings[0].WriteValue();

            }
        }

        /// <summary>
        /// Nothing is added when no certificate is bound, when it has no holder, or when the holder
        /// text is blank.
        /// </summary>
        private void mi_holder_add_Click(object sender, EventArgs e) {
            // Проверка на содержание сущности и не пустой Title
            if (!(bsCertificate.DataSource is Certificate) || (bsCertificate.DataSource as Certificate).HolderItem == null || string.IsNullOrEmpty(tbHolder.Text.Trim()))
                return;

            try {
                InsertNewHolderCommand cmd = new InsertNewHolderCommand((bsCertificate.DataSource as Certificate).HolderItem);
                cmd.Execute();
            } catch (AppValidateWarningException ex) {
                // Warnings and duplicate-entry cases are only shown, while any other AppException
                // is also logged.
                ErrorMessage.Show("message_warning", ex.GetValidationErrorsString());
            } catch (AppAddNewReferenceElement ex) {
                ErrorMessage.Show("message_warning", ex.Message);
            } catch (AppException ex) {
                ErrorMessage.ShowAndLog(ex.Message, ex);
            }
        }
        #endregion

        #region contextMenuStripTextControl
        /// <summary>
        /// Меню с воззможностью выбора текста, который затем можно вырезать, вставить , скопировать, удалить
        ///
        /// Выделить всё
        ///
        /// </summary>
        private void mi_selectall_Click(object sender, EventArgs e) {
            // SourceControl is the control the context menu was opened on.
            Control c = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl;

            if (c is TextBoxBase) {
                (c as TextBoxBase).SelectAll();
            }
        }

        /// <summary>
        /// Удалить
        /// </summary>
        private void mi_delete_Click(object sender, EventArgs e) {
            Control c = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl;

            if (c is TextBoxBase) {
                TextBoxBase tb = (c as TextBoxBase);
                int start = tb.SelectionStart;
                int len = tb.SelectionLength;
                // Setting Text resets the selection, so the caret is put back at the old start:
                // "abcdef" with 3 characters selected from index 2 becomes "abf" with the caret at
                // 2. With an empty selection the text stays the same.
                tb.Text = tb.Text.Remove(start, len);
                tb.SelectionStart = start;
                tb.DataBindings[0].WriteValue();

            }


        }

        /// <summary>
        /// Вставить
        /// </summary>
        private void mi_paste_Click(object sender, EventArgs e) {
            // Does nothing unless the clipboard holds text; rich text boxes take only Unicode
            // text, and the first binding is written right after.
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text)) {
                Control c = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl;

                if (c is TextBoxBase) {
                    if (c is RichTextBox) {
                        (c as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                    } else {
                        (c as TextBoxBase).Paste();
                    }
                    (c as TextBoxBase).DataBindings[0].WriteValue();
                }
            }
        }

        /// <summary>
        /// Копировать
        /// </summary>
        private void mi_copy_Click(object sender, EventArgs e) {
            Control c = ((sender as ToolStripMenuItem).Owner as ContextMenuStrip).SourceControl;

            if (c is TextBoxBase) {
                (c as TextBoxBase).Copy();
            }
        }

        /// <summary>
        /// Вырезать из поля и положить во временное хранилище
        /// </summary>
        private void mi_cut_Click(object sender, EventArgs e) {
            // Finds the menu through GetCurrentParent and acts only when the source control is a
            // RichTextBox.
            ToolStrip ts = ((ToolStripMenuItem)sender).GetCurrentParent();
            if (ts != null) {
                Control c = (ts as ContextMenuStrip).SourceControl;

                if (c != null && c is RichTextBox) {
                    (c as RichTextBox).Cut();
                    c.DataBindings[0].WriteValue();
                }
            }
        }
        #endregion

        /// <summary>
        /// Вывод строк товаров карнета в таблицу
        /// </summary>
        private void RenderedCertificateItemsTable() {
            // Layout is suspended on both panels so that adding rows does not relayout the form
            // once per row.
            tlpMain.SuspendLayout();
            tlpTable1Content.SuspendLayout();


            // Clear removes the row controls without disposing them; they stay in itemStrings and
            // are added again below.
            tlpTable1Content.Controls.Clear();

            // One row per item, sized by a single AutoSize style.
            tlpTable1Content.RowCount = itemStrings.Count;
            tlpTable1Content.RowStyles.Clear();
            tlpTable1Content.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            for (int i = 0; i < itemStrings.Count; i++) {
                // Each item goes into column 0 of its own row, docked to the top and stretched to
                // the panel width.
                tlpTable1Content.Controls.Add(itemStrings[i], 0, i);
                itemStrings[i].Dock = DockStyle.Top;
                itemStrings[i].Width = tlpTable1Content.Width;

            }

            tlpTable1Content.ResumeLayout();
            tlpMain.ResumeLayout();

        }
    }
}
