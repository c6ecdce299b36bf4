/*
 * Shows one certificate item as a row of six boxes: item number, title, count, weight, cost and
 * country. Two BindingSources connect them to a CertificateItem and its Certificate. The title's
 * font is also bound to the certificate's FSize4 size string through the FontFormat and
 * FontSizeParse converters. Changes in the title's content height resize the whole row. Clipboard
 * keys and SaveChanges push box text into the item straight away. ValidateStringError asks the
 * item for per-field messages and marks the boxes through an error provider and a warning
 * provider.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.util;
using System.Globalization;
using System.Threading;
using System.Data.Common;
using System.Data.OleDb;
using System.Drawing.Imaging;
using JalvaTor.Carnet.Forms.editor;
using JalvaTor.Carnet.Forms.events;

namespace JalvaTor.Carnet.Forms.controls
{
    public partial class CertificateItemString : UserControl
    {
        /// <summary>
        /// Pixel limits on the title's content height, checked in richTextBox_ContentsResized. The
        /// 44 matches the designer's minimum row height.
        /// </summary>
        private int DEFAULT_MIN_HEIGHT = 44;
        private int DEFAULT_MAX_HEIGHT = 300;
        /// <summary>
        /// Used when FSize4 is empty and for the title font set by the owner constructor.
        /// </summary>
        private const float DEFAULT_FONT_SIZE = 10f;

        /// <summary>
        /// Set only by the three-argument constructor and left null otherwise. SetMacroString
        /// checks for null, and the mouse-wheel handler that uses it is attached only in that
        /// constructor.
        /// </summary>
        public FrmEditor owner;

        public delegate void CertificateItemFontChangeEventHandler(object sender, MacroStringFontChangeEventArgs e);
        public CertificateItemString()
        {
            // The culture must be set before InitializeComponent, because ApplyResources reads
            // localized values through the thread's UI culture. It also changes the culture for
            // the whole thread, which later affects float.Parse and ToString in the font
            // converters.
            SetCultureInfo(Program.appSettings.Culture);
            InitializeComponent();
        }

        public CertificateItemString(CertificateItem item, Certificate certificate)
            : this()
        {
            SetupControls(item, certificate);
        }


        /// <summary>
        /// The chained constructor binds the data first; owner-specific wiring, menus and the
        /// enabled state follow.
        /// </summary>
        public CertificateItemString(FrmEditor owner, CertificateItem item, Certificate certificate)
            : this(item, certificate)
        {
            this.owner = owner;
            SetMacroString();

            tbTitle.MouseWheel += new MouseEventHandler(richTextBox_MouseWheel);

            this.CertificateItemFontChange += owner.OnCertificateItemFontChange;

            tbTitle.ContextMenuStrip = owner.cmsCertificateItem;
            tbTitle.Font = new Font(tbTitle.Font.FontFamily, DEFAULT_FONT_SIZE);            
            tbCountry.ContextMenuStrip = owner.cmsCertificateItem;
            tbCountry.ContextMenu = null; // under Mono a TextBox's own Undo/Cut/Copy/Paste menu is shown before the strip

            // The number, cost, count and weight boxes get the owner's empty strip; the title and
            // country boxes share the item strip.
            tbItemOrder.ContextMenuStrip = owner.cmsEmpty;
            tbCost.ContextMenuStrip = owner.cmsEmpty;
            tbItemCount.ContextMenuStrip = owner.cmsEmpty;
            tbWeight.ContextMenuStrip = owner.cmsEmpty;
        }

        /// <summary>
        /// Throws if the settings string is not a valid culture name.
        /// </summary>
        private void SetCultureInfo(string culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Enables all six boxes when owner.Tag is below 3 and disables them otherwise. It leaves
        /// the designer state unchanged when the owner or its Tag is null. The unboxing cast needs
        /// a boxed uint: a boxed int or any other type throws InvalidCastException.
        /// </summary>
        private void SetMacroString()
        {
            if (owner == null)
                return;
            if (owner.Tag == null)
                return;
            tbItemOrder.Enabled = (uint)owner.Tag < 3u;
            tbTitle.Enabled = (uint)owner.Tag < 3u;            
            tbCost.Enabled = (uint)owner.Tag < 3u;            
            tbCountry.Enabled = (uint)owner.Tag < 3u;            
            tbItemCount.Enabled = (uint)owner.Tag < 3u;            
            tbWeight.Enabled = (uint)owner.Tag < 3u;
        }


        /// <summary>
        /// Turns the FSize4 string into a Font of this control's family. Null or empty gives size
        /// 10; otherwise the text is parsed in the current culture, so "12,5" under a comma-decimal
        /// culture gives 12.5. The result is always regular style.
        /// </summary>
        private void FontFormat(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(Font))
                return;

            if (string.IsNullOrEmpty((string)cevent.Value))
            {
                cevent.Value = new Font(Font.FontFamily, DEFAULT_FONT_SIZE);
                return;
            }
            cevent.Value = new Font(Font.FontFamily, float.Parse((string)cevent.Value));
        }

        /// <summary>
        /// The reverse direction stores only Font.Size as a culture-formatted string, e.g. 10f
        /// becomes "10". Bold or other styles never reach FSize4.
        /// </summary>
        private void FontSizeParse(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string))
                return;

            cevent.Value = ((Font)cevent.Value).Size.ToString();
        }

        /// <summary>
        /// Text bindings use OnValidation, so edits reach the item when a box validates or when
        /// WriteValue is called. tbTitle's Text binding is added before its Font binding, so
        /// DataBindings[0] is Text everywhere, which the clipboard and bold handlers rely on.
        /// </summary>
        public void SetupControls(CertificateItem item, Certificate certificate)
        {
            bsCertificate.DataSource = certificate;
            bsCertificateItem.DataSource = item;

            Binding titleFontBinding = new Binding("Font", bsCertificate, "FSize4",
                false, DataSourceUpdateMode.OnPropertyChanged);
            titleFontBinding.Format += new ConvertEventHandler(FontFormat);
            titleFontBinding.Parse += new ConvertEventHandler(FontSizeParse);

            // Перезакрепление свойств
            tbItemOrder.DataBindings.Add("Text", bsCertificateItem, "ItemOrder", false, DataSourceUpdateMode.OnValidation);
            tbCost.DataBindings.Add("Text", bsCertificateItem, "Cost", false, DataSourceUpdateMode.OnValidation);
            tbTitle.DataBindings.Add("Text", bsCertificateItem, "Title", false, DataSourceUpdateMode.OnValidation);
            tbTitle.DataBindings.Add(titleFontBinding);
            tbCountry.DataBindings.Add("Text", bsCertificateItem, "Country", false, DataSourceUpdateMode.OnValidation);
            tbItemCount.DataBindings.Add("Text", bsCertificateItem, "ItemCount", false, DataSourceUpdateMode.OnValidation);
            tbWeight.DataBindings.Add("Text", bsCertificateItem, "Weight", false, DataSourceUpdateMode.OnValidation);
        }

        /// <summary>
        /// Row height becomes the larger of the measured title height and newSize, and the minimum
        /// height never drops below 44. Example: newSize 44 and measured 60 give Height 60 and
        /// MinimumSize 60.
        /// </summary>
        private void MinimizeCtrl(int newSize, RichTextBox sender)
        {
            int level = Math.Max(MacroStringUtils.GetRichTextBoxHeight(tbTitle), newSize);
            this.Height = level;
            this.MinimumSize = new Size(0, Math.Max(level, DEFAULT_MIN_HEIGHT));
        }
        /// <summary>
        /// Only raises the minimum height, so the layout grows the row; the minimum width is set to
        /// 0 here.
        /// </summary>
        private void MaximizeCtrl(int newSize, RichTextBox sender)
        {
            this.MinimumSize = new Size(0, newSize);
        }

        /// <summary>
        /// Copies size type and width by position, so tlpMain must have at least as many column
        /// styles as the collection passed in. Otherwise the indexer throws.
        /// </summary>
        public void AttachStyleColumn(TableLayoutColumnStyleCollection columnStyles)
        {
            int i = 0;
            foreach (ColumnStyle item in columnStyles)
            {
                tlpMain.ColumnStyles[i].SizeType = item.SizeType;
                tlpMain.ColumnStyles[i].Width = item.Width;
                i++;
            }
        }

        /// <summary>
        /// обработчик изменения размера
        /// </summary>
        /// метод вызывается всякий раз, когда изменяется размер FRTB
        /// При любом изменении размера как минимум подгоняем высоту
        public void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            // Content height of 44 or less, which includes the empty rectangle passed by the font
            // methods, recomputes the row height through MinimizeCtrl. Heights of 300 or more pin
            // the minimum at 300. Otherwise an unchanged height or empty text does nothing, taller
            // content raises the minimum, and shorter content shrinks the row only when the gap is
            // at least one line minus a pixel. Example: a 17-pixel line, an 80-pixel box and
            // 60-pixel content give 16 ≤ 20, so the row shrinks; 70-pixel content gives 16 ≤ 10,
            // so nothing changes.
            Control controlSender = sender as Control;

            if (e.NewRectangle.Height <= DEFAULT_MIN_HEIGHT)
            {
                MinimizeCtrl(DEFAULT_MIN_HEIGHT, (RichTextBox)sender);
                return;
            }
            if (e.NewRectangle.Height >= DEFAULT_MAX_HEIGHT)
            {
                MaximizeCtrl(DEFAULT_MAX_HEIGHT, (RichTextBox)sender);
                return;
            }

            // Даже при пустой строке, содержимое R-контрола ненулевое.

            if ((e.NewRectangle.Height == this.Height) || (string.IsNullOrEmpty(((RichTextBox)sender).Text)))
            {
                return;
            }

            // Увеличение

            if (e.NewRectangle.Height > controlSender.Height)
            {
                MaximizeCtrl(e.NewRectangle.Height, (RichTextBox)sender);
                return;
            }

            // Уменьшение
            if (e.NewRectangle.Height < controlSender.Height)
            {
                if (GetRichTextBoxHeightLines(controlSender.Name, 1) - 1 <= controlSender.Height - e.NewRectangle.Height)
                    MinimizeCtrl(e.NewRectangle.Height, (RichTextBox)sender);
            }
        }
        /// <summary>
        /// The caret position is saved and put back after the owner's wheel handler runs, so the
        /// wheel leaves the cursor where it was.
        /// </summary>
        public void richTextBox_MouseWheel(object sender, MouseEventArgs e)
        {
            int selectionStart = 0;
            if (sender is RichTextBox)
            {
                selectionStart = (sender as RichTextBox).SelectionStart;
            }
            owner.OnRichTextBox_MouseWheel(sender, e);
            if (sender is RichTextBox)
            {
                (sender as RichTextBox).SelectionStart = selectionStart;
            }
        }

        /// <summary>
        /// Looks only at tlpMain's direct children, so the item-number box inside tlpGrafa4 is
        /// never considered.
        /// </summary>
        public string GetColumnNameMaximumHeightFont()
        {
            string sResult = String.Empty;
            float max = 0;
            foreach (Control item in tlpMain.Controls)
            {
                // Of equal sizes the first one wins. When there is no rich text box, the result
                // is empty.
                if (item is RichTextBox && item.Font.Size > max)
                {
                    max = item.Font.Size;
                    sResult = item.Name;
                }
            }
            return sResult;
        }

        /// <summary>
        /// Returns 0 when no rich text box in tlpMain has that name.
        /// </summary>
        public int GetRichTextBoxHeightLines(string fieldName, int line_count)
        {
            foreach (Control item in tlpMain.Controls)
            {
                if (item.Name.Equals(fieldName) && item is RichTextBox)
                {
                    return GetRichTextBoxHeightLines((RichTextBox)item, line_count);
                }
            }
            return 0;
        }

        /// <summary>
        /// Height equals the height of a measured space in the box's font times the line count,
        /// plus the border thickness (bounds height minus client height). Example: a 16-pixel
        /// space, no border and 3 lines give 48.
        /// </summary>
        public int GetRichTextBoxHeightLines(RichTextBox ctrl, int line_count)
        {
            Font currentFont = ctrl.Font;
            int controlBorderSize = ctrl.Bounds.Height - ctrl.ClientSize.Height;
            return TextRenderer.MeasureText(" ", currentFont).Height * line_count + controlBorderSize;
        }

        /// <summary>
        /// Pressed
        /// </summary>
        /// Метод обратной связи для события KeyDown:
        /// Если CTRL-V нажат, то отключить его и разрешить менеджеру вывести данные из системного Буфера Обмена
        /// CTRL-X
        /// CTRL-A
        /// CTRL-C

        private void rtbBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressed CTRL-V or SHIFT-INSERT
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V ||
               e.Modifiers == Keys.Shift && e.KeyCode == Keys.Insert)
            {
                // Rich boxes paste Unicode text only, so clipboard formatting is dropped, and the
                // Text binding is written at once. The caret then moves past the insertion: old
                // start plus length growth. Example: length 10, caret 4 and 5 pasted characters
                // give caret 9. Replacing a larger selection can make the sum negative, so it is
                // clamped at 0.
                if (sender is TextBoxBase)
                {
                    if (sender is RichTextBox)
                    {
                        int tbTitleTextLengthOld = (sender as TextBoxBase).TextLength;
                        int tbTitleSelectionStartOld = (sender as TextBoxBase).SelectionStart;
                        (sender as RichTextBox).Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
                        ((sender as TextBoxBase).DataBindings[0]).WriteValue();
                        int tbTitleTextLength = (sender as TextBoxBase).TextLength;
                        int result = tbTitleSelectionStartOld + tbTitleTextLength - tbTitleTextLengthOld;
                        (sender as TextBoxBase).SelectionStart = result < 0 ? 0 : result;
                    }
                    else
                    {
                        (sender as TextBoxBase).Paste();
                        ((sender as TextBoxBase).DataBindings[0]).WriteValue();
                    }
                }
                // Marks the key handled even when nothing was pasted, so the box's built-in
                // handling does not act on the same keys.
                e.Handled = true;
            }

            // Pressed CTRL-A
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                if (sender is TextBoxBase)
                    (sender as TextBoxBase).SelectAll();
                e.Handled = true;
            }

            // Pressed CTRL-X or SHIFT-DEL
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.X ||
                e.Modifiers == Keys.Shift && e.KeyCode == Keys.Delete)
            {
                // Cuts only a non-empty selection, writes the text to the item, and returns the
                // caret to where the selection began.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                {
                    int tbTitleSelectionStartOld = (sender as TextBoxBase).SelectionStart;
                    (sender as TextBoxBase).Cut();
                    ((sender as TextBoxBase).DataBindings[0]).WriteValue();
                    (sender as TextBoxBase).SelectionStart = tbTitleSelectionStartOld;
                }
                e.Handled = true;
            }

            // Pressed CTRL-C
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                // Copying leaves the text unchanged, so nothing is written back.
                if (sender is TextBoxBase && (sender as TextBoxBase).SelectedText.Length > 0)
                    (sender as TextBoxBase).Copy();

                e.Handled = true;
            }
        }

        /// <summary>
        /// All six boxes take the new size, but only tbTitle's Font is bound, so only its size
        /// reaches FSize4. New fonts are regular, so bold is dropped. The empty rectangle forces
        /// the minimum branch of the resize handler, which re-measures the row for the new font.
        /// </summary>
        public void FontChangeSize(float fontSize)
        {
            // Prepare for new editor <- old data
            tbTitle.DataBindings[0].WriteValue();

            // Change font
            tbItemOrder.Font = new Font(tbItemOrder.Font.FontFamily, fontSize);
            tbItemCount.Font = new Font(tbItemCount.Font.FontFamily, fontSize);
            tbWeight.Font = new Font(tbWeight.Font.FontFamily, fontSize);
            tbCountry.Font = new Font(tbCountry.Font.FontFamily, fontSize);
            tbCost.Font = new Font(tbCost.Font.FontFamily, fontSize);
            tbTitle.Font = new Font(tbTitle.Font.FontFamily, fontSize);

            // Prepare for new data <- new editor
            tbTitle.DataBindings["Font"].WriteValue();

            // Refresh font in other elements of certificate item
            richTextBox_ContentsResized(tbTitle, new ContentsResizedEventArgs(new Rectangle()));
        }
        /// <summary>
        /// XOR toggles only bold on the title. Both writes go through DataBindings[0], the Text
        /// binding, so FSize4 is not written here.
        /// </summary>
        public void FontChangeBold()
        {
            // Prepare for new editor <- old data
            tbTitle.DataBindings[0].WriteValue();

            // Change font
            tbTitle.Font = new Font(tbTitle.Font.FontFamily, tbTitle.Font.Size, tbTitle.Font.Style ^ FontStyle.Bold);

            // Prepare for new data <- new editor
            tbTitle.DataBindings[0].WriteValue();

            // Refresh font in other elements of certificate item
            richTextBox_ContentsResized(tbTitle, new ContentsResizedEventArgs(new Rectangle()));
        }

        /// <summary>
        /// Copies the title text into the item first, then sets each box's message from the item's
        /// indexer under that property name. The other five fields are checked only when the title
        /// has no error. Returns a default result without touching the providers when the data
        /// source is not a CertificateItem.
        /// </summary>
        public ValidationResult ValidateStringError()
        {
            ValidationResult result = new ValidationResult();

            CertificateItem ci = bsCertificateItem.DataSource as CertificateItem;
            if (ci == null)
                return result;

            ci.Title = tbTitle.Text;

            m_ErrorProvider.SetError(tbTitle, ci["Title"]);

            if (!m_ErrorProvider.IsErrorControl(this.tbTitle))
            {
                m_ErrorProvider.SetError(tbItemOrder, ci["ItemOrder"]);
                m_ErrorProvider.SetError(tbItemCount, ci["ItemCount"]);
                m_ErrorProvider.SetError(tbWeight, ci["Weight"]);
                m_ErrorProvider.SetError(tbCost, ci["Cost"]);
                m_ErrorProvider.SetError(tbCountry, ci["Country"]);
            }

            // Warnings come only from what was set earlier, such as SetNumericError; this method
            // never sets them.
            result.IsError = m_ErrorProvider.HasErrors;
            result.IsWarning = m_WarningProvider.HasErrors;
            return result;
        }

        /// <summary>
        /// Clears both providers, so errors and warnings disappear together.
        /// </summary>
        public void ResetValidationErrors()
        {
            m_ErrorProvider.ClearErrors();
            m_WarningProvider.ClearErrors();
        }

        /// <summary>
        /// Сохранить изменения данных
        /// </summary>
        internal void SaveChanges()
        {
            // Validate commits the box being edited first. The explicit writes then commit every
            // box, including ones that never lost focus and so never triggered their OnValidation
            // binding.
            this.Validate();

            // Binded control's properties
            tbItemOrder.DataBindings["Text"].WriteValue();
            tbCost.DataBindings["Text"].WriteValue();
            tbTitle.DataBindings["Text"].WriteValue();
            tbCountry.DataBindings["Text"].WriteValue();
            tbItemCount.DataBindings["Text"].WriteValue();
            tbWeight.DataBindings["Text"].WriteValue();
        }

        /// <summary>
        /// Returns null when the data source is not a CertificateItem.
        /// </summary>
        public CertificateItem GetCertificateItem()
        {
            return bsCertificateItem.DataSource as CertificateItem;
        }

        /// <summary>
        /// Закрытый метод определения пустой строки
        /// </summary>
        /// <returns>bool</returns>
        public bool IsEmptyString()
        {
            // Returns false for every row, whatever the boxes hold.
            return false;
        }
        /// <summary>
        /// The country box is read-only for the user, so it is filled here and pushed into the item
        /// at once.
        /// </summary>
        public void SetCountry(string country)
        {
            tbCountry.Text = country;
            tbCountry.DataBindings[0].WriteValue();
        }
        
        /// <summary>
        /// Assigns the string to the title's Text and writes it straight into the item's Title.
        /// </summary>
        public void SetProduct(string rtf)
        {
            tbTitle.Text = rtf;
            // Set new value in binded proprty via editor
            tbTitle.DataBindings[0].WriteValue();
        }

        /// <summary>
        /// Save validation changes to CertificateItem
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbTitle_Validated(object sender, EventArgs e)
        {
            // Runs on every successful validation of the title, alongside its OnValidation
            // binding.
            GetCertificateItem().Title = tbTitle.Text;
        }

        /// <summary>
        /// The item-number and count boxes are flagged with the warning provider, which has a
        /// bluish background, unlike the error provider's pink. ResetValidationErrors clears these
        /// marks.
        /// </summary>
        public void SetNumericError()
        {
            m_WarningProvider.SetError(tbItemOrder, "Нарушена нумерация товаров.");
            m_WarningProvider.SetError(tbItemCount, "Нарушена нумерация товаров.");
        }

        public event CertificateItemFontChangeEventHandler CertificateItemFontChange;
        /// <summary>
        /// Sends the new size with an empty string to every subscriber, including the owner
        /// attached by the three-argument constructor.
        /// </summary>
        protected virtual void OnCertificateItemFontChange(float newFontSize)
        {
            if (this.CertificateItemFontChange != null)
            {
                this.CertificateItemFontChange(this, new MacroStringFontChangeEventArgs(newFontSize, ""));
            }
        }

        /// <summary>
        /// Same as FontChangeSize, except the title text is not written back before the fonts
        /// change.
        /// </summary>
        public void FontChange(float fontSize)
        {
            // Change font
            tbItemOrder.Font = new Font(tbItemOrder.Font.FontFamily, fontSize);
            tbItemCount.Font = new Font(tbItemCount.Font.FontFamily, fontSize);
            tbWeight.Font = new Font(tbWeight.Font.FontFamily, fontSize);
            tbCost.Font = new Font(tbCost.Font.FontFamily, fontSize);
            tbCountry.Font = new Font(tbCountry.Font.FontFamily, fontSize);
            tbTitle.Font = new Font(tbTitle.Font.FontFamily, fontSize);

            // Prepare for new data <- new editor
            tbTitle.DataBindings["Font"].WriteValue();

            // Refresh font in other elements of certificate item
            richTextBox_ContentsResized(tbTitle, new ContentsResizedEventArgs(new Rectangle()));
        }
    }
}
