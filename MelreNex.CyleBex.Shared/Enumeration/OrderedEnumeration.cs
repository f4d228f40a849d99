using System;

namespace MelreNex.CyleBex.Shared.Enumeration
{
    /// <summary>
    /// An Enumeration that sorts by Order instead of Value.
    /// </summary>
    [Serializable]
    public abstract class OrderedEnumeration : Enumeration
    {
        /// <summary>
        /// The last argument is accepted for the callers' signature; nothing reads it.
        /// </summary>
        protected OrderedEnumeration(int value, string displayName, int order, bool unused) : base(value, displayName)
        {
            Order = order;
        }

        public int Order { get; private set; }

        public override int CompareTo(object other)
        {
            var ordered = other as OrderedEnumeration;
            return ordered == null ? base.CompareTo(other) : Order.CompareTo(ordered.Order);
        }
    }
}
