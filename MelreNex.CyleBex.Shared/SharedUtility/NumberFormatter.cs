/*
 * Formats a byte count as text, dividing by 1024 until the value drops below 1024 or reaches
 * terabytes.
 */
using System.Globalization;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    public static class NumberFormatter
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Steps of 1024 with up to two decimals, e.g. 1536 gives "1.5 KB".
        /// </summary>
        public static string HumanReadableBytes(double bytes)
        {
            var unit = 0;
            // Stops at TB, the last unit, so 2048 TB stays "2048 TB"; negative input never divides
            // and stays in B.
            while (bytes >= 1024 && unit < Units.Length - 1)
            {
                bytes /= 1024;
                unit++;
            }

            return bytes.ToString("0.##", CultureInfo.CurrentCulture) + " " + Units[unit];
        }
    }
}
