/*
 * Handles the editor form's UI events. Grid double-clicks reuse the choose-button handlers, and
 * the check and renumber buttons commit pending edits before calling the menu handlers. Two
 * binding converters translate between font-size strings and Font objects, and a button builds the
 * total-sum text from the bound certificate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.Carnet.manager;
using CurrencyManager = JalvaTor.Carnet.manager.CurrencyManager;
using log4net;
using JalvaTor.Carnet.util.helper;
using JalvaTor.Carnet.models;
using JalvaTor.Carnet.Forms.controls;
using JalvaTor.Carnet.Forms.events;
using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Framework;
using System.Globalization;

namespace JalvaTor.Carnet.Forms.editor
{
    public partial class FrmEditor : Form
    {

        public static readonly ILog log = LogManager.GetLogger(typeof(FrmEditor));

        public delegate void EditorOpenEventHandler(object sender, EventArgs e);
        public delegate void EditorCloseEventHandler(object sender, EventArgs e);
        public delegate void CertificateChangedEventHandler(object sender, EventArgs e);

        #region ui_events
        private void dgvUsages_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            btnChooseUsage_Click(this, new EventArgs());

        }

        private void dgvCountries_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            btnChooseCountry_Click(this, new EventArgs());
        }

        private void btnCheckNumeric_Click(object sender, EventArgs e)
        {
            // Passing false validates the focused control whatever the AutoValidate setting is, so
            // its pending edit reaches the data before the menu handler reads it.
            this.Validate(false);
            fis_mi_validate_Click(this, new EventArgs());
        }
        private void btnRenumber_Click(object sender, EventArgs e)
        {
            this.Validate(false);
            fis_mi_renumber_Click(this, new EventArgs());
        }
        /// <summary>
        /// Format handler for a binding: turns the stored size string into a Font in the form's
        /// family. An empty value falls back to DEFAULT_FONT_SIZE, and float.Parse reads the text
        /// in the current culture.
        /// </summary>
        private void FontFormat(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(Font))
            {
                return;
            }
            if (string.IsNullOrEmpty((string)cevent.Value))
            {
                cevent.Value = new Font(Font.FontFamily, DEFAULT_FONT_SIZE);
                return;
            }
            cevent.Value = new Font(Font.FontFamily, float.Parse((string)cevent.Value));
        }
        /// <summary>
        /// Reverse of FontFormat: stores Font.Size back as a current-culture string, so a 12-point
        /// font becomes "12".
        /// </summary>
        private void FontSizeParse(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string))
            {
                return;
            }
            cevent.Value = ((Font)cevent.Value).Size.ToString();
        }
        public class ValidateNumerationResult
        {
            public bool Result;
            public int Idx;
            public ValidateNumerationResult(bool result, int idx)
            {
                Result = result;
                Idx = idx;
            }
        }
        /// <summary>
        /// Events from a null or non-Control sender are ignored; otherwise the new size is applied
        /// to every control in itemStrings.
        /// </summary>
        public void OnCertificateItemFontChange(object sender, MacroStringFontChangeEventArgs e)
        {
            if (sender == null || sender is Control == false)
            {
                return;
            }
            foreach (var control in itemStrings)
            {
                control.FontChange(e.NewFontSize);
            }
        }

        private void btnPrepareSumText_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens unless the binding source holds a Certificate with a currency
                // code.
                Certificate c = bsCertificate.DataSource as Certificate;
                if (c != null && !string.IsNullOrEmpty(c.Currency))
                {
                    double totalCost = c.GetTotalCost();
                    string totalCostStr = totalCost.ToString(CultureInfo.InvariantCulture).Replace(',', '.');
                    // Invariant formatting uses '.', so the split yields the integer part and any
                    // fraction digits, e.g. 1234.5 gives "1234" and "5".
                    string[] costVals = totalCostStr.Split(new char[] { '.' });
                    if (costVals.Length > 0)
                    {
                        string costRUB = Converter.ConvertToWords(costVals[0]);
                        int totalItekCount = c.GetTotalItemCount();
                        Currency currency = CurrencyManager.Instance.GetCurrencyByCode(c.Currency);
                        string currencyTitle = "";
                        if (currency != null)
                        {
                            currencyTitle = currency.Title;
                        }
                        string costKop = "";
                        if (costVals.Length == 2)
                        {
                            string costKopRaw = costVals[1];
                            // A single fraction digit means tenths, so "5" is padded to "50"
                            // before parsing.
                            if (costKopRaw.Length < 2)
                            {
                                costKopRaw = costKopRaw + "0";
                            }
                            int costKopInt = int.Parse(costKopRaw);
                            // The unit word is "kopecks" only for the RUB code and "cents" for
                            // every other currency.
                            costKop = costKopInt + " " + (c.Currency == "RUB" ? "kopecks" : "cents"); ;
                        }
                        // Placeholders: {0} item count, {1} total with two decimals, {2} currency
                        // code, {3} integer part in words, {4} currency title (empty if the code
                        // is unknown), {5} fraction text (empty for whole totals).
                        tbSumText.Text = string.Format(_sumTextFormat, new object[] { totalItekCount, totalCost.ToString("0.00", CultureInfo.InvariantCulture), c.Currency, costRUB.TrimEnd(), currencyTitle, costKop });
                        // Pushes the new text into the bound certificate at once instead of
                        // waiting for the text box to validate.
                        tbSumText.DataBindings["Text"].WriteValue();
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure from parsing, conversion or lookup is shown and logged instead of
                // escaping the click handler.
                ErrorMessage.ShowAndLog("Ошибка редактора", exc);
            }

        }

        #endregion
    }
}
