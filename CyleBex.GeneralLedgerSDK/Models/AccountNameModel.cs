/*
 * Holds the single AccountName of each account-names response item.
 */
namespace CyleBex.GeneralLedgerSDK.Models
{
    public class AccountNameModel
    {
        public string AccountName { get; set; }
    }
}
