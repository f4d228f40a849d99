/*
 * Transaction types numbered 1 to 27 in declaration order; the default value 0 matches no member.
 */
namespace MelreNex.CyleBex.Shared.Reporting {
  public enum TxnType {
    /// <summary>
    /// Only this member has an explicit value; for example, Invoice is 14, and reordering changes
    /// each later number.
    /// </summary>
    ARRefundCreditCard = 1,
    Bill,
    BillPaymentCheck,
    BillPaymentCreditCard,
    BuildAssembly,
    Charge,
    Check,
    CreditCardCharge,
    CreditCardCredit,
    CreditMemo,
    Deposit,
    Estimate,
    InventoryAdjustment,
    Invoice,
    ItemReceipt,
    JournalEntry,
    LiabilityAdjustment,
    Paycheck,
    PayrollLiabilityCheck,
    PurchaseOrder,
    ReceivePayment,
    SalesOrder,
    SalesReceipt,
    SalesTaxPaymentCheck,
    Transfer,
    VendorCredit,
    YTDAdjustment
  }
}
