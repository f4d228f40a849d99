namespace MelreNex.CyleBex.Shared.Enumeration {
  /// <summary>
  /// IEnumeration contract.
  /// </summary>
  public interface IEnumeration {
    /// <summary>
    /// Comparison and equality go by Value, which must stay stable because stored data may hold it.
    /// </summary>
    int CompareTo(object other);

    /// <summary>
    /// Display friendly name, try not to change across versions.
    /// </summary>
    /// <value>The name of the display.</value>
    string DisplayName { get; }

    bool Equals(object obj);

    int GetHashCode();

    string ToString();

    /// <summary>
    /// Value as int does not change across versions.
    /// </summary>
    int Value { get; }
  }
}
