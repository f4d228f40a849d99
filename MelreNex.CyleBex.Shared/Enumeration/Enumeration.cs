using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace MelreNex.CyleBex.Shared.Enumeration
{
    /// <summary>
    /// Base of the smart enums: each member is a public static readonly field of its type (or of a
    /// containing type), equal to another when the type and Value match.
    /// </summary>
    [Serializable]
    public abstract class Enumeration : IEnumeration, IComparable
    {
        /// <summary>
        /// Orders by CompareTo; null sorts first.
        /// </summary>
        public static readonly IComparer<Enumeration> Comparer = new FuncComparer<Enumeration>((x, y) => ReferenceEquals(x, y) ? 0 : x is null ? -1 : y is null ? 1 : x.CompareTo(y));

        protected Enumeration(int value, string displayName)
        {
            Value = value;
            DisplayName = displayName;
        }

        public int Value { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Name of the static field holding this member, or null.
        /// </summary>
        public string FieldName => GetFields(GetType()).FirstOrDefault(x => ReferenceEquals(x.GetValue(null), this))?.Name;

        public override string ToString() => DisplayName;

        public override bool Equals(object obj)
        {
            var other = obj as Enumeration;
            return other != null && other.GetType() == GetType() && other.Value == Value;
        }

        public override int GetHashCode() => Value.GetHashCode();

        public static bool operator ==(Enumeration left, Enumeration right) => left is null ? right is null : left.Equals(right);

        public static bool operator !=(Enumeration left, Enumeration right) => !(left == right);

        public virtual int CompareTo(object other) => Value.CompareTo(((Enumeration)other).Value);

        public bool IsAny(params Enumeration[] items) => items.Any(x => this == x);

        /// <summary>
        /// Matches the display name ignoring case; subclasses add their own codes.
        /// </summary>
        protected virtual bool MatchesGuessFrom(object anything)
        {
            return string.Equals(anything as string, DisplayName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Every member in declaration order, including those declared on a containing type.
        /// </summary>
        public static IList<T> GetAll<T>() where T : Enumeration => GetAll(typeof(T)).Cast<T>().ToList();

        public static T FromValue<T>(int value) where T : Enumeration
        {
            var match = GetAll<T>().FirstOrDefault(x => x.Value == value);
            if (match == null)
                throw new ArgumentException($"'{value}' is not a valid value in {typeof(T)}");
            return match;
        }

        public static T FromValue<T>(int? value) where T : Enumeration => value == null ? null : FromValue<T>(value.Value);

        public static T FromDisplayName<T>(string displayName) where T : Enumeration
        {
            var match = GetAll<T>().FirstOrDefault(x => x.DisplayName == displayName);
            if (match == null)
                throw new ArgumentException($"'{displayName}' is not a valid display name in {typeof(T)}");
            return match;
        }

        public static T GuessFrom<T>(object anything, bool throwOnError) where T : Enumeration => (T)GuessFrom(anything, typeof(T), throwOnError);

        /// <summary>
        /// A member of the type is returned as is; an integral value is looked up by Value first,
        /// then every member is asked through MatchesGuessFrom. No match gives null or throws.
        /// </summary>
        public static object GuessFrom(object anything, Type type, bool throwOnError)
        {
            if (type.IsInstanceOfType(anything))
                return anything;
            var all = GetAll(type);
            Enumeration match = null;
            if (anything is int || anything is long || anything is short || anything is byte || anything is sbyte || anything is ushort || anything is uint || anything is ulong)
            {
                var value = Convert.ToDecimal(anything);
                match = all.FirstOrDefault(x => x.Value == value);
            }
            match = match ?? all.FirstOrDefault(x => x.MatchesGuessFrom(anything));
            if (match == null && throwOnError)
                throw new ArgumentException($"Unable to find a {type} from '{anything}'");
            return match;
        }

        private static List<Enumeration> GetAll(Type type)
        {
            return GetFields(type).Select(x => x.GetValue(null)).Where(type.IsInstanceOfType).Cast<Enumeration>().Distinct(ReferenceEquals).ToList();
        }

        /// <summary>
        /// Public static fields of the type, its base types and the types they are nested in.
        /// </summary>
        private static IEnumerable<FieldInfo> GetFields(Type type)
        {
            var holders = new List<Type>();
            for (var t = type; t != null && t != typeof(Enumeration); t = t.BaseType)
                for (var d = t; d != null; d = d.DeclaringType)
                    if (!holders.Contains(d))
                        holders.Add(d);
            return holders.SelectMany(x => x.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly));
        }
    }
}
