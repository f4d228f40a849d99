/*
 * Special account categories numbered from 1 upward in declaration order, so AccountsReceivable is
 * 2 and UndepositedFunds is 20; 0 matches no member.
 */
namespace MelreNex.CyleBex.Shared.Reporting {
  public enum SpecialAccountType {
    /// <summary>
    /// Later values are implicit, so inserting a member above the end renumbers every member after
    /// it.
    /// </summary>
    AccountsPayable = 1,
    AccountsReceivable,
    CondenseItemAdjustmentExpenses,
    CostOfGoodsSold,
    DirectDepositLiabilities,
    Estimates,
    ExchangeGainLoss,
    InventoryAssets,
    OpeningBalanceEquity,
    PayrollExpenses,
    PayrollLiabilities,
    PettyCash,
    PurchaseOrders,
    ReconciliationDifferences,
    RetainedEarnings,
    SalesOrders,
    SalesTaxPayable,
    UncategorizedExpenses,
    UncategorizedIncome,
    UndepositedFunds,
  }
}
