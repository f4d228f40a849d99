using System;
using MelreNex.CyleBex.Shared.Enumeration;

namespace DormeRa.SyncClient.MYOB.Models
{
    /// <summary>
    /// The Accounts table's AccountTypeID: H header, D detail, B bank, S system (linked) account.
    /// </summary>
    [Serializable]
    public class MyobAccountType : Enumeration
    {
        private MyobAccountType(int value, string code, string displayName) : base(value, displayName)
        {
            Code = code;
        }

        public string Code { get; private set; }

        public static readonly MyobAccountType Header = new MyobAccountType(1, "H", "Header");
        public static readonly MyobAccountType Detail = new MyobAccountType(2, "D", "Detail");
        public static readonly MyobAccountType Bank = new MyobAccountType(3, "B", "Bank");
        public static readonly MyobAccountType System = new MyobAccountType(4, "S", "System");

        /// <summary>
        /// The column holds the one-letter code.
        /// </summary>
        protected override bool MatchesGuessFrom(object anything)
        {
            return string.Equals((anything as string)?.Trim(), Code, StringComparison.OrdinalIgnoreCase) || base.MatchesGuessFrom(anything);
        }
    }
}
