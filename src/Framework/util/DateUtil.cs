/*
 * Parses date strings in a fixed list of formats, and computes day and year bounds used by range
 * filters.
 */
using System;
using System.Globalization;

namespace JalvaTor.Framework.util
{
    public static class DateUtil
    {
        private static readonly string[] formats =
        {
            "yyyyMMdd", "yyyyMMddTHH:mm:ss", "yyyyMMddTHH:mm:sszzz", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss",
            "dd.MM.yyyy", "dd.MM.yyyy HH:mm", "dd.MM.yyyy HH:mm:ss"
        };

        /// <summary>
        /// Parses a date as the key file and the server write it (datapacket yyyyMMdd,
        /// ISO or dd.MM.yyyy).
        /// </summary>
        public static DateTime GetDateFromString(string value)
        {
            // The value is trimmed, then has to match one of the formats exactly. A one-digit day
            // such as d.MM.yyyy throws FormatException, and null throws at Trim.
            return DateTime.ParseExact(value.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        public static DateTime BeginOfDay(DateTime date)
        {
            return date.Date;
        }

        public static DateTime EndOfDay(DateTime date)
        {
            // Midnight of the next day minus one tick gives 23:59:59.9999999, so a <= comparison
            // covers the whole day without reaching the next midnight.
            return date.Date.AddDays(1).AddTicks(-1);
        }

        public static DateTime BeginOfYear(DateTime date)
        {
            return new DateTime(date.Year, 1, 1);
        }

        public static DateTime EndOfYear(DateTime date)
        {
            return EndOfDay(new DateTime(date.Year, 12, 31));
        }

        public static DateTime Get3YearsAgo()
        {
            return DateTime.Today.AddYears(-3);
        }
    }
}
