using System;
using System.Collections.Generic;

namespace CyleBex.GeneralLedgerSDK.Models
{
    /// <summary>
    /// Journal entry in debit/credit form. Each JournalLine is placed in DebitLines or CreditLines
    /// according to its side.
    /// </summary>
    public class JournalEntryAddModel
    {
        public Guid JeGuidId { get; set; }
        public string RealmId { get; set; }
        public DateTime TransactionDate { get; set; }
        
        public IList<JournalLine> DebitLines { get; set; }
        public IList<JournalLine> CreditLines { get; set; }

        public int StatusId { get; set; }

        
        /// <summary>
        /// Name fields are fallbacks for when list IDs are absent. At least one of each pair should
        /// identify the account or entity.
        /// </summary>
        public class JournalLine
        {
            /// <summary>
            /// Optional - must identify with AccountFullName if not supplied
            /// </summary>
            public string AccountListId { get; set; }
            /// <summary>
            /// Optional - if AccountListID is supplied
            /// Recommendation: migrate to this field, so we don't get tripped up when QBO names change
            /// </summary>
            public string AccountFullName { get; set; }
            public decimal Amount { get; set; }
            public string Memo { get; set; }
            /// <summary>
            /// Optional - must identify with EntityFullName if not supplied
            /// </summary>
            public string EntityListId { get; set; }
            /// <summary>
            /// Optional - if EntityListID is supplied - useful for QBO name sync - maybe later
            /// </summary>
            public string EntityFullName { get; set; }
            public string ClassListID { get; set; }
            public string ClassFullName { get; set; }

            /// <summary>
            /// Always NotBillable; no setter exists, so every line is sent as not billable.
            /// </summary>
            public string BillableStatus
            {
                get { return "NotBillable"; }
            }
        }
    }
}
