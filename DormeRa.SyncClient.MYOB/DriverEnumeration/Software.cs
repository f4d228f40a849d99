using System;

namespace DormeRa.SyncClient.MYOB.DriverEnumeration
{
    /// <summary>
    /// One AccountRight product a driver opens, as a row of the driver grid; equal when all three
    /// members are.
    /// </summary>
    public class Software : IEquatable<Software>
    {
        public int Value { get; set; }
        public string DisplayName { get; set; }
        public string Driver { get; set; }

        public bool Equals(Software other)
        {
            return other != null && Value == other.Value && string.Equals(DisplayName, other.DisplayName, StringComparison.Ordinal) && string.Equals(Driver, other.Driver, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Software);
        }

        public override int GetHashCode()
        {
            return (Value * 397 ^ (DisplayName != null ? DisplayName.GetHashCode() : 0)) * 397 ^ (Driver != null ? Driver.GetHashCode() : 0);
        }
    }
}
