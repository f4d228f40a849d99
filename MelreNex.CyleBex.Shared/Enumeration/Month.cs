using System;
using System.Globalization;

namespace MelreNex.CyleBex.Shared.Enumeration
{
    /// <summary>
    /// Calendar months 1 to 12, named in English, so GuessFrom finds one from a month name.
    /// </summary>
    [Serializable]
    public class Month : Enumeration
    {
        private Month(int value) : base(value, CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(value))
        {
        }

        public static readonly Month January = new Month(1);
        public static readonly Month February = new Month(2);
        public static readonly Month March = new Month(3);
        public static readonly Month April = new Month(4);
        public static readonly Month May = new Month(5);
        public static readonly Month June = new Month(6);
        public static readonly Month July = new Month(7);
        public static readonly Month August = new Month(8);
        public static readonly Month September = new Month(9);
        public static readonly Month October = new Month(10);
        public static readonly Month November = new Month(11);
        public static readonly Month December = new Month(12);

        public static explicit operator byte(Month month)
        {
            return (byte)month.Value;
        }
    }
}
