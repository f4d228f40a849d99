namespace DormeRa.SyncClient.MYOB.Models
{
    /// <summary>
    /// A row of the Accounts table. ParentAccountID is 0 or null for a top-level account.
    /// </summary>
    public class Account
    {
        public int AccountID { get; set; }
        public int? ParentAccountID { get; set; }
        public int IsInactive { get; set; }
        public string AccountName { get; set; }
        public string SubAccountClassificationID { get; set; }
        public string CashFlowClassificationID { get; set; }
        public int AccountLevel { get; set; }
        public MyobAccountType AccountTypeID { get; set; }
        public decimal LastYearOpeningBalance { get; set; }
    }
}
