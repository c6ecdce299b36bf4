/*
 * Partial class handlers for the passport editor's context menus and helper grids: holder name and
 * address boxes, the goods table, representatives, usages and countries. Most handlers read the
 * certificate from bsCertificate.DataSource, change it, then call ResetBindings or
 * WriteValue/ReadValue so the bound controls and the model agree. Font-size menu items keep their
 * size as a string in Tag. That string is saved into the certificate's FSize1, FSize2 or FSize3,
 * and the Init*Grid methods parse it back on load. Goods numbering is checked and rebuilt over
 * currentCertificate.Items, and the pager then moves to the failing row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Management;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util;
using JalvaTor.Carnet.Forms.reference;
using JalvaTor.Carnet.Forms.controls;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.action;
using JalvaTor.Carnet.Forms.import;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.Forms.controls.holder;
using JalvaTor.Framework.exception;

namespace JalvaTor.Carnet.Forms.editor {
    /// <summary>
    /// Редактор паспортов
    /// </summary>
    public partial class FrmEditor : Form {

        #region Обработка контекстного меню для холдера
        /// <summary>
        /// Очищает холдера
        /// </summary>
        private void mi_holder_clear_Click(object sender, EventArgs e) {
            // Acts only when the binding source holds a Certificate; any other DataSource leaves
            // the form unchanged.
            Certificate value = bsCertificate.DataSource as Certificate;
            if (value != null) {
                // Swaps in a fresh Holder instead of clearing fields one by one. The new object's
                // Title and AddressString are then copied into the boxes and pushed back through
                // the first binding of each box.
                value.HolderItem = new JalvaTor.Carnet.models.Holder();
                tbHolder.Text = value.HolderItem.Title;
                tbHolder.DataBindings[0].WriteValue();
                tbHolderAddress.Text = value.HolderItem.AddressString;
                tbHolderAddress.DataBindings[0].WriteValue();
            }
        }

        /// <summary>
        /// Меняет размер текста в холдерах
        /// </summary>
        private void mi_holder_font_Click(object sender, EventArgs e) {
            // Commits both holder boxes to the model before their fonts are replaced.
            // ContextMenuStrip.SourceControl tells which RichTextBox opened the menu, and that
            // box's SelectionFont supplies the family and style.
            if (sender != null) {
                tbHolder.DataBindings["Text"].WriteValue();
                tbHolderAddress.DataBindings["Text"].WriteValue();
                ToolStrip ts = (sender as ToolStripMenuItem).GetCurrentParent();
                if (ts != null) {
                    Control holderSource = (ts as ContextMenuStrip).SourceControl;
                    if (holderSource != null && holderSource is RichTextBox) {
                        Font srcFont = (holderSource as RichTextBox).SelectionFont;
                        // The menu item's Tag holds the point size as text. The same text is saved
                        // to FSize1, so one size applies to both the holder and address boxes.
                        float newSize = float.Parse((sender as ToolStripMenuItem).Tag as string);
                        Font destFont = new Font(srcFont.FontFamily, newSize, srcFont.Style);
                        tbHolder.Font = destFont;
                        tbHolderAddress.Font = destFont;
                        currentCertificate.FSize1 = (sender as ToolStripMenuItem).Tag as string;
                    }
                }
            }
        }

        /// <summary>
        /// Переключает полужирное очертание шрифта в холдере
        /// Если значение DataBinding имеет ошибку проверки, то очертание шрифта сбросится
        /// </summary>
        private void mi_holder_bold_Click(object sender, EventArgs e) {
            // Pending text is written to the model first. The summary warns that a binding
            // validation error resets the font style, so committing before the style change keeps
            // the new style.
            if (sender != null) {
                tbHolder.DataBindings[0].WriteValue();
                tbHolderAddress.DataBindings[0].WriteValue();
                ToolStrip ts = (sender as ToolStripMenuItem).GetCurrentParent();
                if (ts != null) {
                    Control holderSource = (ts as ContextMenuStrip).SourceControl;
                    if (holderSource != null && holderSource is RichTextBox) {
                        if ((holderSource as RichTextBox).SelectionFont != null) {
                            Font font = (holderSource as RichTextBox).SelectionFont;
                            // XOR with Bold toggles only that flag and keeps Italic or Underline.
                            // Example: Bold|Italic becomes Italic, and Regular becomes Bold.
                            FontStyle fStyle = font.Style ^ FontStyle.Bold;
                            (holderSource as RichTextBox).Font = new Font(font.FontFamily, font.Size, fStyle);
                            // Writes back through the source box's first binding after its font
                            // changed.
                            holderSource.DataBindings[0].WriteValue();
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Управляет изменением размера шрифта для таблицы описания товаров
        /// </summary>
        private void fis_mi_font_size_Click(object sender, EventArgs e) {
            // A menu item with no Tag falls back to DEFAULT_FONT_SIZE. Otherwise the Tag text is
            // parsed as the size. The change is raised through OnCertificateItemFontChange with an
            // empty string as the second argument, not applied here directly.
            float size = ((ToolStripMenuItem)sender).Tag == null ? DEFAULT_FONT_SIZE : float.Parse((string)((ToolStripMenuItem)sender).Tag);
            OnCertificateItemFontChange(this, new MacroStringFontChangeEventArgs(size, string.Empty));
        }

        /// <summary>
        /// Управляет изменением размера шрифта для таблицы описания товаров на полужирное начертание
        /// </summary>
        private void fis_mi_bold_Click(object sender, EventArgs e) {
            // The sender's Owner is the context menu. Its SourceControl is resolved by
            // GetCurrentCertificateItemString to the goods-row control that owns it, and the type
            // check skips anything else.
            Control fromControl = GetCurrentCertificateItemString(((ContextMenuStrip)((ToolStripDropDownItem)sender).Owner).SourceControl);
            if (fromControl != null && fromControl is CertificateItemString) {
                (fromControl as CertificateItemString).FontChangeBold();
            }
        }

        #region Загрузка информации

        /// <summary>
        /// Загружает список валют
        /// </summary>
        private void InitCurrencies() {
            CurrencyListAction action = new CurrencyListAction();
            // Code serves as both the displayed text and the value, so cbCurrency.SelectedValue is
            // the currency code itself.
            cbCurrency.DataSource = action.List;
            cbCurrency.DisplayMember = "Code";
            cbCurrency.ValueMember = "Code";
        }
        #endregion

        #region Валидация элементов формы
        private void textBoxDigital_KeyPress(object sender, KeyPressEventArgs e) {
            // Accepts only numeric characters and Backspace (character code 8). Every other key is
            // marked handled and so never reaches the box.
            e.Handled = !char.IsNumber(e.KeyChar) && e.KeyChar != 8 ? true : false;
        }

        /// <summary>
        /// Взлом использования DataBinding
        /// </summary>
        private void textBoxDigital_TextChanged(object sender, EventArgs e) {
            if (sender != null && sender is TextBox) {
                // Empty or whitespace-only text is replaced with "0", so the bound field is never
                // left blank after the user clears the box.
                if (string.IsNullOrEmpty((sender as TextBox).Text) || string.IsNullOrEmpty((sender as TextBox).Text.Trim())) {
                    (sender as TextBox).Text = "0";
                }
            }
        }
        #endregion

        #region Функционал монитора

        /// <summary>
        /// Выполняет подготовку перед сохранением данных
        /// </summary>
        private void BeforeSave() {
            Certificate value = bsCertificate.DataSource as Certificate;
            if (value != null) {
                // The stored reference number joins the fixed prefix shown in lbRefNo with the
                // user-typed part. Example: label "AB" and box "123" give "AB123".
                value.ReferenceNo = lbRefNo.Text + tbRefNo.Text;
                // если сохранялось до изменения строки представителей или способов использования,
                // то во вкладке не произошло обновление информации и в поле Grid могло остаться старое значение
                value.SetRepresentativeString();
                // Rebuilds the usage string for the same reason the representative string above is
                // refreshed.
                value.SetUsageString();
            }
        }
        #endregion

        #region Валидация нумерации с последующим обновлением нумерации

        /// <summary>
        /// Запускает проверку нумерации
        /// </summary>
        private void fis_mi_validate_Click(object sender, EventArgs e) {
            // Old error marks on every visible row are cleared first, so only the results of this
            // run remain.
            foreach (CertificateItemString i in itemStrings) {
                i.ResetValidationErrors();
            }

            // Numbering is only checked once all goods rows pass the pre-save validation. With
            // fill-in errors, the rows are marked and the check stops.
            ValidationResult result = ValidateCertificateItemsBeforeSaveProject();
            if (result.IsError) {
                ValidateCertificateItemStrings();
                ErrorMessage.Show("Ошибка", "Перед началом проверки нумерации товаров, необходимо исправить ошибки заполнения.");
                return;
            }

            // Ex reports the 1-based position of the first row that breaks the sequence. A correct
            // sequence ends here with a message.
            ValidateNumerationResult numerationResult = ValidateNumerationItemStringEx();
            if (!numerationResult.Result) {
                ErrorMessage.Show("Предупреждение", "Нарушена нумерация товаров.");
            } else {
                ErrorMessage.Show("Предупреждение", "Нумерация товара впорядке.");
                return;
            }

            // The page is the position divided by pageSize1, rounded up. Example: Idx 45
            // gives Ceiling(45 / 20) = 3, so page 3 is selected.
            int pageNumber = (int)Math.Ceiling(((double)(numerationResult.Idx)) / pageSize1);
            //Установим фильтр по ошибке нумерации
            cbTable1Pager.SelectedValue = pageNumber;

            // Turns the global position into a zero-based row on the selected page. Continuing the
            // example above: 45 - (3 - 1) * 20 - 1 = 4, the fifth row.
            int currentNumberInPage = numerationResult.Idx - ((pageNumber - 1) * pageSize1) - 1;
            // The bounds check keeps the index inside the rows currently loaded in itemStrings
            // before the row is flagged.
            if (-1 != currentNumberInPage && currentNumberInPage < itemStrings.Count) {
                CertificateItemString csc = itemStrings[currentNumberInPage];
                csc.SetNumericError();
            }
        }

        /// <summary>
        /// Проверяет нумерацию товаров
        /// </summary>
        /// <returns>true, если нумерация верна</returns>
        public bool ValidateNumerationItemString() {
            // The first item must start at 1. Each later item must start one past the previous
            // item's ItemOrderTo. Every item must span exactly IitemCount positions. Example:
            // counts 3, 1, 2 need ranges 1-3, 4-4, 5-6. An empty list passes.
            List<CertificateItem> list = currentCertificate.Items;
            int i = 0;
            foreach (CertificateItem item in list) {
                if (i == 0) {
                    // IitemCount is taken as the item's quantity of positions, so To = From +
                    // count - 1.
                    if (!(item.ItemOrderFrom == 1 && item.ItemOrderTo == item.ItemOrderFrom + item.IitemCount - 1)) {
                        return false;
                    }
                } else {
                    if (!(item.ItemOrderFrom == (list[i - 1].ItemOrderTo + 1) && item.ItemOrderTo == item.ItemOrderFrom + item.IitemCount - 1)) {
                        return false;
                    }
                }
                i++;
            }
            return true;
        }

        /// <summary>
        /// Проверяет нумерацию товаров
        /// </summary>
        /// <returns>Результат проверки с номером первой строки с ошибкой нумерации</returns>
        public ValidateNumerationResult ValidateNumerationItemStringEx() {
            // Uses the same rules as ValidateNumerationItemString, but returns the failing
            // position instead of a bool. Success is reported as (true, 0).
            List<CertificateItem> list = currentCertificate.Items;
            int i = 0;
            foreach (CertificateItem item in list) {
                if (i == 0) {
                    if (!(item.ItemOrderFrom == 1 && item.ItemOrderTo == item.ItemOrderFrom + item.IitemCount - 1)) {
                        // i + 1 makes the position 1-based, which the page calculation in
                        // fis_mi_validate_Click relies on.
                        return new ValidateNumerationResult(false, i + 1);
                    }
                } else {
                    if (!(item.ItemOrderFrom == (list[i - 1].ItemOrderTo + 1) && item.ItemOrderTo == item.ItemOrderFrom + item.IitemCount - 1)) {
                        return new ValidateNumerationResult(false, i + 1);
                    }
                }
                i++;
            }
            return new ValidateNumerationResult(true, 0);
        }

        /// <summary>
        /// Запускает проверку правильности номеров товаров
        /// </summary>
        private void RenumberItemString() {
            // Uses the same guard sequence as fis_mi_validate_Click. Renumbering never starts
            // while rows have fill-in errors.
            foreach (CertificateItemString itemString in itemStrings) {
                itemString.ResetValidationErrors();
            }

            ValidationResult result = ValidateCertificateItemsBeforeSaveProject();
            if (result.IsError) {
                ValidateCertificateItemStrings();
                ErrorMessage.Show("Ошибка", "Перед началом проверки нумерации товаров, необходимо исправить ошибки заполнения.");
                return;
            }

            // An already valid sequence is left untouched, so ItemOrder strings the user typed are
            // kept.
            if (ValidateNumerationItemString()) {
                return;
            }

            // Rebuilds the ranges in list order. Example: counts 3, 1, 2 get From/To 1-3, 4-4, 5-6
            // and ItemOrder "1-3", "4", "5-6". A single item is written without a dash.
            List<CertificateItem> list = currentCertificate.Items;
            int i = 0;
            foreach (CertificateItem item in list) {
                if (i == 0) {
                    item.ItemOrderFrom = 1;
                } else {
                    item.ItemOrderFrom = list[i - 1].ItemOrderTo + 1;
                }
                item.ItemOrderTo = item.ItemOrderFrom + item.IitemCount - 1;
                // Recomputes ItemOrder together with From/To so the displayed order text matches
                // the corrected range.
                item.ItemOrder = item.IitemCount == 1 ? item.ItemOrderFrom.ToString() : item.ItemOrderFrom.ToString() + "-" + item.ItemOrderTo.ToString();
                i++;
            }
        }

        /// <summary>
        /// Запускает процедуру перенумерации товаров
        /// </summary>
        private void fis_mi_renumber_Click(object sender, EventArgs e) {
            RenumberItemString();
            // Renumbering changes the model only, so the visible page is reloaded afterwards.
            RefreshCurrentPageCertificateItems();
        }

        /// <summary>
        /// Обновляет информацию на странице
        /// </summary>
        private void RefreshCurrentPageCertificateItems() {
            // Remembers the page in view, then moves the pager to page 1. Both the remembered page
            // and the page the pager now reports are validated before the list and page layer are
            // rebuilt.
            int currentPage = pagerCertificateItems.GetPageCurrent();
            pagerCertificateItems.SetPageCurrent(1);

            CertificateItemsPageValidate(pagerCertificateItems, currentPage);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();

            // Row-level error marks are redrawn only when the shown page is flagged with errors or
            // warnings. Empty rows are skipped.
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) ||
                pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent())) {
                foreach (CertificateItemString csc in itemStrings) {
                    if (!csc.IsEmptyString()) {
                        csc.ValidateStringError();
                    }
                } 
            }
        }
        #endregion

        #region Работа с импортом паспортов

        /// <summary>
        /// Обрабатывает клик кнопки загрузки из СИМ
        /// </summary>
        private void btnSim_Click(object sender, EventArgs e) {
            // The connection dialog is modal. The result arrives through the SimDownloadDocument
            // event and is handled by OnSimDownloadDocument.
            FrmSimConnection formSim = new FrmSimConnection();
            formSim.Owner = this;
            formSim.SimDownloadDocument += new FrmSimConnection.SimDownloadDocumentEventHandler(OnSimDownloadDocument);
            formSim.ShowDialog();
        }

        /// <summary>
        /// Обработчик события успешной загрузки данных по номеру из СИМ
        /// Сямая основная процедура преобразования данных из СИМ
        /// </summary>
        private void OnSimDownloadDocument(object sender, SimDownloadDocumentEventArgs e) {
            try {
                // The document is converted into a new Certificate that carries over the current
                // blank number and reference number, along with the application type from
                // settings.
                JalvaTor.Carnet.models.Certificate cert =
                    currentAction.SimDocumentPrepare(e.Document, currentCertificate.BlankNo, currentCertificate.ReferenceNo, Program.appSettings.AppType);

                // The whole certificate is replaced, so the form must be rebound through
                // RefreshFormAfterImport.
                currentCertificate = cert;
                RefreshFormAfterImport();
            } catch (AppException exc) {
                // AppException messages are shown as they are. Any other exception shows the
                // "message_error" key and is logged.
                ErrorMessage.ShowAndLog(exc.Message, exc);
            } catch (Exception exc) {
                ErrorMessage.ShowAndLog("message_error", exc);
            }
        }
        #endregion

        #region Логика обновления заявителя
        /// <summary>
        /// Выполняет обновление заявителя после его изменения
        /// Вызывается после сохранения холдера
        /// </summary>
        private void OnSaveHolderLine(object sender, EventArgs e) {
            // Runs after the holder dialog saves. It rebuilds the holder and address strings on
            // the certificate, then ReadValue pulls them from the model into the text boxes.
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                certificate.SetHolderString();
                certificate.SetHolderAddressString();
                tbHolder.DataBindings["Text"].ReadValue();
                tbHolderAddress.DataBindings["Text"].ReadValue();
                // The certificate's indexer is keyed by property name and gives the error text for
                // each field. That text feeds the error provider icons on both boxes.
                m_ErrorProvider.SetError(tbHolder, certificate["HolderItem"]);
                m_ErrorProvider.SetError(tbHolderAddress, certificate["HolderAddress"]);
            }
        }

        /// <summary>
        /// Показывает элемент редактирования холдера
        /// </summary>
        /// <param name="obj">Холдер</param>
        /// <param name="isFirstTab">Вкладка для редактирования</param>
        private void ShowHolderControl(Holder obj, bool isFirstTab) {
            // Subscribes to SaveHolderLine before showing the dialog, so the form is refreshed by
            // OnSaveHolderLine after each save. isFirstTab picks the tab: true for the name, false
            // for the address.
            HolderLineManage manage = new HolderLineManage();
            manage.SaveHolderLine += new HolderLineManage.SaveHolderLineEventHandler(OnSaveHolderLine);
            manage.EditHolderLine(obj, _countryCacheForAddress, isFirstTab);
            manage.ShowDialog(this);
        }

        /// <summary>
        /// Обработчик клика редактирования холдера
        /// </summary>
        private void mi_holder_edit_Click(object sender, EventArgs e) {
            // Opens the address tab only when the menu was raised over tbHolderAddress. Every
            // other case, including an unknown sender, falls through to the first tab.
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                ToolStripDropDownItem dropItem = sender as ToolStripDropDownItem;
                if (dropItem != null) {
                    ContextMenuStrip dropMenu = dropItem.Owner as ContextMenuStrip;
                    if (dropMenu != null && dropItem.Owner != null) {
                        if (dropMenu.SourceControl != null) {
                            if (dropMenu.SourceControl.Name.Equals("tbHolderAddress")) {
                                ShowHolderControl(certificate.HolderItem, false);
                                return;
                            }
                        }
                    }
                }
                ShowHolderControl(certificate.HolderItem, true);
            }
        }
        #endregion

        #region Кнопки управления промежуточными строками
        /// <summary>
        /// Добвление представителя
        /// </summary>
        private void btnAddRepresentative_Click(object sender, EventArgs e) {
            // A certificate holds at most five representatives. At that count the add request is
            // dropped silently.
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                try {
                    if (certificate.Representatives.Count >= 5) {
                        return;
                    }
                    RepresentativeItem proxy = new JalvaTor.Carnet.models.RepresentativeItem();
                    // The new item's Idx is the next 1-based position, for example 3 when two
                    // already exist. The item is only added to the list by the dialog's save path.
                    proxy.Idx = certificate.Representatives.Count + 1;
                    RepresentativeLineManage manage = new RepresentativeLineManage(0);
                    manage.SaveRepresentativeLine += new RepresentativeLineManage.SaveRepresentativeLineEventHandler(OnSaveRepresentativeLine);
                    manage.EditRepresentativeLine(proxy, _countryCacheForAddress, certificate);
                    manage.ShowDialog(this);
                } catch (Exception exc) {
                    ErrorMessage.ShowAndLog("Ошибка редактора", exc);
                }
            }
        }

        /// <summary>
        /// Перезагрузка после добавления представителя
        /// </summary>
        private void OnSaveRepresentativeLine(object sender, EventArgs e) {
            // Rebinds the grid to the certificate's current Representatives list after the dialog
            // saved, then moves focus back to the grid.
            bsRepresentatives.DataSource =
                new BindingList<RepresentativeItem>((bsCertificate.DataSource as Certificate).Representatives);
            bsRepresentatives.ResetBindings(false);
            dgvRepresentatives.Focus();
        }

        /// <summary>
        /// Инициализация таблицы отображения представителей
        /// </summary>
        private void InitRepresentativeGrid() {
            dgvRepresentatives.Columns["ColumnRepresentativeIdx"].DataPropertyName = "Idx";
            dgvRepresentatives.Columns["ColumnRepresentativeTitle"].DataPropertyName = "TitleString";
            dgvRepresentatives.Columns["ColumnRepresentativeAddress"].DataPropertyName = "AddressString";

            // FSize2 holds the representative grid's font size as text.
            // mi_representative_font_Click writes it, and it is parsed here when the grid is set
            // up.
            float size = float.Parse(currentCertificate.FSize2);
            dgvRepresentatives.ColumnHeadersDefaultCellStyle.Font = new Font(
                dgvRepresentatives.Font, FontStyle.Bold);
            dgvRepresentatives.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvRepresentatives.DefaultCellStyle.Font =
                new Font(dgvRepresentatives.DefaultCellStyle.Font.FontFamily, size);
            dgvRepresentatives.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgvRepresentatives.CausesValidation = true;
        }

        /// <summary>
        /// Инициализация таблицы отображения видов использования
        /// </summary>
        private void InitUsageGrid() {
            dgvUsages.Columns["ColumnUsageIdx"].DataPropertyName = "Idx";
            dgvUsages.Columns["ColumnUsageTitle"].DataPropertyName = "Title";

            // FSize3 is the usage grid's stored size, written by mi_usage_font_Click.
            float size = float.Parse(currentCertificate.FSize3);
            dgvUsages.ColumnHeadersDefaultCellStyle.Font = new Font(dgvUsages.Font, FontStyle.Bold);
            dgvUsages.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvUsages.DefaultCellStyle.Font = new Font(dgvUsages.DefaultCellStyle.Font.FontFamily, size);
        }

        /// <summary>
        /// Инициализация таблицы отображения стран
        /// </summary>
        private void InitCountryGrid() {
            dgvCountries.Columns["ColumnCountryIdx"].DataPropertyName = "Idx";
            dgvCountries.Columns["ColumnCountryTitle"].DataPropertyName = "TitleEn";
            dgvCountries.Columns["ColumnCountryCode"].DataPropertyName = "Code";
            dgvCountries.ColumnHeadersDefaultCellStyle.Font = new Font(dgvCountries.Font, FontStyle.Bold);
            dgvCountries.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // The country grid has no stored size and always starts at DEFAULT_FONT_SIZE.
            dgvCountries.DefaultCellStyle.Font =
                new Font(dgvCountries.DefaultCellStyle.Font.FontFamily, DEFAULT_FONT_SIZE);
        }

        /// <summary>
        /// Обрабочик кнопки редактирования представителя
        /// </summary>
        private void btnEditRepresentative_Click(object sender, EventArgs e) {
            // The three guards skip the action when no row is selected, the row has no index, or
            // the row is not bound to an item, for example an empty new row.
            if (dgvRepresentatives.CurrentRow == null) {
                return;
            }

            if (dgvRepresentatives.CurrentRow.Index < 0) {
                return;
            }

            if (dgvRepresentatives.CurrentRow.DataBoundItem == null) {
                return;
            }

            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                try {
                    // The row's bound RepresentativeItem is passed to the dialog for editing. The
                    // dialog's save event reloads the grid through OnSaveRepresentativeLine.
                    RepresentativeItem proxyItem = dgvRepresentatives.CurrentRow.DataBoundItem as RepresentativeItem;
                    RepresentativeLineManage manage = new RepresentativeLineManage(1);
                    manage.SaveRepresentativeLine += new RepresentativeLineManage.SaveRepresentativeLineEventHandler(OnSaveRepresentativeLine);
                    manage.EditRepresentativeLine(proxyItem, _countryCacheForAddress, certificate);
                    manage.ShowDialog(this);
                } catch (Exception exc) {
                    ErrorMessage.ShowAndLog("Ошибка редактора", exc);
                }
            }
        }

        /// <summary>
        /// Обработчик события удаления представителя
        /// Удаление строки представителя происходит не зависимо от того, есть ли ошибки у других строк 
        /// </summary>
        private void btnDeleteRepresentative_Click(object sender, EventArgs e) {
            if (dgvRepresentatives.CurrentRow == null) {
                return;
            }

            if (dgvRepresentatives.CurrentRow.Index < 0) {
                return;
            }

            if (dgvRepresentatives.CurrentRow.DataBoundItem == null) {
                return;
            }

            FrmWarningMessage warning = new FrmWarningMessage("message_warning", "Вы действительно хотите удалить представителя?");
            if (warning.ShowDialog() == DialogResult.OK) {
                // Removal goes through CertificateManager with the bound item, not a row index.
                // The grid is reset and refocused whether or not the user confirmed.
                CertificateManager.Instance.RemoveRepresentativeItem(bsCertificate.DataSource as Certificate, dgvRepresentatives.CurrentRow.DataBoundItem as RepresentativeItem);
            }
            bsRepresentatives.ResetBindings(false);
            dgvRepresentatives.Focus();
        }

        /// <summary>
        /// Выбирает представителя из шаблонов представителей
        /// </summary>
        private void btnChooseRepresentative_Click(object sender, EventArgs e) {
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                // Checks the five-representative limit before opening the template list. The limit
                // is checked again when a choice comes back.
                if (certificate.Representatives.Count >= 5) {
                    return;
                }
            }

            FrmRepresentativeList list = new FrmRepresentativeList((uint)ReferenceState.SELECT_MODE);
            list.Owner = this;
            list.ChooseModel += new FrmRepresentativeList.ChooseModelEventHandler(OnChooseRepresentative);
            list.ShowDialog();
        }

        /// <summary>
        /// Добавляет представителя в таблицу
        /// </summary>
        private void OnChooseRepresentative(object sender, ChooseEventArgs<Representative> e) {
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                try {
                    if (certificate.Representatives.Count >= 5) {
                        return;
                    }
                    RepresentativeItem rItem = new RepresentativeItem();
                    // Copies the chosen template field by field into a new RepresentativeItem with
                    // the next 1-based Idx. The item is appended straight to the certificate, with
                    // no edit dialog.
                    rItem.Idx = certificate.Representatives.Count + 1;
                    rItem.Title = e.ChoosenModel.Title;
                    rItem.LastName = e.ChoosenModel.LastName;
                    rItem.FirstName = e.ChoosenModel.FirstName;
                    rItem.SecondName = e.ChoosenModel.SecondName;
                    rItem.RepresentativeType = e.ChoosenModel.RepresentativeType;
                    rItem.Country = e.ChoosenModel.Country;
                    rItem.CountryCode = e.ChoosenModel.CountryCode;
                    rItem.ZipCode = e.ChoosenModel.ZipCode;
                    rItem.Region = e.ChoosenModel.Region;
                    rItem.Town = e.ChoosenModel.Town;
                    rItem.Address = e.ChoosenModel.Address;
                    rItem.Phone = e.ChoosenModel.Phone;
                    rItem.WebSite = e.ChoosenModel.WebSite;
                    rItem.Email = e.ChoosenModel.Email;
                    certificate.Representatives.Add(rItem);
                    bsRepresentatives.ResetBindings(false);
                    dgvRepresentatives.Focus();
                } catch (Exception exc) {
                    ErrorMessage.ShowAndLog("Ошибка редактора", exc);
                }
            }
        }

        /// <summary>
        /// Выполняет редактирование представителя при двойном нажатии по строке
        /// </summary>
        private void dgvRepresentatives_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            // Double-click, the context menu items and the buttons all share the same handlers, so
            // each route runs the same guards.
            btnEditRepresentative_Click(this, new EventArgs());
        }

        /// <summary>
        /// Метод выбора представителя из списка шаблонов
        /// </summary>
        private void mi_representative_choose_Click(object sender, EventArgs e) {
            btnChooseRepresentative_Click(this, new EventArgs());
        }

        /// <summary>
        /// Метод добавления нового представителя
        /// </summary>
        private void mi_representative_add_Click(object sender, EventArgs e) {
            btnAddRepresentative_Click(this, new EventArgs());
        }

        /// <summary>
        /// Подготовка контекстного меню грида с представителями
        /// </summary>
        private void cmsRepresentative_Opening(object sender, CancelEventArgs e) {
            // Validate commits any pending edit before the menu opens. Each item whose Tag parses
            // to the grid's current font size is then checked. Items without a Tag, such as the
            // action entries, are unchecked.
            this.Validate();
            float defaultCurrentSize = DEFAULT_FONT_SIZE;
            defaultCurrentSize = dgvRepresentatives.DefaultCellStyle.Font.Size;
            foreach (ToolStripItem i in ((ContextMenuStrip)sender).Items) {
                if (!(i is ToolStripSeparator)) {
                    if (i.Tag != null && float.Parse((string)i.Tag) == defaultCurrentSize) {
                        (i as ToolStripMenuItem).Checked = true;
                    } else {
                        (i as ToolStripMenuItem).Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик контекстного меню редактирования размера шрифта для таблицы представителя
        /// </summary>
        private void mi_representative_font_Click(object sender, EventArgs e) {
            float newSize = float.Parse((sender as ToolStripMenuItem).Tag as string);
            dgvRepresentatives.DefaultCellStyle.Font = new Font(dgvRepresentatives.DefaultCellStyle.Font.FontFamily, newSize);
            // Saving the Tag text to FSize2 lets InitRepresentativeGrid restore this size the next
            // time the certificate is loaded.
            currentCertificate.FSize2 = (sender as ToolStripMenuItem).Tag as string;
        }

        #region Обработка контекстного меню Используемые технические средства

        /// <summary>
        /// Подготовка контекстного меню грида со способами использования
        /// </summary>
        private void cmsUsage_Opening(object sender, CancelEventArgs e) {
            // Works the same way as cmsRepresentative_Opening, but compares against the usage
            // grid's font size.
            this.Validate();
            float defaultCurrentSize = DEFAULT_FONT_SIZE;
            defaultCurrentSize = dgvUsages.DefaultCellStyle.Font.Size;
            foreach (ToolStripItem i in ((ContextMenuStrip)sender).Items) {
                if (!(i is ToolStripSeparator)) {
                    if (i.Tag != null && float.Parse((string)i.Tag) == defaultCurrentSize) {
                        (i as ToolStripMenuItem).Checked = true;
                    } else {
                        (i as ToolStripMenuItem).Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик контекстного меню добавления Способа использования
        /// </summary>
        private void mi_usage_add_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Обработчик контекстного меню редактирования размера шрифта для таблицы способов использования
        /// </summary>
        private void mi_usage_font_Click(object sender, EventArgs e) {
            // Commits rtbOtherUsage before its font is replaced. The new size applies to both the
            // usage grid and that box, and is saved as FSize3.
            rtbOtherUsage.DataBindings[0].WriteValue();
            float newSize = float.Parse((sender as ToolStripMenuItem).Tag as string);
            dgvUsages.DefaultCellStyle.Font = new Font(dgvUsages.DefaultCellStyle.Font.FontFamily, newSize);
            // The family and style for rtbOtherUsage come from tbHolder's selection font, with
            // only the size taken from the menu item.
            Font currentFont = tbHolder.SelectionFont;
            rtbOtherUsage.Font = new Font(currentFont.FontFamily, newSize, currentFont.Style);
            currentCertificate.FSize3 = (sender as ToolStripMenuItem).Tag as string;
        }

        /// <summary>
        /// Метод выбора плановых операций из списка шаблонов
        /// </summary>
        private void mi_usage_choose_Click(object sender, EventArgs e) {
            btnChooseUsage_Click(this, new EventArgs());
        }

        /// <summary>
        /// Метод добавление операции использования в таблицу 
        /// </summary>
        private void OnChooseUsage(object sender, ChooseEventArgs<Usage> e) {
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                try {
                    // Only Title is copied from the chosen template, with the next 1-based Idx.
                    // Unlike representatives, usages have no count limit here.
                    UsageItem rItem = new UsageItem();
                    rItem.Idx = certificate.Usages.Count + 1;
                    rItem.Title = e.ChoosenModel.Title;
                    certificate.Usages.Add(rItem);
                    bsUsages.ResetBindings(false);
                    dgvUsages.Focus();
                } catch (Exception exc) {
                    ErrorMessage.ShowAndLog("Ошибка редактора", exc);
                }
            }
        }

        /// <summary>
        /// Обработчик контекстного меню удаления Представителя
        /// </summary>
        private void mi_representative_delete_Click(object sender, EventArgs e) {
            btnDeleteRepresentative_Click(this, new EventArgs());
        }

        /// <summary>
        /// Обработчик контекстного меню редактирования Представителя
        /// </summary>
        private void mi_representative_edit_Click(object sender, EventArgs e) {
            btnEditRepresentative_Click(this, new EventArgs());
        }

        /// <summary>
        /// Обработчик контекстного меню редактирования удаления операции использования
        /// </summary>
        private void mi_usage_delete_Click(object sender, EventArgs e) {
            btnDeleteUsage_Click(this, new EventArgs());
        }

        /// <summary>
        /// Обработчик события удаления операции использования товара
        /// </summary>
        private void btnDeleteUsage_Click(object sender, EventArgs e) {
            if (dgvUsages.CurrentRow == null) {
                return;
            }

            if (dgvUsages.CurrentRow.Index < 0) {
                return;
            }

            if (dgvUsages.CurrentRow.DataBoundItem == null) {
                return;
            }

            FrmWarningMessage warning =
                new FrmWarningMessage("message_warning", "Вы действительно хотите удалить предполагаемое использование?");
            if (warning.ShowDialog() == DialogResult.OK) {
                (bsCertificate.DataSource as Certificate).RemoveUsage(dgvUsages.CurrentRow.Index);
            }
            bsUsages.ResetBindings(false);
            dgvUsages.Focus();
        }

        /// <summary>
        /// Обработчик насажатия на кнопку выбора способов использования
        /// </summary>
        /// <remarks>Использовать только из всплывающего меню</remarks>
        private void btnChooseUsage_Click(object sender, EventArgs e) {
            // The list opens in SELECT_MODE. A chosen entry comes back through ChooseModel and is
            // handled by OnChooseUsage.
            FrmUsageList list = new FrmUsageList((uint)ReferenceState.SELECT_MODE);
            list.Owner = this;
            list.ChooseModel += new FrmUsageList.ChooseModelEventHandler(OnChooseUsage);
            list.ShowDialog();
        }

        /// <summary>
        /// Удаляет строку страны
        /// Удаление строки страны происходит не зависимо от того, есть ли ошибки у других строк 
        /// </summary>
        private void btnDeleteCountry_Click(object sender, EventArgs e) {
            if (dgvCountries.CurrentRow == null) {
                return;
            }

            if (dgvCountries.CurrentRow.Index < 0) {
                return;
            }

            if (dgvCountries.CurrentRow.DataBoundItem == null) {
                return;
            }

            FrmWarningMessage warning =
                new FrmWarningMessage("message_warning", "Вы действительно хотите удалить страну?");
            if (warning.ShowDialog() == DialogResult.OK) {
                (bsCertificate.DataSource as Certificate).RemoveCountryItem(dgvCountries.CurrentRow.Index);
            }
            bsCountries.ResetBindings(false);
            dgvCountries.Focus();
        }

        /// <summary>
        /// Обработчик насажатия на кнопку выбора стран
        /// </summary>
        /// <remarks>Использовать только из всплывающего меню</remarks>
        private void btnChooseCountry_Click(object sender, EventArgs e) {
            // The chosen country is delivered through ChooseModel to OnChooseCountryItem.
            FrmCountryList list = new FrmCountryList(true);
            list.Owner = this;
            list.ChooseModel += new FrmCountryList.ChooseModelEventHandler(OnChooseCountryItem);
            list.ShowDialog();
        }

        /// <summary>
        /// Добавляет страну в Паспорт
        /// </summary>
        private void OnChooseCountryItem(object sender, ChooseEventArgs<Country> e) {
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                try {
                    CountryItem rItem = new CountryItem();
                    // Each new country gets the next 1-based Idx and copies TitleEn and Code from
                    // the chosen entry. Duplicate countries are not filtered out.
                    rItem.Idx = certificate.Countries.Count + 1;
                    rItem.TitleEn = e.ChoosenModel.TitleEn;
                    rItem.Code = e.ChoosenModel.Code;
                    certificate.Countries.Add(rItem);
                    bsCountries.ResetBindings(false);
                    dgvCountries.Focus();
                } catch (Exception exc) {
                    ErrorMessage.ShowAndLog("Ошибка редактора", exc);
                }
            }
        }

        /// <summary>
        /// Обработчик события нажатия на кнопку добавления страны в контекстном меню
        /// </summary>
        private void mi_country_choose_Click(object sender, EventArgs e) {
            btnChooseCountry_Click(this, new EventArgs());
        }

        /// <summary>
        /// Обработчик события нажатия на кнопку удаления страны в контекстном меню
        /// </summary>
        private void mi_country_delete_Click(object sender, EventArgs e) {
            btnDeleteCountry_Click(this, new EventArgs());
        }

        /// <summary>
        /// Обработчик события двойного клика на холдере
        /// </summary>
        private void tbHolder_DoubleClick(object sender, EventArgs e) {
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                // Double-clicking the holder name opens the holder dialog on its first tab.
                ShowHolderControl(certificate.HolderItem, true);
            }
        }
        /// <summary>
        /// Обработчик события двойного клика на адресе холдера
        /// </summary>
        private void tbHolderAddress_DoubleClick(object sender, EventArgs e) {
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (certificate != null) {
                // Double-clicking the address opens the same dialog on the address tab.
                ShowHolderControl(certificate.HolderItem, false);
            }
        }
        #endregion
        #endregion
    }
}
