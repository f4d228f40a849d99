/*
 * Defines account categories as an ordered enumeration of singleton instances. Each instance
 * carries a value equal to its AccountTypeEnum number, a display name, a sort order, a QbxmlName
 * and a MyobName, alternate names and debit and quantity flags. Three public nested subclasses
 * decide whether a category counts as profit and loss, balance sheet or neither, and which report
 * types use it. Instances are found by scanning GetAll by name, by QbxmlName or MyobName, or by
 * value through the conversion operators. AccountUtil splits colon-joined account paths whose
 * segments have the form "number · name".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;

namespace MelreNex.CyleBex.Shared.Reporting
{
    [Serializable]
    public abstract class AccountType : OrderedEnumeration
    {
        public abstract bool IsPandL { get; }

        public abstract bool IsBalanceSheet { get; }

        public abstract IEnumerable<ReportType> UsedInReportType { get; }

        /// <summary>
        /// The base value is the enum number, not the order. For example, Income has value 9 but
        /// order 1. A null alternateNames becomes an empty list before FoundIn uses it.
        /// </summary>
        private AccountType(AccountTypeEnum innerEnum, string displayName, int order, string qbxml,
            string myobName, bool debitIncrease, bool quantityFlip,
            List<string> alternateNames = null) : base((int)innerEnum, displayName, order, false)
        {
            AlternateNames = alternateNames;
            InnerEnum = innerEnum;
            QbxmlName = qbxml;
            MyobName = myobName;
            AlternateNames = alternateNames ?? new List<string>();
            DebitIncrease = debitIncrease;
            QuantityFlip = quantityFlip;
        }

        public List<string>
            AlternateNames { get; set; }

        public AccountTypeEnum InnerEnum { get; private set; }

        public string QbxmlName { get; private set; }

        public string MyobName { get; private set; }

        /// <summary>
        /// This is false when QbxmlName is null or empty. Among the instances below, that holds for
        /// CurrentLiability, OtherLiability and NonFinancial.
        /// </summary>
        public virtual bool ValidForQuickbooks => !string.IsNullOrEmpty(QbxmlName);

        /// <summary>
        /// This is false for CurrentLiability and NonFinancial, the only instances with no
        /// MyobName.
        /// </summary>
        public virtual bool ValidForMyob => !string.IsNullOrEmpty(MyobName);

        public bool DebitIncrease { get; set; }
        public bool QuantityFlip { get; set; }

        public bool CreditIncrease => !DebitIncrease;

        /// <summary>
        /// FieldName and DisplayName are compared with invariant culture ignoring case, but
        /// AlternateNames are compared exactly. So "cost of goods sold" does not match the
        /// alternate "Cost of Goods Sold". A null name throws.
        /// </summary>
        public virtual bool FoundIn(string name)
        {
            return name.Equals(FieldName, StringComparison.InvariantCultureIgnoreCase) ||
                   name.Equals(DisplayName, StringComparison.InvariantCultureIgnoreCase) ||
                   AlternateNames.Contains(name);
        }

        /// <summary>
        /// Returns the first instance, in the order GetAll yields them, whose FoundIn accepts the
        /// name, or null when none does.
        /// </summary>
        public static AccountType FindFrom(string name)
        {
            return Enumeration.Enumeration.GetAll<AccountType>().FirstOrDefault(x => x.FoundIn(name));
        }

        /// <summary>
        /// The byte is looked up as the instance value, which is the enum number, so
        /// (AccountType)(byte)3 is Bank.
        /// </summary>
        public static explicit operator AccountType(byte value)
        {
            return Enumeration.Enumeration.FromValue<AccountType>(value);
        }

        public static explicit operator byte(AccountType accountType)
        {
            // All values here lie between 1 and 19, so they fit in a byte.
            return (byte)accountType.Value;
        }

        /// <summary>
        /// This works because every instance's value equals its enum number. AccountTypeEnum.Equity
        /// (6) gives Equity.
        /// </summary>
        public static implicit operator AccountType(AccountTypeEnum accountTypeEnum)
        {
            return Enumeration.Enumeration.FromValue<AccountType>((int)accountTypeEnum);
        }

        public static implicit operator AccountTypeEnum(AccountType accountType)
        {
            return accountType.InnerEnum;
        }

        /// <summary>
        /// These numbers are the enumeration values and are separate from the display order given
        /// to each instance below.
        /// </summary>
        public enum AccountTypeEnum
        {
            Income = 9,
            CostOfGoodsSold = 4,
            Expense = 7,
            OtherIncome = 16,
            OtherExpense = 15,
            Bank = 3,
            AccountsReceivable = 2,
            OtherCurrentAsset = 13,
            FixedAsset = 8,
            OtherAsset = 12,
            CurrentLiability = 18,
            CreditCard = 5,
            AccountsPayable = 1,
            OtherCurrentLiability = 14,
            LongTermLiability = 10,
            OtherLiability = 17,
            Equity = 6,
            NonFinancial = 19
        }

        [CanBeNull]
        public static AccountType FromMyobName(string myobName)
        {
            // The comparison is ordinal and ignores case. A null myobName matches an instance
            // whose MyobName is also null, because string.Equals treats two nulls as equal.
            return Enumeration.Enumeration.GetAll<AccountType>()
                              .FirstOrDefault(x => string.Equals(x.MyobName, myobName,
                                  StringComparison.OrdinalIgnoreCase));
        }

        [CanBeNull]
        public static AccountType FromQbName(string qbName)
        {
            // These three names are checked before the general lookup and match case-sensitively,
            // but the fallback below ignores case. So "ordinaryincome" finds nothing.
            if (qbName == "OrdinaryIncome")
            {
                return Income;
            }

            if (qbName == "OrdinaryExpense")
            {
                return Expense;
            }

            if (qbName == "CostOfSales")
            {
                return CostOfGoodsSold;
            }

            // As with FromMyobName, a null qbName matches an instance whose QbxmlName is null.
            return Enumeration.Enumeration.GetAll<AccountType>()
                              .FirstOrDefault(x => string.Equals(x.QbxmlName, qbName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The arguments after the enum are display name, order, QbxmlName, MyobName and
        /// DebitIncrease, then optional QuantityFlip and alternate names. Across all instances,
        /// QuantityFlip is true only for Income, OtherIncome and Equity.
        /// </summary>
        [UsedImplicitly]
        public static readonly AccountType Income = new PandLType(AccountTypeEnum.Income, "Income",
            1, "Income", "I", false, true);

        /// <summary>
        /// FromQbName also returns this instance for "CostOfSales", and FoundIn accepts the exact
        /// alternate "Cost of Goods Sold".
        /// </summary>
        [UsedImplicitly]
        public static readonly AccountType CostOfGoodsSold = new PandLType(AccountTypeEnum.CostOfGoodsSold,
            "COGS", 2, "CostOfGoodsSold", "COS", true, false, new List<string>{"Cost of Goods Sold"});

        [UsedImplicitly]
        public static readonly AccountType Expense = new PandLType(AccountTypeEnum.Expense, "Expense", 3,
            "Expense", "EXP", true);

        [UsedImplicitly]
        public static readonly AccountType OtherIncome = new PandLType(AccountTypeEnum.OtherIncome, "Other Income",
            4, "OtherIncome", "OI", false, true);

        [UsedImplicitly]
        public static readonly AccountType OtherExpense = new PandLType(AccountTypeEnum.OtherExpense,
            "Other Expense", 5, "OtherExpense", "OE", true);

        /// <summary>
        /// Bank is the first balance sheet instance. Like every asset here, it passes true for
        /// DebitIncrease.
        /// </summary>
        [UsedImplicitly]
        public static readonly AccountType Bank = new BalanceSheetType(AccountTypeEnum.Bank, "Bank", 6,
            "Bank", "B", true, false, new List<string> { "Checking/Savings" });

        [UsedImplicitly]
        public static readonly AccountType AccountsReceivable = new BalanceSheetType(AccountTypeEnum.AccountsReceivable,
            "Accounts Receivable", 7, "AccountsReceivable", "AR", true);

        [UsedImplicitly]
        public static readonly AccountType OtherCurrentAsset = new BalanceSheetType(AccountTypeEnum.OtherCurrentAsset,
            "Other Current Assets", 8, "OtherCurrentAsset", "OCA", true);

        [UsedImplicitly]
        public static readonly AccountType FixedAsset = new BalanceSheetType(AccountTypeEnum.FixedAsset,
            "Fixed Assets", 9, "FixedAsset", "FA", true);

        [UsedImplicitly]
        public static readonly AccountType OtherAsset = new BalanceSheetType(AccountTypeEnum.OtherAsset,
            "Other Assets", 10, "OtherAsset", "OA", true);

        /// <summary>
        /// This instance has order 18, the same as NonFinancial, and no instance has order 11. It
        /// has neither QbxmlName nor MyobName, so it is found only through FoundIn, its value or
        /// the null-name cases.
        /// </summary>
        [UsedImplicitly]
        public static readonly AccountType CurrentLiability = new BalanceSheetType(AccountTypeEnum.CurrentLiability,
            "Current Liability", 18, null, null, false, false, new List<string>{"Current Liabilities"});

        [UsedImplicitly]
        public static readonly AccountType CreditCard = new BalanceSheetType(AccountTypeEnum.CreditCard,
            "Credit Cards", 12, "CreditCard", "CC", false);

        [UsedImplicitly]
        public static readonly AccountType AccountsPayable = new BalanceSheetType(AccountTypeEnum.AccountsPayable,
            "Accounts Payable", 13, "AccountsPayable", "AP", false);

        [UsedImplicitly]
        public static readonly AccountType OtherCurrentLiability = new BalanceSheetType(
            AccountTypeEnum.OtherCurrentLiability,
            "Other Current Liabilities", 14, "OtherCurrentLiability", "OCL", false);

        [UsedImplicitly]
        public static readonly AccountType LongTermLiability = new BalanceSheetType(AccountTypeEnum.LongTermLiability,
            "Long Term Liability", 15, "LongTermLiability", "LTL", false, false, new List<string>{"Long Term Liabilities"});

        /// <summary>
        /// Only a MyobName is set here, so ValidForQuickbooks is false and FromQbName reaches this
        /// instance only through a null name.
        /// </summary>
        [UsedImplicitly]
        public static readonly AccountType OtherLiability = new BalanceSheetType(AccountTypeEnum.OtherLiability,
            "Other Liability", 16, null, "OL", false, false, new List<string>{"Other Liabilities"});

        [UsedImplicitly]
        public static readonly AccountType Equity = new BalanceSheetType(AccountTypeEnum.Equity, "Equity", 17,
            "Equity", "EQ", false, true);

        /// <summary>
        /// This is the only NonFinancialType instance. It has no external names and its debit flag
        /// is false.
        /// </summary>
        [UsedImplicitly]
        public static readonly AccountType NonFinancial =
            new NonFinancialType(AccountTypeEnum.NonFinancial, "Non-Financial", 18, null, null, false);

        [Serializable]
        public class PandLType : AccountType
        {
            public PandLType(AccountTypeEnum innerEnum, string displayText, int order, string qbxml, string myobName,
                bool debitIncrease,
                bool quantityFlip = false, List<string> alternateNames = null)
                : base(innerEnum, displayText, order, qbxml, myobName, debitIncrease, quantityFlip, alternateNames)
            {
            }

            public override bool IsPandL => true;

            public override bool IsBalanceSheet => false;

            /// <summary>
            /// A new array is built on every access. It always holds the two profit and loss report
            /// types.
            /// </summary>
            public override IEnumerable<ReportType> UsedInReportType => new[] { ReportType.ProfitAndLoss, ReportType.ProfitAndLossWeekly };
        }

        [Serializable]
        public class BalanceSheetType : AccountType
        {
            public BalanceSheetType(AccountTypeEnum innerEnum, string displayText, int order, string qbxml,
                string myobName, bool debitIncrease, bool quantityFlip = false, List<string> alternateNames = null)
                : base(innerEnum, displayText, order, qbxml, myobName, debitIncrease, quantityFlip, alternateNames)
            {
            }

            public override bool IsPandL => false;

            public override bool IsBalanceSheet => true;

            /// <summary>
            /// Balance sheet categories appear only in the BalanceSheet report type.
            /// </summary>
            public override IEnumerable<ReportType> UsedInReportType => new[] { ReportType.BalanceSheet };
        }

        [Serializable]
        public class NonFinancialType : AccountType
        {
            public NonFinancialType(AccountTypeEnum innerEnum, string displayText, int order, string qbxml,
                string myobName, bool debitIncrease, bool quantityFlip = false, List<string> alternateNames = null)
                : base(innerEnum, displayText, order, qbxml, myobName, debitIncrease, quantityFlip, alternateNames)
            {
            }
            
            public override bool IsPandL => false;
            public override bool IsBalanceSheet => false;

            /// <summary>
            /// Neither IsPandL nor IsBalanceSheet is true here, and only the NonFinancial report
            /// type uses this category.
            /// </summary>
            public override IEnumerable<ReportType> UsedInReportType => new[] { ReportType.NonFinancial };
        }

        /// <summary>
        /// An argument that is not a string becomes null. A null then matches any instance with a
        /// null QbxmlName or MyobName, which are CurrentLiability, OtherLiability and NonFinancial.
        /// Strings are compared ordinally and ignore case.
        /// </summary>
        protected override bool MatchesGuessFrom(object anything)
        {
            string name = anything as string;
            return string.Equals(name, QbxmlName, StringComparison.OrdinalIgnoreCase) || string.Equals(name, MyobName, StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class AccountUtil
    {
        public const char AccountNumberSpecialCharacter = '·';

        /// <summary>
        /// The splitter is a middle dot with one space on each side, " · ".
        /// </summary>
        public static readonly string
            AccountNumberSplitter =
                new string(new[] { ' ', AccountNumberSpecialCharacter,
                    ' ' });

        /// <summary>
        /// Splits the path on ':', keeps only the name part of each segment and joins the parts
        /// again. Example: "100 · Assets:110 · Bank" builds ":Assets:Bank", and the trim gives
        /// "Assets:Bank". TrimStart also drops every leading colon left by empty leading segments,
        /// and a null accountName throws.
        /// </summary>
        [NotNull]
        public static string StripAccountNumbers(string accountName)
        {
            return accountName.Split(':')
                              .Aggregate(new System.Text.StringBuilder(accountName.Length), (builder, account) => builder.Append(':').Append(GetAccountName(account)))
                              .ToString()
                              .TrimStart(':');
        }

        /// <summary>
        /// Returns the text after the last splitter, or the whole string when there is no splitter.
        /// For example, "A · B · C" gives "C".
        /// </summary>
        [NotNull]
        public static string GetAccountName(string accountNameAndNumber)
        {
            return accountNameAndNumber.Split(new[] { AccountNumberSplitter }, StringSplitOptions.None)
                                       .Last();
        }

        [CanBeNull]
        public static string GetAccountNumber(string accountNameAndNumber)
        {
            // "100 · Bank" gives "100". A string with no splitter has one part, and the result is
            // null. With several splitters, only the first part is returned.
            var accountParts = accountNameAndNumber.Split(new[] { AccountNumberSplitter }, StringSplitOptions.None);
            if (accountParts.Count() <= 1)
            {
                return null;
            }

            return accountParts.First();
        }
    }
}
