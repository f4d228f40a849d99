using System;

namespace MelreNex.CyleBex.Shared.Reporting
{
  /// <summary>
  /// Represents the different of values received in the Linked txn type within the  trial balance.
  /// </summary>
  [Flags]
  public enum TrialBalanceType
  {
    /// <summary>
    /// Flags, so Debit | Credit (3) can mark both sides at once.
    /// </summary>
    Debit = 1,
    Credit = 2,
  }
}
