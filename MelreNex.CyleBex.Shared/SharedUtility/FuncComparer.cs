using System;
using System.Collections.Generic;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    /// <summary>
    /// IComparer from a comparison function.
    /// </summary>
    public class FuncComparer<T> : IComparer<T>
    {
        private readonly Func<T, T, int> _comparer;

        public FuncComparer(Func<T, T, int> comparer)
        {
            _comparer = comparer;
        }

        public int Compare(T x, T y) => _comparer(x, y);
    }

    /// <summary>
    /// IEqualityComparer from an equality function. Every item hashes alike, so the function
    /// alone decides equality.
    /// </summary>
    public class FuncEquality<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> _equality;

        public FuncEquality(Func<T, T, bool> equality)
        {
            _equality = equality;
        }

        public bool Equals(T x, T y) => _equality(x, y);

        public int GetHashCode(T obj) => 0;
    }
}
