/*
 * Queries the General Ledger service for line items, account names, classes and a file's
 * last-modified date. Each public method builds a RestRequest against one of four routes, adds
 * RealmID when given and any filters it was passed, and sends it through one
 * GeneralLedgerApiClient created from the GeneralLedgerURL app setting, which retries and throws
 * on failure. The GetLineItems overloads all funnel into the twenty-one-parameter version, passing
 * null or empty strings for the filters they leave unset so those parameters are left out of the
 * request.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using CyleBex.GeneralLedgerSDK.Models;
using RestSharp;

namespace CyleBex.GeneralLedgerSDK.Connectors
{
    public class GeneralLedgerLineItemConnector
    {
        private GeneralLedgerApiClient _apiClient;
        /// <summary>
        /// Field initializers run before the constructor body, so the URL is read from app settings
        /// each time an instance is created.
        /// </summary>
        private string targetUrl = ConfigurationManager.AppSettings["GeneralLedgerURL"];

        /// <summary>
        /// Routes are relative to the base URL held by the RestClient.
        /// </summary>
        private string ApiEndpointRoute = "api/gl/query";
        private string GetLastModDateRoute = "api/gl/lastModDate";
        private string GetAccountNamesRoute = "api/gl/accountNames";
        private string GetClassesInFileRoute = "api/gl/classes";

        public GeneralLedgerLineItemConnector()
        {

            _apiClient = new GeneralLedgerApiClient(targetUrl);
        }

        public DateTime GetLastModifiedDateInFile(string realmId)
        {
            var request = new RestRequest(GetLastModDateRoute);
            // Only a null realmId leaves RealmID out here; an empty string is still added. The
            // response body is deserialized straight into a DateTime.
            if (realmId != null)
                request.AddParameter("RealmID", realmId);
            return _apiClient.Execute<DateTime>(request);
        }

        public List<ClassModel> GetAllClassesByRealmId(string realmId)
        {
            var request = new RestRequest(GetClassesInFileRoute);
            // The test is against string.Empty, so a null realmId still reaches AddParameter;
            // GetAllAccountNamesByRealmId uses the same test.
            if (realmId != string.Empty)
                request.AddParameter("RealmID", realmId);

            return _apiClient.Execute<List<ClassModel>>(request);
        }

        public List<string> GetAllAccountNamesByRealmId(string realmId)
        {
            var request = new RestRequest(GetAccountNamesRoute);
            if (realmId != string.Empty)
                request.AddParameter("RealmID", realmId);

            // Entries whose AccountName is null or empty are dropped, so items named "Cash", ""
            // and null yield just ["Cash"].
            return _apiClient.Execute<List<AccountNameModel>>(request)
                .Where(x => !String.IsNullOrEmpty(x.AccountName)).Select(x => x.AccountName).ToList();
        }


        /// <summary>
        /// Use this method to request all GL Line Items for a complete file. Useful for testing.
        /// </summary>
        /// <returns></returns>
        [Obsolete("Only use this for testing - this dumps the whole table - switch to internal when we have connected everything")]
        internal List<GeneralLedgerLineItem> GetLineItems() => GetLineItems(String.Empty,
            null, null, null, string.Empty, null, null, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty,
            string.Empty, null, null, string.Empty, null, null);

        /// <summary>
        /// Use this method to return all line items in RealmId/File 
        /// </summary>
        /// <param name="realm"></param>
        /// <returns></returns>
        public List<GeneralLedgerLineItem> GetLineItems(string realm, string accountName) => GetLineItems(realm,
            null, null, null, string.Empty, null, null, accountName, null, null, null, string.Empty, string.Empty, string.Empty,
            string.Empty, null, null, string.Empty, null, null);

        /// <summary>
        /// Use this method to return all line items in RealmId/File 
        /// </summary>
        /// <param name="realm"></param>
        /// <returns></returns>
        public List<GeneralLedgerLineItem> GetLineItems(string realm) => GetLineItems(realm,
            null, null, null, string.Empty, null, null, string.Empty, null, null, null, string.Empty, string.Empty, string.Empty,
            string.Empty, null, null, string.Empty, null, null);

        /// <summary>
        /// Date-bounded query by account name; an aName of null leaves AccountName unsent.
        /// </summary>
        public List<GeneralLedgerLineItem> GetLineItems(string realm, DateTime sDate, DateTime eDate, string aName)
            => GetLineItems(realm,
            null, null, null, string.Empty, null, null, aName, null, null, null, string.Empty, string.Empty, string.Empty,
            string.Empty, sDate, eDate, string.Empty, null, null);

        /// <summary>
        /// The only overload exposing useExactAccountNames; null dates pass through and leave
        /// StartDate and EndDate unsent.
        /// </summary>
        public List<GeneralLedgerLineItem> GetLineItems(string realm, string accountType, string accountName, DateTime? sDate, DateTime? edate, bool useExactAccountNames = false)
            => GetLineItems(realm,
            null, null, null, string.Empty, null, null, accountName, null, null, null, string.Empty, string.Empty, string.Empty,
            string.Empty, sDate, edate, accountType, null, null, useExactAccountNames);

        /// <summary>
        /// Returns line items in JSON
        /// </summary>
        /// <param name="realmID"></param>
        /// <param name="classID"></param>
        /// <param name="accountID"></param>
        /// <param name="dateTransaction"></param>
        /// <param name="splitAccountID"></param>
        /// <param name="amount"></param>
        /// <param name="balance"></param>
        /// <param name="accountName"></param>
        /// <param name="dateModified"></param>
        /// <param name="isDebit"></param>
        /// <param name="isCredit"></param>
        /// <param name="memo"></param>
        /// <param name="transactionType"></param>
        /// <param name="className"></param>
        /// <param name="departmentName"></param>
        /// <returns></returns>
        public List<GeneralLedgerLineItem> GetLineItems(string realmID, int? classID, int? accountID,
            DateTime? dateTransaction, string splitAccountID, decimal? amount, decimal? balance, string accountName,
            DateTime? dateModified, bool? isDebit, bool? isCredit, string memo, string transactionType,
            string className, string departmentName, DateTime? startDate, DateTime? endDate, string accountType,
            int? quantity, string accountNumber, bool useExactAccountNames = false)
        {
            // A filter is added only when set: nullable values when they have a value, most
            // strings when they differ from string.Empty, and accountName, accountNumber,
            // startDate and endDate when not null. A null passed for one of the empty-checked
            // strings is not skipped by these tests.
            var request = new RestRequest(ApiEndpointRoute);

            if (realmID != string.Empty)
                request.AddParameter("RealmID", realmID);

            if (classID.HasValue)
                request.AddParameter("ClassID", classID);

            if (accountID.HasValue)
                request.AddParameter("AccountID", accountID);

            if (dateTransaction.HasValue)
                request.AddParameter("DateTransaction", dateTransaction);

            if (splitAccountID != string.Empty)
                request.AddParameter("SplitAccountID", splitAccountID);

            if (amount.HasValue)
                request.AddParameter("Amount", amount);

            if (balance.HasValue)
                request.AddParameter("Balance", balance);

            if (dateModified.HasValue)
                request.AddParameter("DateModified", dateModified);

            if (isDebit.HasValue)
                request.AddParameter("IsDebit", isDebit);

            if (isCredit.HasValue)
                request.AddParameter("IsCredit", isCredit);

            if (memo != string.Empty)
                request.AddParameter("Memo", memo);

            if (transactionType != string.Empty)
                request.AddParameter("TransactionType", transactionType);

            if (className != string.Empty)
                request.AddParameter("ClassName", className);

            if (departmentName != string.Empty)
                request.AddParameter("DeptName", departmentName);

            // accountName goes out under exactly one of two keys chosen by useExactAccountNames:
            // "Cash" with the flag false sends AccountName=Cash, with it true sends
            // AccountNameExact=Cash. An empty string is still sent.
            if (accountName != null && !useExactAccountNames)
                request.AddParameter("AccountName", accountName);

            if (accountName != null && useExactAccountNames)
                request.AddParameter("AccountNameExact", accountName);

            if (accountType != string.Empty)
                request.AddParameter("AccountType", accountType);

            // Dates are sent as ToShortDateString text, so their format follows the current
            // culture, month/day/year under en-US.
            if (startDate != null)
                request.AddParameter("StartDate", startDate.Value.ToShortDateString());

            if (endDate != null)
                request.AddParameter("EndDate", endDate.Value.ToShortDateString());

            if (quantity != null)
                request.AddParameter("Quantity", quantity);

            if (accountNumber != null)
                request.AddParameter("AccountNumber", accountNumber);

            // SortID is a string, so items are ordered as text, not numerically: "10" comes before
            // "9".
            return _apiClient.Execute<List<GeneralLedgerLineItem>>(request).OrderBy(x => x.SortID).ToList();
        }


        /// <summary>
        /// For QBO Reports that group by AcccountName, we might have to insert additional rows, which will get serialized for the .each directive
        /// </summary>
        /// <param name="glItems"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        private IEnumerable<GeneralLedgerLineItem> CreateHeadersFooters(List<GeneralLedgerLineItem> glItems, DateTime? startDate, DateTime? endDate)
        {
            // Without dates the window runs from three years before today to today; start only
            // dates the opening row, one day before the window.
            var start = startDate ?? DateTime.Today.AddYears(-3);
            var end = endDate ?? DateTime.Today;

            // Each AccountName group yields an optional opening-balance row and a closing total
            // row, produced lazily as the caller enumerates.
            var groupedByAccountName = glItems.GroupBy(x => x.AccountName);
            foreach (var group in groupedByAccountName)
            {
                // DateTransaction is a string, so first and last are chosen by text order rather
                // than by parsed date.
                var ordered = group.OrderBy(x => x.DateTransaction);
                var first = ordered.First();
                var last = ordered.Last();
                // The balance before the earliest item is its Balance minus its Amount: Balance
                // 150 and Amount 50 gives a 100 opening row, while 50 and 50 gives 0 and no row.
                if (first.Balance - first.Amount != 0)
                {
                    yield return new GeneralLedgerLineItem
                    {
                        AccountName = first.AccountName,
                        DateTransaction = start.AddDays(-1).ToString(),
                        Memo = "--Beginning Balance--",
                        Balance = first.Balance - first.Amount,
                    };
                }
                // Emitted for every group, dated at the window end and carrying the latest item's
                // running Balance as the account total.
                yield return new GeneralLedgerLineItem
                {
                    AccountName = first.AccountName,
                    DateTransaction = end.ToString(),
                    Memo = $"--Total {last.AccountName}--",
                    Balance = last.Balance,
                };
            }
        }
    }
}
