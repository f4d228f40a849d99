using System.ComponentModel;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;

namespace MelreNex.CyleBex.Shared.Reporting
{
  /// <summary>
  /// Report type enumeration.
  /// </summary>
  public enum ReportType : byte
  {
    /// <summary>
    /// The profit and loss report.
    /// </summary>
    [ReportTypeEnumValue(1)]
    [Description("Profit and Loss")]
    [DisplayTotal(true)]
    ProfitAndLoss,

    /// <summary>
    /// The weekly profit and loss report.
    /// </summary>
    [ReportTypeEnumValue(9)]
    [Description("Profit and Loss - Weekly")]
    [DisplayTotal(true)]
    ProfitAndLossWeekly,

    /// <summary>
    /// The balance sheet report.
    /// </summary>

    [ReportTypeEnumValue(4)]
    [Description("Balance Sheet")]
    [DisplayTotal(false)]
    BalanceSheet,

    /// <summary>
    /// The cash flow report.
    /// </summary>
    [ReportTypeEnumValue(7)]
    [Description("Cash Flow")]
    [DisplayTotal(false)]
    CashFlow,

    /// <summary>
    /// The ratios.
    /// </summary>
    [ReportTypeEnumValue(10)]
    [Description("Ratios")]
    [DisplayTotal(true)]
    FreqRatios,

    /// <summary>
    /// The ranking.
    /// </summary>
    [ReportTypeEnumValue(8)]
    [Description("Ranking")]
    [DisplayTotal(true)]
    Benchmarking,

    /// <summary>
    /// The ar aging report.
    /// </summary>
    [ReportTypeEnumValue(3)]
    [Description("A/R Aging")]
    [DisplayTotal(true)]
    ArAging,

    /// <summary>
    /// The ap aging report.
    /// </summary>
    [ReportTypeEnumValue(2)]
    [Description("A/P Aging")]
    [DisplayTotal(true)]
    ApAging,

    /// <summary>
    /// The sales by customer.
    /// </summary>
    [ReportTypeEnumValue(6)]
    [Description("Sales by Customer")]
    [DisplayTotal(true)]
    SalesByCustomer,

    /// <summary>
    /// The expense by vendor
    /// </summary>
    [ReportTypeEnumValue(5)]
    [Description("Expense by Vendor")]
    [DisplayTotal(true)]
    ExpenseByVendor,

    /// <summary>
    /// The budget.
    /// </summary>
    [ReportTypeEnumValue(11)]
    [Description("Budget")]
    [DisplayTotal(false)]
    Budget = 11,
    
    /// <summary>
    /// The trialbalance .
    /// </summary>
    [ReportTypeEnumValue(12)]
    [Description("Trial Balance")]
    [DisplayTotal(false)]
    TrialBalance,

    /// <summary>
    /// The Budget vs Actual .
    /// </summary>
    [ReportTypeEnumValue(14)]
    [Description("Budget vs Actual")]
    [DisplayTotal(true)]
    BudgetVsActual = 14,

    /// <summary>
    /// The Non-Financial .
    /// </summary>
    [ReportTypeEnumValue(15)]
    [Description("Non-Financial")]
    [DisplayTotal(true)]
    NonFinancial,

    /// <summary>
    /// The GLWeekly .
    /// </summary>
    [ReportTypeEnumValue(17)]
    [Description("Profit & Loss GL Weekly")]
    [DisplayTotal(true)]
    GLWeekly = 17
  }
}
