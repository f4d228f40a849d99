namespace MelreNex.CyleBex.Shared.Reporting {
  /// <summary>
  /// The entity type.
  /// </summary>
  public enum EntityType {
    /// <summary>
    /// No explicit values, so these run from 0 to 3 in declared order. Reordering them changes any
    /// stored number.
    /// </summary>
    Customer,
    Employee,
    OtherName,
    Vendor
  }

}
