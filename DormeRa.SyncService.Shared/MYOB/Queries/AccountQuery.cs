/*
 * Reads MYOB AccountRight accounts with a SQL query over a MyobConnection, flattens the header
 * hierarchy and maps the rows into ListID-keyed Account records with colon-joined full names.
 * Process first loads the LinkedAccounts row into the static LinkedAccount, which Map reads to tag
 * special accounts, so Map assigns special types only after some Process has run. The mapping
 * relies on the AutoMapper map that CreateMap registers during Bootstrap.Init, which the static
 * constructor calls. Results go both to the instance Accounts and to the static MyobAccounts,
 * which are shared across all instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using AutoMapper;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.MYOB.Connection;
using DormeRa.SyncClient.MYOB.Models;
using DormeRa.SyncService.Shared.Utility;
using Models = DormeRa.SyncClient.MYOB.Models;

namespace DormeRa.SyncService.Shared.MYOB.Queries
{
    [DataContract]
    public class AccountQuery : MyobQuery
    {
        [DataMember(Order = 1)]
        public IList<Account> Accounts { get; set; }

        /// <summary>
        /// Holds the last Process result for every instance, and each run overwrites it.
        /// </summary>
        public static IList<Account> MyobAccounts { get; private set; }
        /// <summary>
        /// Stays null until Process runs; while it is null, Map leaves every SpecialAccountType
        /// null.
        /// </summary>
        public static LinkedAccounts LinkedAccount { get; private set; }

        public override bool ProcessByScheduler
        {
            get { return true; }
        }

        static AccountQuery()
        {
            Bootstrap.Init();
        }

        /// <summary>
        /// Made by Bootstrap inside its single Mapper.Initialize.
        /// </summary>
        internal static void CreateMap(IMapperConfigurationExpression cfg)
        {
            // http://knowledgebase.myob.com/display/KB29/Account+Right+SDK+Interface+Specification#AccountRightSDKInterfaceSpecification-SubAccountClassificationID
            cfg.CreateMap<Models.Account, Account>()
                .ForMember(dst => dst.MyobAccountId, opt => opt.MapFrom(src => src.AccountID))
                .ForMember(dst => dst.ListID, opt => opt.MapFrom(src => src.AccountID.ToString(CultureInfo.InvariantCulture)))
                .ForMember(dst => dst.ParentRef_ListID, opt => opt.MapFrom(src => src.ParentAccountID.HasValue && src.ParentAccountID.Value != 0 ? src.ParentAccountID.Value.ToString(CultureInfo.InvariantCulture) : null))
                .ForMember(dst => dst.IsActive, opt => opt.MapFrom(src => src.IsInactive == 0))
                .ForMember(dst => dst.Name, opt => opt.MapFrom(src => src.AccountName.Replace(':', '.').Replace('·', '.')))
                .ForMember(dst => dst.FullName, opt => opt.MapFrom(src => (string)null))
                .ForMember(dst => dst.AccountType, opt => opt.MapFrom(src => FromMyobName(src.SubAccountClassificationID)))
                .ForMember(dst => dst.SpecialAccountType, opt => opt.MapFrom(src => (SpecialAccountType?)null))
                .ForMember(dst => dst.MyobAccountType, opt => opt.MapFrom(src => src.AccountTypeID))
                .ForMember(dst => dst.LastYearOpeningBalance, opt => opt.MapFrom(src => src.LastYearOpeningBalance))
                .AssertValid();
        }

        /// <summary>
        /// Unlike AccountType.FromMyobName, this throws when nothing matches, so one unknown
        /// classification fails the whole mapping. Rows from Process normally match because the SQL
        /// filter uses the same MyobName values.
        /// </summary>
        private static AccountType FromMyobName(string myobName)
        {
            var accountType = AccountType.FromMyobName(myobName);
            if (accountType == null)
            {
                throw new ArgumentOutOfRangeException("myobName", myobName, "Unable to find account type that matches myob name: " + myobName);
            }

            return accountType;
        }

        public override void Process(MyobConnection myobConnection)
        {
            // Only ValidForMyob types are queried; their MyobName values become a quoted IN list,
            // e.g. Asset and Expense give 'Asset','Expense'.
            var validMyobAccountTypeNames = Enumeration.GetAll<AccountType>().Where(x => x.ValidForMyob).Select(x => x.MyobName);

            var whereString = string.Join(",", validMyobAccountTypeNames.Select(x => "'" + x + "'"));
            // First() throws if the LinkedAccounts table has no row. This is loaded before the
            // accounts because Map reads it.
            LinkedAccount = myobConnection.Query<LinkedAccounts>("SELECT * FROM LinkedAccounts").First();

            var sql = new StringBuilder();
            sql.AppendLine("SELECT")
                .AppendLine("AccountID, ParentAccountID, IsInactive, AccountName, SubAccountClassificationID, CashFlowClassificationID, AccountLevel, AccountTypeID, LastYearOpeningBalance")
                .AppendLine("FROM Accounts")
                .AppendFormat("WHERE SubAccountClassificationID in ({0})", whereString)
                .AppendLine();

            // The rows are materialized into a List because RemoveExtraHeaderAccounts edits them
            // in place and calls RemoveAll.
            var myobAccounts = myobConnection.Query<Models.Account>(sql.ToString()).ToList();

            // no parent header accounts
            RemoveExtraHeaderAccounts(myobAccounts);
            
            // Flattening must happen before mapping: otherwise ParentRef_ListID could name a
            // removed header, and SetFullName's dictionary lookup would throw
            // KeyNotFoundException.
            Accounts = Map(myobAccounts);

            MyobAccounts = Accounts;
        }

        /// <summary>
        /// Accounts are keyed by ListID in an ordinal SortedList, so a duplicate ListID makes Add
        /// throw ArgumentException. Results come back in ordinal string order, e.g. IDs 100, 101
        /// and 1000 return as 100, 1000, 101.
        /// </summary>
        public static IList<Account> Map(IEnumerable<Models.Account> myobAccounts)
        {
            var accountDict = new SortedList<string, Account>(StringComparer.Ordinal);
            foreach (var myobAccount in myobAccounts)
            {
                var account = Mapper.Map<Account>(myobAccount);

                // The checks form an else-if chain, so each account gets at most one special type;
                // an ID that matches several linked fields takes the first in this order.
                if (LinkedAccount != null)
                {
                    if (account.MyobAccountId == LinkedAccount.RetainedEarningsID)
                    {
                        account.SpecialAccountType = SpecialAccountType.RetainedEarnings;
                    }
                    else if (account.MyobAccountId == LinkedAccount.UndepositedFundsID)
                    {
                        account.SpecialAccountType = SpecialAccountType.UndepositedFunds;
                    }
                    else if (account.MyobAccountId == LinkedAccount.PayablesAccountID)
                    {
                        account.SpecialAccountType = SpecialAccountType.AccountsPayable;
                    }
                    else if (account.MyobAccountId == LinkedAccount.ReceivablesAccountID)
                    {
                        account.SpecialAccountType = SpecialAccountType.AccountsReceivable;
                    }
                }

                accountDict.Add(account.ListID, account);
            }

            // get full names
            foreach (var account in accountDict.Values)
            {
                SetFullName(account, accountDict);
            }

            return accountDict.Values;
        }

        /// <summary>
        /// The method recurses up the parent chain and stores each result in FullName, so a parent
        /// shared by many children is resolved only once. The mapping sets FullName to null, so
        /// each account's first visit always computes it.
        /// </summary>
        private static void SetFullName(Account account, IDictionary<string, Account> accountDict)
        {
            if (!string.IsNullOrEmpty(account.FullName))
            {
                return;
            }

            if (string.IsNullOrEmpty(account.ParentRef_ListID))
            {
                account.FullName = account.Name;
            }
            else
            {
                var parent = accountDict[account.ParentRef_ListID];
                SetFullName(parent, accountDict);

                // The colon separates levels only; mapping already replaced ':' and '·' in names
                // with '.'. For example, parent "A" with child "B" gives "A:B", and a child of
                // that gives "A:B:C".
                account.FullName = string.Format("{0}:{1}", parent.FullName, account.Name);
            }
        }

        /// <summary>
        /// Flattens one header level: top headers (no parent or parent 0) and their direct header
        /// children are dropped, and grandchildren and posting accounts directly under a top header
        /// become top level. In the sample, 205 is removed along with 200 and 201, and 206–209 lose
        /// their parent.
        /// </summary>
        private static void RemoveExtraHeaderAccounts(List<Models.Account> myobAccounts)
        {
            // Any account with no parent or with parent 0 counts here, whatever its AccountTypeID.
            // All of these are removed later, so a top-level posting account such as 211 in the
            // sample is dropped too.
            var topHeaderIds = myobAccounts.Where(x => !x.ParentAccountID.HasValue || x.ParentAccountID == 0).Select(x => x.AccountID).ToArray();

            // These are header-type accounts whose parent is one of the top-level accounts; deeper
            // headers are not included.
            var parentHeaderAccountIds = myobAccounts.Where(x => x.ParentAccountID.HasValue && topHeaderIds.Contains(x.ParentAccountID.Value) && x.AccountTypeID == MyobAccountType.Header).Select(x => x.AccountID).ToArray();

            // remove parent for parent header accounts that are now top level (to use lookup dictionary later)
            // View browser sql -> order by Name
            /*
             | AccountID | SubAccountClassificationID | Name                 | ParentAccountID |
             | 201       | Asset                      | Non Trading Goods    | 205             |        x
             | 200       | Asset                      | Trading Goods        | 205             |        x
             | 205       | Asset                      | Goods                |                 |
             | 207       | Asset                      | Test 17              | 201   |
             | 206       | Asset                      | Test 16              | 201
             | 208       | Asset                      | Test 18              | 200
             | 209       | Asset                      | Test 19              | 200
             | 211       | Asset                      | Goods Test           |                 |
             |
             | 125       | Expense                    | Expense (2nd)        | 101             |        x
             | 122       | Expense                    | Expense (3rd)        | 121             |        x
             | 121       | Expense                    | Expense (3rd Parent) | 120             |        x
             | 120       | Expense                    | Expense (other)      | 100             |        x
             | 101       | Expense                    | sub expense          |                 |
             | 100       | Expense                    | Expenses             |                 |
             */

            foreach (var myobAccount in myobAccounts.Where(x => x.ParentAccountID.HasValue && (parentHeaderAccountIds.Contains(x.ParentAccountID.Value) || topHeaderIds.Contains(x.ParentAccountID.Value))).ToArray())
            {
                // The parent is cleared before removal so that mapping produces a null
                // ParentRef_ListID. In the expense sample, if 120 is a header, 121 loses its
                // parent while 122 stays under 121. ToArray snapshots the matches before they are
                // changed.
                myobAccount.ParentAccountID = null;
            }

            // remove top parent account and other parent headers (that now only have one child each)
            // remove parentHeaderIds from earlier
            myobAccounts.RemoveAll(x => topHeaderIds.Contains(x.AccountID) || parentHeaderAccountIds.Contains(x.AccountID));
        }

        /// <summary>
        /// For example, three accounts give "Found 3 account(s)".
        /// </summary>
        public override string GetDetailsAfterSync()
        {
            if (Accounts.IsEmpty())
            {
                return "Found no accounts.";
            }

            return string.Format("Found {0} account(s)", Accounts.Count);
        }

        /// <summary>
        /// The row is filled from SELECT * on LinkedAccounts; Map reads only RetainedEarningsID,
        /// UndepositedFundsID, PayablesAccountID and ReceivablesAccountID.
        /// </summary>
        public class LinkedAccounts
        {
            public int CurrentEarningsID { get; set; }
            public int RetainedEarningsID { get; set; }
            public int HistoricalBalancingID { get; set; }
            public int ElectronicPaymentsID { get; set; }
            public int UndepositedFundsID { get; set; }
            public int CurrencyGainLossID { get; set; }
            public int ReceivablesAccountID { get; set; }
            public int ReceivablesChequeID { get; set; }
            public int ReceivablesFreightID { get; set; }
            public int ReceivablesDepositsID { get; set; }
            public int ReceivablesDiscountsID { get; set; }
            public int ReceivablesLateFeesID { get; set; }
            public int PayablesAccountID { get; set; }
            public int PayablesChequeID { get; set; }
            public int PayablesFreightID { get; set; }
            public int PayablesDepositsID { get; set; }
            public int PayablesDiscountsID { get; set; }
            public int PayablesLateFeesID { get; set; }
            public int PayablesInventoryID { get; set; }
            public int PayrollCashID { get; set; }
            public int PayrollChequeID { get; set; }
            public int EmployerExpenseID { get; set; }
            public int WagesExpenseID { get; set; }
            public int WithholdingPayableID { get; set; }
        }

        /// <summary>
        /// The first three properties have no DataMember, so data-contract serialization leaves
        /// them out; they carry MYOB-only details for use inside the service.
        /// </summary>
        [DataContract]
        public class Account
        {
            public int MyobAccountId { get; set; }
            public MyobAccountType MyobAccountType { get; set; }
            public decimal LastYearOpeningBalance { get; set; }

            [DataMember(Order = 1)]
            public string ListID { get; set; }

            [DataMember(Order = 2)]
            public string Name { get; set; }

            [DataMember(Order = 3)]
            public string FullName { get; set; }

            [DataMember(Order = 4)]
            public string ParentRef_ListID { get; set; }

            [DataMember(Order = 5)]
            public AccountType AccountType { get; set; }

            [DataMember(Order = 6)]
            public bool IsActive { get; set; }

            [DataMember(Order = 7)]
            public SpecialAccountType? SpecialAccountType { get; set; }
        }
    }
}
