/*
 * Formats a TimeSpan as HH:mm:ss.fff by adding it to a fixed midnight, so whole days drop out and
 * 25 hours shows as 01:00:00.000.
 */
using System;

namespace MelreNex.CyleBex.Shared.SharedExtensions
{
    public static class TimeSpanExtensions
    {
        public static string ToStringHoursAndMs(this TimeSpan timeSpan)
        {
            var dateTime = new DateTime(2000, 1, 1).Add(timeSpan);
            return dateTime.ToString("HH:mm:ss.fff");
        }
    }
}
