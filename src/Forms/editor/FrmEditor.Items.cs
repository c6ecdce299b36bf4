/*
 * Manages the certificate's goods table in the editor form: the items are split into pages of
 * pageSize1, and only the current page gets row controls, which are held in itemStrings. Paging
 * (links, page selector, adding, inserting and deleting rows) follows one sequence. It rebuilds or
 * moves pagerCertificateItems, revalidates the affected pages so the pager knows which pages have
 * errors or warnings, rebuilds itemStrings from the current page, and refreshes the footer.
 * Validation works at two levels: item data across all pages, and visual marks on the rows shown
 * now. ValidateCertificate combines these with field, representative and numbering checks and
 * reports failure by throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ascend.Windows.Forms;
using NHibernate;
using NHibernate.Context;
using JalvaTor.Carnet.command;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.Forms.controls;
using JalvaTor.Carnet.Forms.reference;
using JalvaTor.Carnet.util;
using JalvaTor.Carnet.util.exception;
using JalvaTor.Framework.exception;
using FastReport;
using FastReport.Data;
using FastReport.Export.Pdf;
using log4net;
using Environment = System.Environment;
using NHibernate.Impl;
using FastReport.Export.Image;
using FastReport.Export.RichText;

namespace JalvaTor.Carnet.Forms.editor {
    /// <summary>
    /// Description of FrmEditor.
    /// </summary>
    public partial class FrmEditor : Form {

        #region Сертификаты и Приложения
        
        /// <summary>
        /// Добавить строку о товаре без перерисовки контролов
        /// </summary>
        private void AddCertificateItemWithoutRender(CertificateItem item) {
            // Creates a row control for one goods item, bound to this form and the current
            // certificate, and only appends it to itemStrings. Nothing is laid out until
            // RenderedCertificateItemsTable runs, so UpdateCertificateItemList can build a whole
            // page before drawing once.
            CertificateItemString itemString = new CertificateItemString(this, item, currentCertificate);
            itemStrings.Add(itemString);
        }
        
        /// <summary>
        /// Сброс значений "Пометки" для элементов формы
        /// </summary>
        private void ResetValidationErrors() {

            // Clears the form-level marks first, then the marks on each row of the current page.
            // Rows on other pages have no controls, so their state exists only as the pager's
            // error and warning pages.
            m_WarningProvider.ClearErrors();
            m_ErrorProvider.ClearErrors();
            
            foreach (CertificateItemString itemString in itemStrings) {
                itemString.ResetValidationErrors();
            }
        }
        
        /// <summary>
        /// Валидация сертификата
        /// </summary>
        private void ValidateCertificate() {

            // The stages run in a fixed order, and the first failing stage throws, so later stages
            // are skipped: fields and goods first, then representatives, then numbering. result
            // carries only the goods outcome; field problems are detected through
            // m_ErrorProvider.HasErrors.
            ValidationResult result = new ValidationResult();
             
            // Returns quietly when no certificate is bound, so calling this before a certificate
            // is loaded raises nothing.
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (null == certificate)
                return;

            // Marks from the previous run are cleared before new ones are set, and the raw text is
            // stored before the certificate's indexer is read for field messages.
            ResetValidationErrors();
            SaveUnformattedText();
            
            // Each field control gets the message that the certificate's indexer returns for the
            // property name given.
            m_ErrorProvider.SetError(tbRefNo, certificate["ReferenceNo"]);
            m_ErrorProvider.SetError(tbHolder, certificate["HolderItem"]);
            m_ErrorProvider.SetError(tbHolderAddress, certificate["HolderAddress"]);
            m_ErrorProvider.SetError(tbSumText, certificate["SumText"]);
            m_ErrorProvider.SetError(cbCurrency, certificate["Currency"]);
            
            // Scans every goods item of the certificate, not only the current page; the next call
            // then marks the rows that are visible now.
            ValidationResult certificateItemsErrors = ValidateCertificateItemsBeforeSaveProject();
            if (certificateItemsErrors.IsError) {
                result.IsError = true;
            } else if (certificateItemsErrors.IsWarning) {
                result.IsWarning = true;
            }
            ValidateCertificateItemStrings();
            
            // Errors take precedence: the warning exception is raised only when neither the goods
            // result nor the error provider reports an error.
            if (result.IsError || m_ErrorProvider.HasErrors) {
                 throw new AppValidateException("Не все данные заполнены правильно");
            } else if (!m_ErrorProvider.HasErrors && result.IsWarning) {
                throw new AppValidateWarningException("Не все данные заполнены правильно");
            }
            
            // A result of -1 means no representative has any filled field; any index inside
            // Representatives makes validation fail.
            int errorRepresentativeItem = ValidateRepresentatives();
            if(errorRepresentativeItem > -1 && errorRepresentativeItem < certificate.Representatives.Count) {
                throw new AppValidateException("Данные по представителям заполнены не правильно\n");
            }
            
            ValidateNumerationResult numerationResult = ValidateNumerationItemStringEx();
            if(!numerationResult.Result) {
                // Idx is treated as a 1-based position across all pages. With pageSize1 = 10 and
                // Idx = 23, idxPage is ceil(2.3) = 3 and idxString is 23 - 20 - 1 = 2, the third
                // row of page 3.
                int idxPage = (int)Math.Ceiling((decimal) numerationResult.Idx / pageSize1);
                // When the page differs, setting the selector runs
                // cbTable1Pager_SelectedValueChanged, which rebuilds itemStrings for that page.
                // The index computed next therefore refers to the rows of the page just shown.
                cbTable1Pager.SelectedValue = idxPage;
                int idxString = numerationResult.Idx - (idxPage - 1)* pageSize1 - 1;
                // The row is marked only when the index falls inside the rebuilt row list; the
                // exception below is raised either way.
                if ((-1 != idxString) && (idxString < itemStrings.Count)) {
                    CertificateItemString itemString = itemStrings[idxString];
                    itemString.SetNumericError();
                }
                throw new AppValidateException("Нарушена нумерация товаров.");
            }
        }

        /// <summary>
        /// Проверить заполненность хотя бы одного из полей представителя
        /// </summary>
        /// <returns>-1 - ни одно поле не заполнено, >=0 - индекс первого представителя с заполненными полями</returns>
        private int ValidateRepresentatives() {
            // Returns -1 when no certificate is bound.
            Certificate certificate = bsCertificate.DataSource as Certificate;
            if (null == certificate)
                return -1;

            // The list is not cleared between representatives, but the method returns as soon as
            // it holds anything. The count test therefore concerns only the representative being
            // examined.
            List<string> listValues = new List<string>();

            string value;

            foreach (RepresentativeItem representativeItem in certificate.Representatives) {
                // Null entries in Representatives are skipped.
                if (null == representativeItem) continue;

                // Physical persons are checked by their three name parts, other types by their
                // title; the address and contact fields below are checked for both.
                if (representativeItem.RepresentativeType.Equals(OwnerTypeEnum.PhysicalOwner)) {
                    value = representativeItem["LastName"];
                    if (!string.IsNullOrEmpty(value)) {
                        listValues.Add(value);
                    }

                    value = representativeItem["FirstName"];
                    if (!string.IsNullOrEmpty(value)) {
                        listValues.Add(value);
                    }

                    value = representativeItem["SecondName"];
                    if (!string.IsNullOrEmpty(value)) {
                        listValues.Add(value);
                    }
                } else {
                    value = representativeItem["Title"];
                    if (!string.IsNullOrEmpty(value)) {
                        listValues.Add(value);
                    }
                }

                value = representativeItem["CountryCode"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["ZipCode"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Region"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Town"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Address"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Phone"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Email"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["WebSite"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                // Example: with three representatives where only the second has a Town, the first
                // pass adds nothing and the second pass returns 1.
                if (listValues.Count > 0)
                    return certificate.Representatives.IndexOf(representativeItem);
            }
            return -1;
        }
        
        /// <summary>
        /// Joins every non-empty field of one representative with line breaks, name parts first,
        /// then address and contacts. Returns an empty string for a null item or one with no filled
        /// field. Unlike ValidateRepresentatives, it reads the three name parts whatever the
        /// representative type and never reads Title.
        /// </summary>
        private string ValidateRepresentativeItem(RepresentativeItem representativeItem)
        {
            List<string> listValues = new List<string>();
            
            if (null != representativeItem) {
                string value;
                
                value = representativeItem["LastName"];
                if (!string.IsNullOrEmpty(value))
                {
                    listValues.Add(value);
                }

                value = representativeItem["FirstName"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["SecondName"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["CountryCode"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["ZipCode"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Region"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Town"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Address"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Phone"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["Email"];
                if(!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }

                value = representativeItem["WebSite"];
                if (!string.IsNullOrEmpty(value)) {
                    listValues.Add(value);
                }
                
                if(listValues.Count > 0) {
                    return string.Join(Environment.NewLine, listValues.ToArray());
                }
            }
            
            return "";
        }

        /// <summary>
        /// Сохранить сырые данные
        /// </summary>
        private void SaveUnformattedText() {
            // Calls the certificate's four Set...String methods in turn; ValidateCertificate runs
            // this after clearing marks and before reading field messages from the certificate.
            currentCertificate.SetHolderString();
            currentCertificate.SetHolderAddressString();
            currentCertificate.SetRepresentativeString();
            currentCertificate.SetUsageString();
        }
        
        /// <summary>
        /// Валидация строчек товаров
        /// </summary>
        private void ValidateCertificateItemStrings() {

            // Only rows of the current page have controls, so only they are checked here; blank
            // rows are skipped and receive no mark.
            foreach (CertificateItemString itemString in itemStrings) {

                if (itemString.IsEmptyString())
                    continue;

                itemString.ValidateStringError();
            }
        }
        
        /// <summary>
        /// Добавить строку товара
        /// </summary>
        private void AddCertificateItem()
        {
            (bsCertificate.DataSource as Certificate).AddCertificateItem();
            // The pager is rebuilt because adding an item can raise the page count, for example
            // from 2 to 3 when the 21st item is added with pageSize1 = 10.
            CreatePagerCertificateItems();
            // The last-page link handler is called directly with a dummy link, so the same
            // revalidation and redraw run as on a click, leaving the table on the last page.
            linkLastPager1_LinkClicked(this, new LinkLabelLinkClickedEventArgs(new LinkLabel.Link()));
            // Relies on the last control of the table being the newly added row after that redraw;
            // it receives focus and is scrolled into view.
            tlpTable1Content.Controls[tlpTable1Content.Controls.Count - 1].Select();
            panel1.ScrollControlIntoView(tlpTable1Content.Controls[tlpTable1Content.Controls.Count - 1]);
        }

        /// <summary>
        /// Вставить строку товара
        /// </summary>
        private void InsertCertificateItem(CertificateItemString currentString)
        {
            int idx;
            // Insertion happens only when the row belongs to the current page and its item still
            // belongs to the certificate; otherwise nothing changes. idx is the row's position on
            // the current page.
            if (itemStrings.Contains(currentString) && currentString.GetCertificateItem() != null && currentCertificate.Items.Contains(currentString.GetCertificateItem())) {
                 idx = itemStrings.IndexOf(currentString);  //index of current string
                currentCertificate.InsertCertificateItem(currentString.GetCertificateItem());
            } else {
                return;
            }
            
            // The current page number is saved and restored around the rebuild, because a new
            // pager object replaces the old one.
            int page = pagerCertificateItems.GetPageCurrent();
            CreatePagerCertificateItems();
            pagerCertificateItems.SetPageCurrent(page);

            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            // Selects the row just above the original position, or the first row: idx = 3 selects
            // control 2, and idx = 0 selects control 0.
            int resultIdx = (idx < 1 || idx > itemStrings.Count) ? 0 : idx - 1;
            tlpTable1Content.Controls[resultIdx].Select();
            panel1.ScrollControlIntoView(tlpTable1Content.Controls[resultIdx]);
        }
        
        /// <summary>
        /// Удалить строку товара
        /// </summary>
        private void DeleteCertificateItemString(CertificateItemString currentString) {
            // Decided before removal: when the page shows only one row, deleting it can leave that
            // page empty, so the page index is stepped back below.
            bool needResetPagePosition = (itemStrings.Count == 1);
            
            if (itemStrings.Contains(currentString) && currentString.GetCertificateItem() != null && currentCertificate.Items.Contains(currentString.GetCertificateItem())) {
                currentCertificate.RemoveCertificateItem(currentString.GetCertificateItem());
            }
            
            // The certificate is never left without items; a blank one is added when the last is
            // removed.
            if ((bsCertificate.DataSource as Certificate).Items.Count == 0)
                AddCertificateItem();
            
            int page = pagerCertificateItems.GetPageCurrent();
            CreatePagerCertificateItems();
            // Example with pageSize1 = 10 and 21 items, on page 3: deleting the single row there
            // leaves 20 items and 2 pages, so page 2 is shown. Page 1 is never stepped back.
            pagerCertificateItems.SetPageCurrent((needResetPagePosition && page > 1) ? page - 1 : page);
            
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();

            // Focus moves to the first row of the shown page, since the deleted row's control no
            // longer exists.
            tlpTable1Content.Controls[0].Select();
            panel1.ScrollControlIntoView(tlpTable1Content.Controls[0]);
            
            // Rows receive marks only if the rebuilt pager flagged the shown page as having
            // errors.
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()))
                ValidateCertificateItemStrings();
        }

        private void btnImportCertificate_Click(object sender, EventArgs e) {
        }

        private void btnImportAnnex_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Walks up the parent chain until it reaches a row control. When there is none, it returns
        /// the top-level ancestor, so callers must check the type of the result.
        /// </summary>
        private Control GetCurrentCertificateItemString(Control menuCallControl) {
            if (menuCallControl is CertificateItemString || menuCallControl.Parent == null)
                return menuCallControl;
            return GetCurrentCertificateItemString(menuCallControl.Parent);
        }

        private void cmsCertificateItem_Opening(object sender, CancelEventArgs e) {
            // Commits the pending edit of the focused control before the menu acts on it, then
            // runs the shared opening logic.
            this.Validate();
            contextMenu_Opening(sender, e);
            ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
            // Focus moves to the control the menu was opened on, so the text commands act on that
            // control.
            contextMenuStrip.SourceControl.Focus();


            //Устанавливаем видимость
            fis_mi_choose_good.Visible = false;
            // The goods and country commands start hidden and are shown below only for fields
            // whose Tag asks for them. The source control is expected to carry a non-null Tag.
            fis_mi_add_good.Visible = false;
            fis_mi_choose_country.Visible = false;
            //установка размера шрифта
            if (!contextMenuStrip.SourceControl.Tag.Equals("Title")) {
                fis_mi_font_size_8.Visible = false;
                fis_mi_font_size_9.Visible = false;
                fis_mi_font_size_10.Visible = false;
                fis_mi_font_size_11.Visible = false;
                fis_mi_font_size_12.Visible = false;

                fis_mi_separator11.Visible = false;
            } else {
                fis_mi_separator11.Visible = true;
                fis_mi_choose_good.Visible = true;
                fis_mi_add_good.Visible = true;
                fis_mi_font_size_8.Visible = true;
                fis_mi_font_size_9.Visible = true;
                fis_mi_font_size_10.Visible = true;
                fis_mi_font_size_11.Visible = true;
                fis_mi_font_size_12.Visible = true;

                // Each font-size item keeps its size as text in Tag. The item whose parsed size
                // equals the field's current font size is checked, and all others are unchecked;
                // for example, a 10-point field checks the item tagged "10".
                float fontSize = contextMenuStrip.SourceControl.Font.Size;

                foreach (ToolStripItem menuItem in contextMenuStrip.Items) {
                    if (menuItem is ToolStripSeparator) {
                        continue;
                    }
                    if (menuItem.Tag != null && float.Parse((string)menuItem.Tag) == fontSize) {
                        (menuItem as ToolStripMenuItem).Checked = true;
                    } else {
                        (menuItem as ToolStripMenuItem).Checked = false;
                    }
                }
            }
            Object cSourceControl = contextMenuStrip.SourceControl;
            // Cut, copy and delete are enabled only when the text box has selected text; for other
            // control types their state is left as it was.
            if (cSourceControl != null && cSourceControl is TextBoxBase) {
                if (((cSourceControl as TextBoxBase).SelectedText.Length) == 0) {
                    cmsCertificateItem.Items["fis_mi_text_cut"].Enabled = false;
                    cmsCertificateItem.Items["fis_mi_text_copy"].Enabled = false;
                    cmsCertificateItem.Items["fis_mi_text_delete"].Enabled = false;

                } else {
                    cmsCertificateItem.Items["fis_mi_text_cut"].Enabled = true;
                    cmsCertificateItem.Items["fis_mi_text_copy"].Enabled = true;
                    cmsCertificateItem.Items["fis_mi_text_delete"].Enabled = true;
                }
            }

            //Страны
            if (contextMenuStrip.SourceControl.Tag.Equals("Country")) {
                fis_mi_choose_country.Visible = true;
            }
        }

        /// <summary>
        /// Same parent walk as GetCurrentCertificateItemString; the menu handlers below use this
        /// one.
        /// </summary>
        private Control GetCurrentItemString(Control menuCallControl) {
            if (menuCallControl is CertificateItemString || menuCallControl.Parent == null)
                return menuCallControl;
            return GetCurrentItemString(menuCallControl.Parent);
        }

        private void fis_mi_choose_good_Click(object sender, EventArgs e) {
            // The clicked item's owner is the context menu, whose SourceControl is the field the
            // menu was opened on.
            ContextMenuStrip owner = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            Control control = owner.SourceControl;
            if (control != null) {
                Control currentControl = GetCurrentItemString((owner.SourceControl));
                if (currentControl != null) {
                    // The product list opens in select mode and receives the row. The chosen
                    // product comes back through OnChooseProduct, which reads the row from the
                    // list form.
                    FrmProductList frmProductList = new FrmProductList((uint)ReferenceState.SELECT_MODE, currentControl as CertificateItemString) {Owner = this};
                    frmProductList.ChooseModel += OnChooseProduct;
                    frmProductList.ShowDialog();
                }
            }
        }
        
        /// <summary>
        /// Выбрать страну
        /// </summary>
        private void fis_mi_choose_country_Click(object sender, EventArgs e) {
            ContextMenuStrip owner = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            Control control = owner.SourceControl;
            if (control != null) {
                Control currentControl = GetCurrentItemString((owner.SourceControl));
                if (currentControl != null) {
                    // Same pattern as the product choice: the row travels with the country list,
                    // and OnChooseCountry applies the chosen country code.
                    FrmCountryList frmCountryList = new FrmCountryList(currentControl as CertificateItemString) {Owner = this};
                    frmCountryList.ChooseModel += OnChooseCountry;
                    frmCountryList.ShowDialog();
                }
            }
        }
        
        private void OnChooseCountry(object sender, ChooseEventArgs<Country> e) {
            if (sender is FrmCountryList) {
                // The target row is taken from the form that raised the event; the row's pending
                // edits are saved before the country code is written.
                CertificateItemString itemString = (sender as FrmCountryList).certificateItemString;
                itemString.SaveChanges();
                itemString.SetCountry(e.ChoosenModel.Code);
            }
        }

        private void fis_mi_add_good_Click(object sender, EventArgs e) {
            ContextMenuStrip owner = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            Control control = owner.SourceControl;
            if (control != null) {
                // Only the title field with non-blank text can add a new product, and the trimmed
                // text becomes its name.
                if (!control.Name.Equals("tbTitle")) {
                    return;
                }
                if (string.IsNullOrEmpty(control.Text.Trim()))
                    return;
                try {
                    InsertNewProductCommand insertNewProductCommand = new InsertNewProductCommand(control.Text.Trim());
                    insertNewProductCommand.Execute();
                } catch (AppAddNewReferenceElement cex) {
                    // A failure to add the reference element is shown as a warning without
                    // logging.
                    ErrorMessage.Show("message_warning", cex.Message);
                }
                catch (AppException aex) {
                    // Any other application error is both shown and logged.
                    ErrorMessage.ShowAndLog(aex.Message, aex);
                }
            }
        }
        
        private void OnChooseProduct(object sender, ChooseEventArgs<Product> e) {
            if (sender is FrmProductList) {
                // The row saves its pending edits before the chosen product's title is written
                // into it.
                CertificateItemString itemString = (sender as FrmProductList).certificateItemString;
                itemString.SaveChanges();
                itemString.SetProduct(e.ChoosenModel.Title);
            }
        }

        /// <summary>
        /// Добавить
        /// </summary>
        private void fis_mi_add_Click(object sender, EventArgs e) {
            ContextMenuStrip owner = ((ToolStripMenuItem)sender).Owner as ContextMenuStrip;
            Control control = owner.SourceControl;
            if (control != null) {
                // A row is looked up only to confirm the menu came from the table; the clicked row
                // is not passed to AddCertificateItem.
                Control currentControl = GetCurrentItemString((owner.SourceControl));
                if (currentControl != null) {
                    AddCertificateItem();
                }
            }
        }

        /// <summary>
        ///  Вставить
        /// </summary>
        private void fis_mi_insert_Click(object sender, EventArgs e) {
            ContextMenuStrip owner = ((ToolStripMenuItem) sender).Owner as ContextMenuStrip;
            if (null != owner) {
                Control sourceControl = owner.SourceControl;
                if (null != sourceControl) {
                    Control currentControl = GetCurrentItemString((sourceControl));
                    // The type check is needed because the parent walk can return a control that
                    // is not a row.
                    if (null != currentControl && currentControl is CertificateItemString) {
                        InsertCertificateItem(currentControl as CertificateItemString);
                    }
                }
            }
        }

        /// <summary>
        ///  Удалить
        /// </summary>
        private void fis_mi_delete_Click(object sender, EventArgs e) {
            ContextMenuStrip owner = ((ToolStripMenuItem) sender).Owner as ContextMenuStrip;
            if (null != owner) {
                Control sourceControl = owner.SourceControl;
                if (null != sourceControl) {
                    Control currentControl = GetCurrentItemString((sourceControl));
                    if (null != currentControl && currentControl is CertificateItemString) {
                        DeleteCertificateItemString(currentControl as CertificateItemString);
                    }
                }
            }
        }

        /// <summary>
        /// Обновить состояние подвала для таблицы 1
        /// </summary>
        private void UpdateCertificateItemPageLayer()
        {
            // Does nothing before the first pager is created.
            if (null == pagerCertificateItems)
                return;
            
            // First and previous are enabled together, as are next and last, from the pager's
            // position.
            linkFirstPager1.Enabled = linkPrevPager1.Enabled = pagerCertificateItems.HasPrevious();
            linkNextPager1.Enabled = linkLastPager1.Enabled = pagerCertificateItems.HasNext();

            // Rebuilds the rows for the current page. Setting the selector afterwards does not
            // switch pages again, because the change handler ignores a value equal to the current
            // page.
            UpdateCertificateItemList(pagerCertificateItems);
            cbTable1Pager.SelectedValue = pagerCertificateItems.GetPageCurrent();
            tbTable1Total.Text = pagerCertificateItems.GetPageTotal().ToString();
            // Counts all items of the certificate, not only those on the shown page.
            lbTable1Pager1.Text = "Всего товаров: " + currentCertificate.Items.Count;
        }
        
        /// <summary>
        /// На первую страничку 1 таблицы
        /// </summary>
        private void linkFirstPager1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The old page number is kept so that both the page being left and the page being
            // entered are revalidated; edits made on the old page may have changed its flag.
            int pageCurrent = pagerCertificateItems.GetPageCurrent();
            
            pagerCertificateItems.FirstPage();
            
            CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            
            // Row marks are drawn only on a page flagged with errors or warnings, and blank rows
            // are skipped.
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent())) {
                foreach (CertificateItemString itemString in itemStrings) {
                    if (itemString.IsEmptyString())
                        continue;
                    
                    itemString.ValidateStringError();
                }
            }
        }
        
        /// <summary>
        /// Обновить список строчек товара
        /// </summary>
        private void UpdateCertificateItemList(Pager pager) {
            // A fresh list replaces the old one, so a previously held reference to itemStrings no
            // longer tracks the rows shown.
            itemStrings = new List<CertificateItemString>();
            
            int idx = 0;
            foreach (CertificateItem item in GetCertificateItems(pager)) {
                AddCertificateItemWithoutRender(item);
                idx++;
            }

            // Draws the table once, after all row controls for the page exist.
            RenderedCertificateItemsTable();
        }
        
        /// <summary>
        /// Получить товары для текущей страницы
        /// </summary>
        private IEnumerable<CertificateItem> GetCertificateItems(Pager pager)
        {
            // Pages are 1-based: page 3 with pageSize1 = 10 skips 20 items and takes up to 10, and
            // a page past the end yields nothing.
            return currentCertificate.Items.Skip((pager.GetPageCurrent() - 1) * pageSize1).Take(pageSize1);
        }
        
        /// <summary>
        /// Same revalidate-and-redraw sequence as the first-page handler, moving one page back.
        /// </summary>
        private void linkPrevPager1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            int pageCurrent = pagerCertificateItems.GetPageCurrent();
            
            pagerCertificateItems.Previous();
            
            CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent())) {
                foreach (CertificateItemString itemString in itemStrings) {
                    if (itemString.IsEmptyString())
                        continue;
                    
                    itemString.ValidateStringError();
                }
            }
        }

        /// <summary>
        /// На следующую страницу 1 таблицы
        /// </summary>
        private void linkNextPager1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            
            // Same sequence as linkFirstPager1_LinkClicked, moving one page forward.
            int pageCurrent = pagerCertificateItems.GetPageCurrent();
            
            pagerCertificateItems.Forward();
            
            CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent())) {
                foreach (CertificateItemString itemString in itemStrings) {
                    if (itemString.IsEmptyString())
                        continue;
                    
                    itemString.ValidateStringError();
                }
            }
        }

        /// <summary>
        /// На последнюю страницу 1 таблицы
        /// </summary>
        private void linkLastPager1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            
            // Same sequence, jumping to the last page; AddCertificateItem also calls this handler
            // directly.
            int pageCurrent = pagerCertificateItems.GetPageCurrent();
            
            pagerCertificateItems.LastPage();
            
            CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
            CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
            
            UpdateCertificateItemList(pagerCertificateItems);
            UpdateCertificateItemPageLayer();
            
            if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent())) {
                foreach (CertificateItemString itemString in itemStrings) {
                    if (itemString.IsEmptyString())
                        continue;
                    
                    itemString.ValidateStringError();
                }
            }
        }

        /// <summary>
        /// Инициализация комбобокса для таблицы 1
        /// </summary>
        private void InitPagerCertificateItemList(Pager pager) {
            
            if (pager != null) {
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                
                // Builds the entries "1" to "N", mapped to page numbers 1 to N; with zero pages
                // the list is empty.
                for (int i = 1; i <= pager.GetPageTotal(); i++) {
                    dictionary.Add("" + i, i);
                }
                
                // The handler is detached while the data source and selection are replaced, so
                // rebinding does not trigger a page change, and then attached again.
                cbTable1Pager.SelectedValueChanged -= cbTable1Pager_SelectedValueChanged;
                cbTable1Pager.DisplayMember = "Key";
                cbTable1Pager.ValueMember = "Value";
                cbTable1Pager.DataSource = new BindingSource(dictionary, null);
                cbTable1Pager.SelectedValue = pager.GetPageCurrent();
                cbTable1Pager.SelectedValueChanged += cbTable1Pager_SelectedValueChanged;
            }
        }
        
        /// <summary>
        /// Обработчик выбора страницы 1 таблицы
        /// </summary>
        private void cbTable1Pager_SelectedValueChanged(object sender, EventArgs e) {
            if (null != pagerCertificateItems) {
                
                object value = cbTable1Pager.SelectedValue;
                
                // The selected value is a boxed int. A selection equal to the current page is
                // ignored, which keeps the footer refresh from switching pages again.
                if (value != null && !value.Equals(pagerCertificateItems.GetPageCurrent())) {
                    
                    int pageCurrent = pagerCertificateItems.GetPageCurrent();
                    
                    // The cast relies on the values bound in InitPagerCertificateItemList being
                    // page numbers of type int.
                    pagerCertificateItems.SetPageCurrent((int) value);
                    
                    CertificateItemsPageValidate(pagerCertificateItems, pageCurrent);
                    CertificateItemsPageValidate(pagerCertificateItems, pagerCertificateItems.GetPageCurrent());
                    
                    UpdateCertificateItemList(pagerCertificateItems);
                    UpdateCertificateItemPageLayer();
                    
                    if (pagerCertificateItems.IsErrorPage(pagerCertificateItems.GetPageCurrent()) || pagerCertificateItems.IsWarningPage(pagerCertificateItems.GetPageCurrent())) {
                        foreach (CertificateItemString itemString in itemStrings) {
                            if (itemString.IsEmptyString())
                                continue;
                            
                            itemString.ValidateStringError();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Обработчик изменения фокуса 
        /// </summary>
        private void cbTable1Pager_Leave(object sender, EventArgs e) {
            if (null != pagerCertificateItems) {
                // Handles a page number typed into the selector when focus leaves it.
                string text = cbTable1Pager.Text;
                
                int number;
                bool isNumber = int.TryParse(text, out number);
                
                // Non-numbers, negatives and numbers above the page count restore the current
                // page. Example with 3 pages: "5" restores the current page, "2" switches to page
                // 2 through the change handler, and "0" passes this test but fails the next one,
                // so nothing changes.
                if (!isNumber || number < 0 || number > pagerCertificateItems.GetPageTotal()) {
                    cbTable1Pager.SelectedValue = pagerCertificateItems.GetPageCurrent();
                    return;
                }
                
                if (!string.IsNullOrEmpty(text) && number > 0 && number <= pagerCertificateItems.GetPageTotal() && number != pagerCertificateItems.GetPageCurrent()) {
                    cbTable1Pager.SelectedValue = number;
                }
            }
        }

        /// <summary>
        /// Создать pager "Список товаров"
        /// </summary>
        private void CreatePagerCertificateItems() {
            // The page count is the item count divided by pageSize1, rounded up: 25 items with
            // pageSize1 = 10 give 3 pages, and 0 items give 0.
            pagerCertificateItems = new Pager(1, (int) Math.Ceiling(currentCertificate.Items.Count / (double) pageSize1));
            
            // All pages are flagged before the selector is bound, so the owner-drawn list shows
            // their colors from the start.
            CertificateItemsPagesValidate(pagerCertificateItems);
             
            InitPagerCertificateItemList(pagerCertificateItems);
        }
        
        /// <summary>
        /// Валидация страниц таблицы "Список товаров"
        /// </summary>
        private void CertificateItemsPagesValidate(Pager pager) {
            // Only the error page set is cleared before the rescan.
            pager.ErrorPages.Clear();
            
            for (int i = 1; i <= pager.GetPageTotal(); i++) {
                IEnumerable<CertificateItem> items = currentCertificate.Items.Skip((i - 1) * pageSize1).Take(pageSize1);
                foreach (CertificateItem item in items) {
                    // Blank items are skipped. The first error flags the page and stops that
                    // page's scan, while a warning flags it and the scan continues, so a later
                    // error on the same page is still recorded.
                    if (item.IsEmptyString())
                        continue;
                    
                    ValidationResult validationResult = item.ValidateError();
                    if (validationResult.IsError) {
                        pager.AddErrorPage(i);
                        break;
                    } else if (validationResult.IsWarning) {
                        pager.AddWarningPage(i);
                    }
                }
            }
        }
        
        /// <summary>
        /// Перерисовка выпадающего списка для страниц "Список товаров"
        /// </summary>
        private void cbTable1Pager_DrawItem(object sender, DrawItemEventArgs e) {
            
            // The background is drawn before the early return, so the box is painted even when
            // there is no item to draw (negative index).
            e.DrawBackground();

            if (e.Index < 0)
                return;
 
            // The items are the key/value pairs of the dictionary bound in
            // InitPagerCertificateItemList.
            KeyValuePair<string, object> item = (KeyValuePair<string, object>) (sender as ComboBox).Items[e.Index];
            Brush brush;
            if (null != pagerCertificateItems && null != item.Value) {
                // Errors are tested first, so a page with both an error and a warning is drawn
                // red.
                if (pagerCertificateItems.IsErrorPage((int) item.Value)) {
                    brush = Brushes.Red;
                } else if (pagerCertificateItems.IsWarningPage((int) item.Value)) {
                    brush = Brushes.DeepSkyBlue;
                } else {
                    brush = Brushes.Black;
                }
            } else {
                brush = Brushes.Black;
            }
            e.Graphics.DrawString(item.Key ?? "", (sender as Control).Font, brush, e.Bounds.X, e.Bounds.Y);
        }
        
        /// <summary>
        /// Валидация определённой страницы "Список товаров" 
        /// </summary>
        private void CertificateItemsPageValidate(Pager pager, int page) {
            // Pages outside 1 to the page count are ignored.
            if (page > 0 && pager.GetPageTotal() >= page) {
                IEnumerable<CertificateItem> items = currentCertificate.Items.Skip((page - 1) * pageSize1).Take(pageSize1);
                int idx = 0;
                
                // The page's entry is removed through DeleteErrorPage before the rescan, so the
                // scan below decides the page's flag afresh.
                pager.DeleteErrorPage(page);
                foreach (CertificateItem item in items) {
                    idx++;
                    if (item.IsEmptyString())
                        continue;
                    ValidationResult validationResult = item.ValidateError();
                    if (validationResult.IsError) {
                        pager.AddErrorPage(page);
                        break;
                    } else if (validationResult.IsWarning) {
                        pager.AddWarningPage(page);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the wheel event as handled so that scrolling over the combo box does not change
        /// its selection; WinForms passes a HandledMouseEventArgs to this event.
        /// </summary>
        private void combobox_MouseWheel(object sender, MouseEventArgs e) {
            ((HandledMouseEventArgs) e).Handled = true;
        }
        
        /// <summary>
        /// Проверить список товаров перед сохранением
        /// </summary>
        private ValidationResult ValidateCertificateItemsBeforeSaveProject() {
            // Covers every item on all pages, skips blank ones and stops at the first error; only
            // IsError is ever set on the returned result.
            ValidationResult validationResult = new ValidationResult();
            List<CertificateItem> certificateItems = currentCertificate.Items;
            foreach (CertificateItem certificateItem in certificateItems) {
                if (certificateItem.IsEmptyString())
                    continue;
                ValidationResult error = certificateItem.ValidateError();
                
                if (error.IsError) {
                    validationResult.IsError = true;
                    break;
                }
            }
            return validationResult;
        }
        
        #endregion
    }
}
