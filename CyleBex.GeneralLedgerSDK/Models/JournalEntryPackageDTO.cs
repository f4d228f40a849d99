using System;
using System.Collections.Generic;
using System.Linq;
using CyleBex.GeneralLedgerSDK.Models;
using Newtonsoft.Json;

namespace CyleBex.GeneralLedgerSDK.Models
{
    /// <summary>
    /// Flat package of entries and line items linked by WeltebexJournalEntryID. It is rebuilt into
    /// one add model per entry.
    /// </summary>
    public class JournalEntryPackageDTO
    {
        public List<JournalEntryDTO> JournalEntries { get; set; }
        public List<JournalEntryLineItemDTO> LineItems { get; set; }
        /// <summary>
        /// Both lists must be non-null, or the loop or the Where call throws.
        /// </summary>
        public IEnumerable<JournalEntryAddModel> ToJournalEntryAddModels()
        {
            var result = new List<JournalEntryAddModel>();
            foreach (var je in this.JournalEntries)
            {
                // WeltebexJournalEntryID must parse as a Guid, and DateTransaction must parse as a
                // date under the current culture. Otherwise the whole conversion throws.
                JournalEntryAddModel journalEntryAddModel = new JournalEntryAddModel
                {
                    //realm ID is combined.
                    JeGuidId = new Guid(je.WeltebexJournalEntryID),//combined Guid
                    RealmId = je.CombinedRealmID,
                    TransactionDate = Convert.ToDateTime(je.DateTransaction),

                    //account id's will be null for the sets this is looking for.
                    DebitLines = new List<JournalEntryAddModel.JournalLine>(),
                    CreditLines = new List<JournalEntryAddModel.JournalLine>()
                };
                
                // The filter scans every line item once per entry, and the matching is
                // case-sensitive. An entry with no matches is still returned, with both sides
                // empty.
                IEnumerable<JournalEntryLineItemDTO> lineItems = LineItems.Where(x => x.WeltebexJournalEntryID == je.WeltebexJournalEntryID);
                foreach(var li in lineItems)
                {
                    // The account, class and entity list IDs, amount and memo carry over.
                    var journalLine = new JournalEntryAddModel.JournalLine()
                    {
                        AccountListId = li.QuickBooksAccountListID,
                        AccountFullName = string.Empty,
                        Amount = Convert.ToDecimal(li.Amount),
                        Memo = li.CustomerMemo,
                        ClassListID = li.QuickBooksClassListID,
                        EntityListId = li.QuickBooksEntityListID,
                    };
                    
                    //ADD THE OBJECT TO THE APPROPRIATE SIDE OF THE JOURNAL ENTRY.
                    if (Convert.ToBoolean(li.IsDebit))
                    {
                        journalEntryAddModel.DebitLines.Add(journalLine);
                    }

                    // The sides are checked independently. A line flagged both ways lands in both
                    // lists as the same object, and a line flagged neither way is lost.
                    if (Convert.ToBoolean(li.IsCredit))
                    {
                        journalEntryAddModel.CreditLines.Add(journalLine);
                    }
                }
                result.Add(journalEntryAddModel);
            }
            return result;
        }

        /// <summary>
        /// Every field arrives as a string and is converted only when it is used.
        /// </summary>
        public class JournalEntryDTO
        {
            public string CombinedRealmID { get; set; }
            public string QBORealmID { get; set; }
            public string WeltebexEmbeddedFileGUID { get; set; }
            public string WeltebexJournalEntryID { get; set; }
            public string DateTransaction { get; set; }
            public string DateReviewed { get; set; }
            public string DateApplied { get; set; }
            public string WeltebexEntityID { get; set; }
            public string StatusID { get; set; }
            public string UserSubmitted { get; set; }
            public string UserApproved { get; set; }
            public string UserRejected { get; set; }
            public string DateCreated { get; set; }
            public string DateModified { get; set; }
        }

        /// <summary>
        /// Amount, IsDebit and IsCredit are strings parsed with Convert. A null becomes 0 or false,
        /// while any other non-numeric or non-boolean text throws.
        /// </summary>
        public class JournalEntryLineItemDTO
        {
            public string WeltebexJournalEntryID { get; set; }
            public string WeltebexLineItemID { get; set; }
            public string Amount { get; set; }
            public string QuickBooksAccountListID { get; set; }
            public string QuickBooksClassListID { get; set; }
            public string QuickBooksEntityListID { get; set; }
            public string WeltebexAccountID { get; set; }
            public string WeltebexEntityID { get; set; }
            public string CustomerMemo { get; set; }
            public string IsDebit { get; set; }
            public string IsCredit { get; set; }
            public string DateCreated { get; set; }
            public string DateModified { get; set; }
        }
    }
}
