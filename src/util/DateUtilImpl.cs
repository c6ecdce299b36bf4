using System;

namespace JalvaTor.Carnet.util
{
    /// <summary>
    /// The date rules of a carnet: its reference number's year, and how its issue and expiry
    /// dates compare with the limits the issue checks set (days are compared, not times).
    /// </summary>
    public static class DateUtilImpl
    {
        public enum DateComparisonResult
        {
            Earlier,
            Later,
            Equals
        }

        /// <summary>The year's last two digits, as reference numbers carry them ("24").</summary>
        public static string Get2LastNumOfYear()
        {
            return DateTime.Now.ToString("yy");
        }

        /// <summary>The date against today two months back: Earlier means older than that.</summary>
        public static DateComparisonResult DateLessThen2Month(DateTime? date)
        {
            return Compare(date, DateTime.Today.AddMonths(-2));
        }

        /// <summary>The expiry against one year after the issue: only Earlier is within a year.</summary>
        public static DateComparisonResult ValidTillLessOrEqualOneYear(DateTime? expiration, DateTime? issued)
        {
            return Compare(expiration, issued.GetValueOrDefault().AddYears(1));
        }

        /// <summary>The expiry against the issue: Earlier means it expires before it is issued.</summary>
        public static DateComparisonResult ValidTillMoreOrEqualIssied(DateTime? expiration, DateTime? issued)
        {
            return Compare(expiration, issued.GetValueOrDefault());
        }

        private static DateComparisonResult Compare(DateTime? date, DateTime limit)
        {
            int result = date.GetValueOrDefault().Date.CompareTo(limit.Date);
            return result < 0 ? DateComparisonResult.Earlier : result > 0 ? DateComparisonResult.Later : DateComparisonResult.Equals;
        }
    }
}
