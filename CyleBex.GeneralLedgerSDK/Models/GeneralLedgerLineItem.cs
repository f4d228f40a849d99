/*
 * One General Ledger line as returned by the api/gl/query route, also used for opening-balance and
 * total rows built locally. SortID and every date except DateModified are strings, so sorting on
 * them compares text.
 */
using System;

namespace CyleBex.GeneralLedgerSDK.Models
{
    public class GeneralLedgerLineItem
    {
        public string SortID { get; set; }
        public string RealmID { get; set; }
        public string ClassID { get; set; }
        public string DeptName { get; set; }
        public string ClassName { get; set; }
        public int AccountID { get; set; }
        public string DateTransaction { get; set; }
        public string SplitAccountID { get; set; }
        public decimal Amount { get; set; }
        public decimal Balance { get; set; }
        public string AccountName { get; set; }
        public DateTime DateModified { get; set; }
        public bool IsDebit { get; set; }
        public bool IsCredit { get; set; }
        public string Memo { get; set; }
        public string TransactionType { get; set; }
        public string ActivityNum { get; set; }
        public string EntityName { get; set; }
        public string EmployeeName { get; set; }
        public string ItemName { get; set; }
        public string VendorName { get; set; }
        public string CustomerName { get; set; }
        public string Rate { get; set; }
        public string AccountType { get; set; }
        public int? Quantity { get; set; }
        public string AccountNumber { get; set; }
        public string AccountNameOnly { get; set; }
        public bool isGhostJE { get; set; }

        public override string ToString()
        {
            // Placeholders are reordered: AccountName Cash, SortID 7, Amount 50 and ClassName Ops
            // give "Cash-7 - <DateTransaction> $50 Ops".
            return string.Format("{0}-{3} - {1} ${2} {4}", AccountName, DateTransaction, Amount, SortID, ClassName);
        }
    }
}
