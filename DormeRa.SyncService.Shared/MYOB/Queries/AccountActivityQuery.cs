/*
 * Builds monthly account figures from a MYOB company file. Per-period activity sums, plus journal
 * records from the year after CurrentFinancialYear, are merged into one date-sorted activity list
 * per account id and then turned into dated Item rows. Profit-and-loss accounts give one row per
 * month that has activity, while balance-sheet accounts give a running balance for every month
 * from the earliest financial year up to the sync date. P&L rows are netted into the
 * current-earnings and retained-earnings linked accounts' lists before balance rows are built, and
 * the activity lists are consumed as those balance rows are produced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using MelreNex.CyleBex.Shared;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.Reporting;
using MelreNex.CyleBex.Shared.SharedExtensions;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncClient.MYOB.Connection;
using DormeRa.SyncClient.MYOB.Models;

namespace DormeRa.SyncService.Shared.MYOB.Queries {
  [DataContract]
  public class AccountActivityQuery : MyobQuery {
    [DataMember(Order = 1)]
    public IList<Item> Items { get; set; }

    [DataMember(Order = 2)]
    public int FiscalMonth { get; set; }

    /// <summary>
    /// Maps each AccountType's MyobName to its report type; the static constructor fills it once,
    /// with ordinal string ordering.
    /// </summary>
    private static readonly IDictionary<string, ReportType?> ClassificationReportTypes =
        new SortedDictionary<string, ReportType?>(StringComparer.Ordinal);

    private IEnumerable<Item> MapItems(IDictionary<int, List<AccountActivity>> allAccountActivities,
        FinancialYearInfo financialYearInfo) {
      // Date part of the sync timestamp in local time; it is the upper bound of the monthly loops
      // in the earnings and balance-sheet steps.
      var today = CurrentSyncTimestamp.LocalDateTime.Date;

      // Only Detail, Bank and System accounts can carry activity. An account that is neither P&L
      // nor balance sheet is skipped by the loop below.
      var accountsWithActivity =
          AccountQuery.MyobAccounts.Where(x => x.MyobAccountType.IsAny(
              MyobAccountType.Detail,
              MyobAccountType.Bank,
              MyobAccountType.System
          ));

      var pnlAccounts = new List<AccountQuery.Account>(AccountQuery.MyobAccounts.Count);
      var bsAccounts = new List<AccountQuery.Account>(AccountQuery.MyobAccounts.Count);

      foreach (var account in accountsWithActivity) {
        if (account.AccountType.IsPandL) {
          pnlAccounts.Add(account);
        } else if (account.AccountType.IsBalanceSheet) {
          bsAccounts.Add(account);
        }
      }

      // Materialised because GetItemsForPnl is lazy and both earnings steps filter this set
      // repeatedly.
      var pnlItems = GetItemsForPnl(pnlAccounts, allAccountActivities).ToArray();

      // Both earnings steps write into the dictionary, so they must run before the balance-sheet
      // rows are built, because that step reads the linked earnings accounts' lists from it.
      AddCurrentEarningsActivity(allAccountActivities, pnlItems, financialYearInfo, today);
      AddRetainedEarningsActivity(allAccountActivities, pnlItems, financialYearInfo);

      // ToArray runs the generator exactly once. It removes entries from the activity lists as it
      // goes, so a second enumeration would start from emptied lists and give different balances.
      var bsItems = GetItemsForBalancesheet(bsAccounts, allAccountActivities, financialYearInfo, today).ToArray();

      return pnlItems.Concat(bsItems);
    }

    /// <summary>
    /// Yields one row per distinct date in an account's activities, holding the sum for that date,
    /// and nothing for accounts without activity. No running total is kept, so each row is that
    /// month's movement only.
    /// </summary>
    private static IEnumerable<Item> GetItemsForPnl(IEnumerable<AccountQuery.Account> pnlAccounts,
        IDictionary<int, List<AccountActivity>> allAccountActivities) {
      foreach (var account in pnlAccounts) {
        var accountActivities = allAccountActivities.GetKeyOrDefault(account.MyobAccountId);
        if (accountActivities != null) {
          foreach (var group in accountActivities.GroupBy(x => x.Date)) {
            var item = new Item {
              MyobAccountId = account.MyobAccountId,
              Amount = group.Sum(x => x.Amount),
              Date = group.Key,
              ReportType = ReportType.ProfitAndLoss,
              AccountType = account.AccountType
            };

            yield return item;
          }
        }
      }
    }

    private IEnumerable<Item> GetItemsForBalancesheet(IEnumerable<AccountQuery.Account> accounts,
        IDictionary<int, List<AccountActivity>> allAccountActivities,
        FinancialYearInfo financialYearInfo,
        DateTime today) {
      foreach (var account in accounts) {
        var accountActivities = allAccountActivities.GetKeyOrDefault(account.MyobAccountId);
        // The balance starts from LastYearOpeningBalance and is carried forward, so a month
        // without activity still gets a row with the previous balance.
        decimal amount = account.LastYearOpeningBalance;
        var date = GetMyobDate(financialYearInfo.EarliestFinancialYear, 1);

        while (date <= today) {
          // If this account has an activity, it will increase/decrease the balance for this month
          while (accountActivities != null && accountActivities.Any()) {
            // Only the head of the sorted list is examined and removed once added, so every
            // activity date must be a month start the loop reaches. E.g. opening 100, +20 in the
            // third month and -5 in the fifth give rows 100, 100, 120, 120, 115.
            var accountActivity = accountActivities[0];
            if (accountActivity.Date == date) {
              accountActivities.RemoveAt(0);
              amount += accountActivity.Amount;
            } else {
              break;
            }
          }

          // Balance-sheet rows leave AccountType unset.
          var item = new Item {
            MyobAccountId = account.MyobAccountId,
            Amount = amount,
            Date = date,
            ReportType = ReportType.BalanceSheet
          };

          yield return item;

          date = date.AddMonths(1);
        }
      }
    }

    private void AddRetainedEarningsActivity(IDictionary<int, List<AccountActivity>> allAccountActivities,
        IEnumerable<Item> pnlItems,
        FinancialYearInfo financialYearInfo) {
      //Retained Earnings Calculation, for prior year
      var startLastFiscalYear = GetMyobDate(financialYearInfo.CurrentFinancialYear, 1);
      // The window runs from the first period of CurrentFinancialYear up to, but not including,
      // the first period of the following year.
      var startThisFiscalYear = GetMyobDate(financialYearInfo.CurrentFinancialYear + 1, 1);

      // Income and OtherIncome count positive and every other P&L type negative, so the sum is net
      // earnings; e.g. income 500 and expenses 300 give 200.
      var lastYearEarnings = pnlItems
          .Where(x => x.Date >= startLastFiscalYear && x.Date < startThisFiscalYear)
          .Select(x => x.AccountType.IsAny(AccountType.Income, AccountType.OtherIncome) ? x.Amount : Decimal.MinusOne * x.Amount)
          .Sum();

      // Created empty when the retained-earnings account had no activity, so the adjustment still
      // reaches the balance-sheet step.
      var retainedEarningsAccountActivities = allAccountActivities.GetOrAdd(AccountQuery.LinkedAccount.RetainedEarningsID, new List<AccountActivity>(39));

      var firstItem = retainedEarningsAccountActivities.FirstOrDefault(x => x.Date == startThisFiscalYear);
      if (firstItem == null) {
        firstItem = new AccountActivity {
          AccountId = AccountQuery.LinkedAccount.RetainedEarningsID,
          Date = startThisFiscalYear
        };

        // Inserting after every earlier-dated entry keeps the list in date order, which the
        // balance-sheet loop depends on.
        retainedEarningsAccountActivities.Insert(retainedEarningsAccountActivities.Count(x => x.Date < startThisFiscalYear), firstItem);
      }

      // Adds the window's net earnings in the first month of the following year, so the
      // retained-earnings balance includes them from that month on.
      firstItem.Amount += lastYearEarnings;
    }

    private void AddCurrentEarningsActivity(IDictionary<int, List<AccountActivity>> allAccountActivities,
        ICollection<Item> pnlItems,
        FinancialYearInfo financialYearInfo,
        DateTime today) {
      //Adds Current year retained earnings, and then net with profits/losses throughout the year
      var currentEarningsAccountActivities = allAccountActivities.GetOrAdd(AccountQuery.LinkedAccount.CurrentEarningsID, new List<AccountActivity>(39));
      var startLastFiscalYear = GetMyobDate(financialYearInfo.CurrentFinancialYear, 1);
      var startThisFiscalYear = GetMyobDate(financialYearInfo.CurrentFinancialYear + 1, 1);

      var lastYearEarnings = pnlItems
          .Where(x => x.Date >= startLastFiscalYear && x.Date < startThisFiscalYear)
          .Select(x => x.AccountType.IsAny(AccountType.Income, AccountType.OtherIncome) ? x.Amount : Decimal.MinusOne * x.Amount)
          .Sum();

      var firstItem = currentEarningsAccountActivities.FirstOrDefault(x => x.Date == startThisFiscalYear);
      if (firstItem == null) {
        firstItem = new AccountActivity {
          AccountId = AccountQuery.LinkedAccount.CurrentEarningsID,
          Date = startThisFiscalYear
        };

        currentEarningsAccountActivities.Insert(currentEarningsAccountActivities.Count(x => x.Date < startThisFiscalYear), firstItem);
      }

      // The same amount the retained-earnings step adds is subtracted here, so the two linked
      // accounts offset each other in that month.
      firstItem.Amount -= lastYearEarnings;

      // Each month from the start of the following year up to today adds that month's net P&L,
      // creating an entry for the month when none exists; months with no P&L rows add zero.
      for (DateTime date = startThisFiscalYear; date <= today; date = date.AddMonths(1)) {
        var amount = pnlItems
            .Where(x => x.Date == date)
            .Select(x => x.AccountType.IsAny(AccountType.Income, AccountType.OtherIncome) ? x.Amount : Decimal.MinusOne * x.Amount)
            .Sum();

        firstItem = currentEarningsAccountActivities.FirstOrDefault(x => x.Date == date);

        if (firstItem == null) {
          firstItem = new AccountActivity {
            AccountId = AccountQuery.LinkedAccount.CurrentEarningsID,
            Date = date
          };

          currentEarningsAccountActivities.Insert(currentEarningsAccountActivities.Count(x => x.Date < date), firstItem);
        }

        firstItem.Amount += amount;
      }
    }

    [DataContract]
    public class Item {
      [DataMember(Order = 1)]
      public DateTime Date { get; set; }

      [DataMember(Order = 2)]
      public decimal Amount { get; set; }

      [DataMember(Order = 3)]
      public ReportType ReportType { get; set; }

      [DataMember(Order = 4)]
      public int MyobAccountId { get; set; }

      /// <summary>
      /// Not a data member, so it is not serialized; only P&amp;L rows set it, and the earnings
      /// calculations read it.
      /// </summary>
      public AccountType AccountType { get; set; }
    }

    private class FinancialYearInfo {
      public int EarliestFinancialYear { get; set; }
      public int CurrentFinancialYear { get; set; }
    }

    private class AccountActivity {
      public int AccountId { get; set; }
      public int FinancialYear { get; set; }
      public int Period { get; set; }
      public decimal Amount { get; set; }
      public DateTime Date { get; set; }
    }

    /// <summary>
    /// Only types with a MyobName are mapped; a duplicate name would make Add throw and fail type
    /// initialisation.
    /// </summary>
    static AccountActivityQuery() {
      foreach (var type in Enumeration
          .GetAll<AccountType>()
          .Where(x => !string.IsNullOrEmpty(x.MyobName))) {
        if (type.IsPandL) {
          ClassificationReportTypes.Add(type.MyobName, ReportType.ProfitAndLoss);
        } else if (type.IsBalanceSheet) {
          ClassificationReportTypes.Add(type.MyobName, ReportType.BalanceSheet);
        }
      }
    }

    public override bool ProcessByScheduler => true;

    public override string GetDetailsAfterSync() {
      return Items == null
          ? "No items found."
          : ($"Obtained {Items.Count} line items.");
    }

    /// <summary>
    /// Takes the earliest financial year in AccountActivities and the CurrentFinancialYear
    /// published by DataFileInformationQuery, which must have been processed first; First throws
    /// when no row comes back.
    /// </summary>
    public override void Process(SyncClient.MYOB.Connection.MyobConnection myobConnection) {
      /* http://developer.myob.com/api/accountright/v2/api-reference/account-activity/ */
      var earliestYearInfo = myobConnection.Query<FinancialYearInfo>(
          "SELECT MIN(FinancialYear) as EarliestFinancialYear FROM AccountActivities")
          .First();

      var financialYearInfo = new FinancialYearInfo {
        EarliestFinancialYear = earliestYearInfo.EarliestFinancialYear,
        CurrentFinancialYear = DataFileInformationQuery.QueriedInformation.CurrentFinancialYear
      };

      var accountActivities = GetAccountActivity(myobConnection);

      AddJournalRecords(accountActivities, myobConnection, financialYearInfo);

      // Zero-amount rows are dropped and the rest are ordered by report type, then date.
      Items = MapItems(accountActivities, financialYearInfo)
          .Where(x => x.Amount != decimal.Zero)
          .OrderBy(x => x.ReportType)
          .ThenBy(x => x.Date)
          .ToArray();

    }

    private IDictionary<int, List<AccountActivity>> GetAccountActivity(MyobConnection myobConnection) {
      // Period 13 is folded into 12 before grouping, so GetMyobDate never sees it. Rows arrive
      // ordered by account, year and period, so each list is built in date order.
      var activities = myobConnection.Query<AccountActivity>(@"
                SELECT AccountID as AccountId, FinancialYear, (CASE WHEN Period = 13 THEN 12 ELSE Period END) as Period, SUM(Amount) as Amount
                FROM AccountActivities
                GROUP BY AccountID, FinancialYear, Period
                HAVING SUM(Amount) != 0
                ORDER BY AccountID, FinancialYear, Period");

      var accountActivityDictionary = new SortedDictionary<int, List<AccountActivity>>();

      foreach (var accountActivity in activities) {
        var list = accountActivityDictionary.GetOrAdd(accountActivity.AccountId, new List<AccountActivity>(39));
        accountActivity.Date = GetMyobDate(accountActivity.FinancialYear, accountActivity.Period);
        list.Add(accountActivity);
      }

      return accountActivityDictionary;
    }

    private void AddJournalRecords(IDictionary<int, List<AccountActivity>> accountActivityDictionary, MyobConnection myobConnection, FinancialYearInfo financialYearInfo) {
      var classificationTypesToFlip = new Enumeration[] {
        AccountType.Income,
        AccountType.OtherIncome,
        AccountType.OtherLiability,
        AccountType.OtherCurrentLiability,
        AccountType.LongTermLiability,
        AccountType.AccountsPayable,
        AccountType.Equity,
        AccountType.CreditCard
      };

      // Sorted because BinarySearch needs an ordered list to find an id.
      var accountsToFlip = new ArrayList();
      foreach (var account in AccountQuery.MyobAccounts.Where(x => x.AccountType.IsAny(classificationTypesToFlip))) {
        accountsToFlip.Add(account.MyobAccountId);
      }

      accountsToFlip.Sort();

      // Journal records are loaded from the first period of the year after CurrentFinancialYear up
      // to DateTime.Today.
      var lastSyncDate = GetMyobDate(financialYearInfo.CurrentFinancialYear + 1, 1);

      var sql = new StringBuilder();
      sql
          .AppendLine("SELECT Date, AccountID as AccountId, SUM(TaxExclusiveAmount) as Amount")
          .AppendLine("FROM JournalRecords")
          .AppendFormat("WHERE Date between '{0}' AND '{1}'", lastSyncDate.ToString(DateOnlyFormat), DateTime.Today.ToString(DateOnlyFormat)).AppendLine()
          .AppendLine("GROUP BY Date, AccountId")
          .AppendLine("HAVING SUM(TaxExclusiveAmount) != 0")
          .AppendLine("ORDER BY AccountId, Date");

      foreach (var journalRecord in myobConnection.Query<AccountActivity>(sql.ToString())) {
        var accountActivities = accountActivityDictionary.GetOrAdd(journalRecord.AccountId, new List<AccountActivity>(39));

        // Ensure its equal or greater than the first of the month
        journalRecord.Date = journalRecord.Date.GetStartOfMonth();

        // For income, liability, equity and credit-card accounts the journal amount's sign is
        // reversed before merging.
        if (accountsToFlip.BinarySearch(journalRecord.AccountId) >= 0) {
          journalRecord.Amount *= Decimal.MinusOne;
        }

        // An amount for a month already present is added to that entry. Otherwise the record is
        // appended, which keeps date order only when its month falls after the existing entries.
        var matchAccountActivity = accountActivities.FindLast(x => x.Date == journalRecord.Date);
        if (matchAccountActivity != null) {
          matchAccountActivity.Amount += journalRecord.Amount;
        } else {
          accountActivities.Add(journalRecord);
        }
      }
    }

    /// <summary>
    /// Returns the first day of the calendar month for a financial year and period. With
    /// FiscalMonth 1 that is the calendar year; otherwise the year begins in FiscalMonth of the
    /// previous calendar year. E.g. FiscalMonth 7, year 2021, period 8: month 14 wraps to 2 and the
    /// year returns to 2021, giving 1 Feb 2021.
    /// </summary>
    public DateTime GetMyobDate(int financialYear, int period) {
      if (period >= 13) {
        throw new ArgumentOutOfRangeException("period", period, "Period should not be 13 here, case of 13th period handled by ODBC select statement");
      }

      if (FiscalMonth == 1) {
        return new DateTime(financialYear, period, 1);
      }

      financialYear--;

      var myobMonth = period + (FiscalMonth - 1);
      if (myobMonth > 12) {
        myobMonth = myobMonth - 12;
        financialYear++;
      }

      return new DateTime(financialYear, myobMonth, 1);
    }
  }
}
