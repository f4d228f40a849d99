namespace MelreNex.CyleBex.Shared.Reporting {
  /// <summary>
  /// Starts at 1 and counts on implicitly, so QUANTYPE is 2 and Applied is 3.
  /// </summary>
  public enum TxnLinkType {
    /// <summary>
    /// Either an Amount or Type of txn was linked.
    /// </summary>
    AMTTYPE = 1,

    /// <summary>
    /// Either a Quantity or a Type of txn was linked.
    /// </summary>
    QUANTYPE,

    /// <summary>
    /// Either an Applied payment from an invoice (AR) or bill (AP)
    /// </summary>
    Applied
  }
}
