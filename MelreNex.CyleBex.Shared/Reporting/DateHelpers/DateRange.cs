/*
 * Holds a start and end DateTime, plus an optional report type and an optional flag named
 * RequiresThisFYTDOverride. Equality and hashing use only Start and End. IsInRange accepts a time
 * when it is on or after Start and on or before End.GetEndOfDay(), not End itself.
 */
using System;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace MelreNex.CyleBex.Shared.Reporting.DateHelpers
{
    public class DateRange : IEquatable<DateRange>
    {
        public virtual DateTime Start { get; protected set; }
        public virtual DateTime End { get; protected set; }

        public ReportType? ReportType { get; protected set; }

        public bool? RequiresThisFYTDOverride { get; protected set; }

        /// <summary>
        /// This constructor leaves Start and End at default(DateTime) and both optional members
        /// null, and derived types can use it.
        /// </summary>
        [UsedImplicitly]
        protected DateRange()
        {
        }

        public DateRange(DateTime start, DateTime end, ReportType? reportType = null, bool? requiresThisFYTDOverride = null)
        {
            Start = start;
            End = end;
            ReportType = reportType;
            RequiresThisFYTDOverride = requiresThisFYTDOverride;
        }

        public bool IsInRange(DateTime dateTime) => dateTime >= Start && dateTime <= End.GetEndOfDay();

        /// <summary>
        /// Two nulls count as equal and a single null does not. Otherwise the typed Equals decides.
        /// </summary>
        public static bool operator ==(DateRange a, DateRange b)
        {
            if (a is null) return b is null;
            return a.Equals(b);
        }

        public static bool operator !=(DateRange a, DateRange b)
        {
            return !(a == b);
        }

        public bool Equals(DateRange other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other)) return true;
            // ReportType and RequiresThisFYTDOverride are ignored. DateTime.Equals compares ticks
            // only, so two times that differ only in Kind are equal.
            return other.Start.Equals(Start) && other.End.Equals(End);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj)) return true;
            // Only ranges of the same type are equal through object.Equals, though the typed
            // Equals still compares a base DateRange with a derived one.
            if (obj.GetType() != GetType()) return false;
            return Equals((DateRange)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplication binds before XOR, so Start's hash is scaled by 397 and then XORed
                // with End's hash. unchecked lets the multiplication wrap instead of throwing. The
                // hash uses the same two fields as Equals, so equal ranges hash alike.
                return Start.GetHashCode() * 397 ^ End.GetHashCode();
            }
        }

        public override string ToString()
        {
            // Both dates are formatted with the current culture, so the text changes with the
            // culture.
            return $"{Start} to {End}";
        }

        public string ToShortString()
        {
            return $"{Start.ToShortDateString()} to {End.ToShortDateString()}";
        }
    }
}
