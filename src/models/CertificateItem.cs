using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using JalvaTor.Carnet.util;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;

namespace JalvaTor.Carnet.models
{
    /// <summary>
    /// <para>Строка общего списка товаров карнета</para>
    /// <para>One line of the carnet's general list: item number(s), description, number of
    /// pieces, weight, value and country of origin.</para>
    /// Not mapped to a table: the lines are stored inside the certificate's XML. The fields the
    /// user types are kept as text (they are bound to text boxes); the numeric views
    /// (<see cref="IitemCount"/>, <see cref="ItemOrderFrom"/>, <see cref="ItemOrderTo"/>) are
    /// read from that text.
    /// </summary>
    public class CertificateItem : AbstractModel, IDataErrorInfo
    {
        private static readonly Regex ItemOrderPattern =
            new Regex(@"^\s*(\d{1,9})\s*(?:[-\u2013\u2014]\s*(\d{1,9}))?\s*$", RegexOptions.Singleline);

        /// <summary>
        /// <para>№ п/п: one number ("4") or a range ("1-3")</para>
        /// </summary>
        [XmlAttribute("itemOrder")]
        public string ItemOrder { get; set; }

        /// <summary>
        /// <para>Наименование (описание) товара, may span several lines</para>
        /// </summary>
        [XmlElement("title")]
        public string Title { get; set; }

        /// <summary>
        /// <para>Количество мест (целое число)</para>
        /// </summary>
        [XmlAttribute("itemCount")]
        public string ItemCount { get; set; }

        /// <summary>
        /// <para>Вес/объем, a positive number ("12,5" or "12.5")</para>
        /// </summary>
        [XmlAttribute("weight")]
        public string Weight { get; set; }

        /// <summary>
        /// <para>Стоимость, a positive number with at most two decimals</para>
        /// </summary>
        [XmlAttribute("cost")]
        public string Cost { get; set; }

        /// <summary>
        /// <para>Страна происхождения: the two-letter code chosen from the country list</para>
        /// </summary>
        [XmlAttribute("country")]
        public string Country { get; set; }

        #region Numeric views

        /// <summary>
        /// Number of pieces as an integer; 0 when <see cref="ItemCount"/> is empty or not a number.
        /// </summary>
        [XmlIgnore]
        public int IitemCount
        {
            get
            {
                int count;
                if (!string.IsNullOrEmpty(ItemCount)
                    && int.TryParse(ItemCount.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out count))
                    return count;
                return 0;
            }
        }

        /// <summary>
        /// First number of <see cref="ItemOrder"/> ("4" gives 4, "1-3" gives 1); 0 when it is not
        /// a number or a range. Setting it rewrites ItemOrder with the current last number.
        /// </summary>
        [XmlIgnore]
        public int ItemOrderFrom
        {
            get
            {
                int from, to;
                ParseItemOrder(ItemOrder, out from, out to);
                return from;
            }
            set { ItemOrder = FormatItemOrder(value, ItemOrderTo); }
        }

        /// <summary>
        /// Last number of <see cref="ItemOrder"/> ("4" gives 4, "1-3" gives 3); 0 when it is not a
        /// number or a range. Setting it rewrites ItemOrder with the current first number.
        /// </summary>
        [XmlIgnore]
        public int ItemOrderTo
        {
            get
            {
                int from, to;
                ParseItemOrder(ItemOrder, out from, out to);
                return to;
            }
            set { ItemOrder = FormatItemOrder(ItemOrderFrom, value); }
        }

        private static bool ParseItemOrder(string itemOrder, out int from, out int to)
        {
            from = 0;
            to = 0;
            if (string.IsNullOrEmpty(itemOrder))
                return false;
            Match m = ItemOrderPattern.Match(itemOrder);
            if (!m.Success)
                return false;
            from = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            to = m.Groups[2].Success ? int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : from;
            return true;
        }

        private static string FormatItemOrder(int from, int to)
        {
            if (to == 0 || to == from)
                return from.ToString(CultureInfo.InvariantCulture);
            return from.ToString(CultureInfo.InvariantCulture) + "-" + to.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A decimal typed with a comma or a dot (spaces as thousands separators allowed);
        /// false for empty or other text.
        /// </summary>
        internal static bool TryParseNumber(string text, out decimal value)
        {
            value = 0;
            if (string.IsNullOrEmpty(text))
                return false;
            string s = text.Trim().Replace(" ", "").Replace("\u00A0", "").Replace(',', '.');
            if (s.Length == 0)
                return false;
            return decimal.TryParse(s, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>The value as a number; 0 when it is empty or not a number.</summary>
        internal decimal CostValue
        {
            get
            {
                decimal cost;
                return TryParseNumber(Cost, out cost) ? cost : 0m;
            }
        }

        #endregion

        /// <summary>
        /// A blank line: no description, count, weight, value or country. The item number is not
        /// looked at, because new lines get one automatically.
        /// </summary>
        public bool IsEmptyString()
        {
            return IsBlank(Title) && IsBlank(ItemCount) && IsBlank(Weight) && IsBlank(Cost) && IsBlank(Country);
        }

        private static bool IsBlank(string s)
        {
            return string.IsNullOrEmpty(s) || s.Trim().Length == 0;
        }

        /// <summary>
        /// Checks every field of the line. IsError when a field has an error (the messages are in
        /// Errors); IsWarning when the line's number range does not cover exactly its number of
        /// pieces (e.g. "1-3" with 2 pieces), which the numbering check reports as a warning.
        /// </summary>
        public ValidationResult ValidateError()
        {
            ValidationResult result = new ValidationResult();
            foreach (string column in ValidatedColumns)
            {
                string error = this[column];
                if (!string.IsNullOrEmpty(error))
                {
                    result.IsError = true;
                    result.AddError(error);
                }
            }

            if (string.IsNullOrEmpty(this["ItemOrder"]) && string.IsNullOrEmpty(this["ItemCount"])
                && ItemOrderTo - ItemOrderFrom + 1 != IitemCount)
            {
                result.IsWarning = true;
            }
            _lastError = "";
            return result;
        }

        /// <summary>
        /// Same checks as <see cref="ValidateError"/>, warnings ignored; throws
        /// AppValidateException with the messages of the line when it has an error.
        /// </summary>
        public ValidationResult ValidateOnlyErrors()
        {
            ValidationResult result = ValidateError();
            result.IsWarning = false;
            if (result.IsError)
            {
                string prefix = string.IsNullOrEmpty(ItemOrder) ? "" : "Товар № " + ItemOrder.Trim() + ": ";
                throw new AppValidateException(prefix + string.Join(Environment.NewLine, result.Errors));
            }
            return result;
        }

        public override string getDescription()
        {
            return "CertificateItem " + ItemOrder;
        }

        #region interface IDataErrorInfo

        private static readonly string[] ValidatedColumns = { "Title", "ItemOrder", "ItemCount", "Weight", "Cost", "Country" };

        private string _lastError = "";

        /// <summary>
        /// Сообщение об ошибке для поля строки товара ("" если ошибки нет). Unknown names pass.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                _lastError = "";
                decimal number;
                switch (columnName)
                {
                    case "Title":
                        if (IsBlank(Title))
                            _lastError = "Поле наименование товара обязательное поле.";
                        break;
                    case "ItemOrder":
                        {
                            int from, to;
                            if (!ParseItemOrder(ItemOrder, out from, out to) || from < 1 || to < from)
                                _lastError = "Поле № п/п должно содержать номер или диапазон номеров (например, 4 или 1-3).";
                        }
                        break;
                    case "ItemCount":
                        if (IitemCount < 1)
                            _lastError = "Поле количество мест должно быть целым положительным числом.";
                        break;
                    case "Weight":
                        if (!TryParseNumber(Weight, out number) || number <= 0)
                            _lastError = "Поле вес должно быть положительным числом.";
                        break;
                    case "Cost":
                        if (!TryParseNumber(Cost, out number) || number <= 0 || decimal.Round(number, 2) != number)
                            _lastError = "Поле стоимость должно быть положительным числом, не более двух знаков после запятой.";
                        break;
                    case "Country":
                        if (IsBlank(Country))
                            _lastError = "Необходимо выбрать страну происхождения из справочника.";
                        else if (!Regex.IsMatch(Country.Trim(), @"^[A-Za-z]{2}$"))
                            _lastError = "Код страны происхождения должен состоять из двух латинских букв.";
                        break;
                    default:
                        _lastError = "";
                        break;
                }
                return _lastError;
            }
        }

        /// <summary>
        /// Message of the column checked last (not of the whole line).
        /// </summary>
        [XmlIgnore]
        public string Error
        {
            get { return _lastError; }
        }

        #endregion
    }
}
