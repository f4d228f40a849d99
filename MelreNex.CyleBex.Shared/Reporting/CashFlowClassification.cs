namespace MelreNex.CyleBex.Shared.Reporting {
  /// <summary>
  /// Numbering starts at 1, so 0 is not a defined value, and None is 1 while NotApplicable is 5.
  /// </summary>
  public enum CashFlowClassification {
    /// <summary>
    /// The none
    /// </summary>
    None = 1,

    /// <summary>
    /// The operating
    /// </summary>
    Operating,

    /// <summary>
    /// The investing
    /// </summary>
    Investing,

    /// <summary>
    /// The financing
    /// </summary>
    Financing,

    /// <summary>
    /// The not applicable
    /// </summary>
    NotApplicable
  }
}
