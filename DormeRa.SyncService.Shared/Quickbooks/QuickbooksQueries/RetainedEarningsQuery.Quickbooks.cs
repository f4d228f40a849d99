/*
 * Builds the QBXML requests for finding retained earnings: an account query limited to Equity
 * accounts, and a journal entry query for one account over a date range. ProcessAccounts turns
 * account query responses into Account objects. It merges a second response when one is present,
 * strips account numbers from names, and builds colon-separated full names from the parent chain.
 * GetListOfRetEarningsAccounts then keeps only the accounts marked RetainedEarnings.
 */
namespace DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Xml.Linq;
	using System.Xml.XPath;

	using MelreNex.CyleBex.Shared.Enumeration;
	using MelreNex.CyleBex.Shared.Reporting;

	using DormeRa.SyncService.Shared.Quickbooks.Utility;

	/// <summary>
	/// QuickBooks query to fetch the account that has the 
	/// SpecialAccountType of RetainedEarnings.
	/// </summary>
	public partial class RetainedEarningsQuery
	{
		public class Account
		{
			public string ListID { get; set; }

			public string Name { get; set; }

			public string FullName { get; set; }

			public string ParentRef_ListID { get; set; }

			public SpecialAccountType? SpecialAccountType { get; set; }

			public AccountType AccountType { get; set; }

			public CashFlowClassification CashFlowClassification { get; set; }

			public DateTimeOffset TimeCreated { get; set; }
			public DateTimeOffset TimeModified { get; set; }

			public string AccountNumber { get; set; }

			public bool IsActive { get; set; }
		}
		/// <summary>
		/// Builds the Fetch retained earnings.
		/// </summary>
		public Qbxml GetAccountQuery()
		{
			var accountType = Enumeration.GetAll<AccountType>()
				.Where(x => x.InnerEnum == AccountType.AccountTypeEnum.Equity)
				.Select(x => new XElement("AccountType", x.QbxmlName)).ToArray();

			var includeRetElements = new[]
				{
				new XElement("IncludeRetElement", "ListID"),
				new XElement("IncludeRetElement", "Name"),
				new XElement("IncludeRetElement", "ParentRef"),
				new XElement("IncludeRetElement", "SpecialAccountType"),
				new XElement("IncludeRetElement", "AccountType"),
				new XElement("IncludeRetElement", "CashFlowClassification"),
				new XElement("IncludeRetElement", "TimeCreated"),
				new XElement("IncludeRetElement", "TimeModified"),
				new XElement("IncludeRetElement", "AccountNumber"),
				new XElement("IncludeRetElement", "IsActive")
			};

			var accountQueryRq = new XElement("AccountQueryRq",
				new XElement("ActiveStatus", "All"),
				accountType,
				includeRetElements);
			var qbxml = new Qbxml(new List<XElement> { accountQueryRq });
			// For a Canadian file, a second request is added without SpecialAccountType. The same
			// XElement arrays are reused; XContainer.Add copies an element that already has a
			// parent, so the first request keeps its children.
			if (IsCanadianFile)
			{
				var canadianQuery = new XElement("AccountQueryRq",
					new XElement("ActiveStatus", "All"),
					accountType,
					includeRetElements.Where(x => !string.Equals(x.Name.LocalName, "SpecialAccountType", StringComparison.Ordinal))
					);
				qbxml.Add(canadianQuery);
			}
			return qbxml;
		}

		public IEnumerable<Account> GetListOfRetEarningsAccounts(XDocument accountDoc)
		{
			var accounts = ProcessAccounts(accountDoc).ToList();
			// Filtering runs over a materialized list; accounts whose SpecialAccountType is null
			// never match.
			var filteredAccounts = accounts.Where(x => x.SpecialAccountType ==
				MelreNex.CyleBex.Shared.Reporting.SpecialAccountType.RetainedEarnings);
			return filteredAccounts;
		}

		public Qbxml GetJournalQuery(Account account)
		{
			var now = DateTime.Now;


			// The range starts on January 1 of the year SyncYears before now and ends today; with
			// SyncYears 3 and current year Y, FromTxnDate is January 1 of Y-3.
			var syncYearsAgo = DateTime.Now.AddYears(SyncYears * -1);
			var fromDate = new DateTime(syncYearsAgo.Year, 1, 1);
			var accountFilter = new XElement("AccountFilter", new XElement("ListID", account.ListID));
			var dateFilter = new XElement("TxnDateRangeFilter",
				new XElement("FromTxnDate", fromDate.ToString(DateOnlyFormat)),
				new XElement("ToTxnDate", now.ToString(DateOnlyFormat))
				);
			var includeLines = new XElement("IncludeLineItems", "true");
			var journalEntryQueryRq = new XElement("JournalEntryQueryRq", dateFilter, accountFilter, includeLines);
			return new Qbxml(new[] { journalEntryQueryRq });
		}

		public Qbxml GetTransactionQuery(XDocument partial)
		{
			return null;
		}

		public XDocument GetRetainedEarnings()
		{
			return finalRetEarnings;
		}



		/// <summary>
		/// Processes the accounts into object form from the qbxml
		/// </summary>
		/// <param name="qbxmlResponse">The qbxml response.</param>
		private IEnumerable<Account> ProcessAccounts(XNode qbxmlResponse)
		{
			// At least one AccountQueryRs is expected, and the first supplies the base list. A
			// second one, as produced by the Canadian request, only adds accounts whose ListID is
			// not already present.
			var accountElements = qbxmlResponse.XPathSelectElements("//AccountQueryRs").ToArray();
			var accountNodes = accountElements[0].Elements("AccountRet");

			var accounts = accountNodes.Select(XElementTo<Account>).ToList();

			if (accountElements.Length == 2)
			{
				accountNodes = accountElements[1].Elements("AccountRet");
				var missingAccounts = accountNodes.Select(XElementTo<Account>)
					.Where(a => !accounts.Any(x => string.Equals(x.ListID, a.ListID, StringComparison.Ordinal)));

				accounts.AddRange(missingAccounts);
			}
			PrepareNames(accounts);
			return GetAccountsSorted(accounts);
		}

		private static void PrepareNames(IList<Account> accounts)
		{
			// Keyed by ListID with ordinal comparison; a ListID that appears twice makes Add
			// throw.
			var accountDict = new SortedList<string, Account>(StringComparer.Ordinal);
			foreach (var account in accounts)
			{
				// FullName is cleared first so that SetFullName recomputes every name instead of
				// keeping a value from the response.
				account.FullName = null;
				account.Name = AccountUtil.StripAccountNumbers(account.Name);

				accountDict.Add(account.ListID, account);
			}
			foreach (var account in accounts)
			{
				SetFullName(account, accountDict);
			}
		}

		private static void SetFullName(Account account, IDictionary<string, Account> accountDict)
		{
			// A FullName that is already set marks the account as resolved, so each parent is
			// built once even when several children share it.
			if (!string.IsNullOrEmpty(account.FullName)) return;
			if (string.IsNullOrEmpty(account.ParentRef_ListID))
			{
				account.FullName = account.Name;
				return;
			}
			// Parents are resolved first, recursively, and a parent ListID that is not in the list
			// throws KeyNotFoundException. Parent "Equity" and child "Retained" give
			// "Equity:Retained".
			var parent = accountDict[account.ParentRef_ListID];
			SetFullName(parent, accountDict);
			account.FullName = string.Format("{0}:{1}", parent.FullName, account.Name);
		}

		/// <summary>
		/// Returns the accounts in the order given, which is the order of the response.
		/// </summary>
		protected static IEnumerable<Account> GetAccountsSorted(IEnumerable<Account> accounts)
		{
			return accounts;
		}
	}
}
