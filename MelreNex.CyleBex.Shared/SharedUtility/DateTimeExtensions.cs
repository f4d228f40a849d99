using System;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The last tick of the date's day.
        /// </summary>
        public static DateTime GetEndOfDay(this DateTime date)
        {
            return date.Date.AddDays(1).AddTicks(-1);
        }

        /// <summary>
        /// Midnight on the first day of the date's month.
        /// </summary>
        public static DateTime GetStartOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1, 0, 0, 0, date.Kind);
        }

        /// <summary>
        /// The last tick of the last day of the date's month.
        /// </summary>
        public static DateTime GetEndOfMonth(this DateTime date)
        {
            return date.GetStartOfMonth().AddMonths(1).AddTicks(-1);
        }
    }
}
