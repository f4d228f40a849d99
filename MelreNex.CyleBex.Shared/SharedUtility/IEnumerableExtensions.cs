// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable PossibleMultipleEnumeration
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// A null sequence gives 0 instead of throwing; otherwise Count() walks the sequence unless
        /// it is a collection that already knows its size.
        /// </summary>
        public static int CountZeroIfNull<T>([CanBeNull] this IEnumerable<T> enumerable)
        {
            return enumerable?.Count() ?? 0;
        }

        public static int IndexOf<T>(this IEnumerable<T> collection, Func<T, bool> predicate)
        {
            // Pairs each element with its position and stops at the first match; the pair is a
            // reference type, so a null result means nothing matched and -1 is returned. Example:
            // ["a", "b", "b"] with x == "b" returns 1.
            var item = collection.Select((x, i) => new { item = x, index = i }).FirstOrDefault(x => predicate(x.item));
            if (item != null)
            {
                return item.index;
            }

            return -1;
        }

        /// <summary>
        /// Lazily splits the sequence into lists of count items, and the last list may be shorter;
        /// a null sequence yields nothing rather than throwing. Example: items 1 to 5 with count 2
        /// give [1,2], [3,4], [5].
        /// </summary>
        public static IEnumerable<IList<T>> Chunk<T>(this IEnumerable<T> enumerable, int count)
        {
            if (enumerable == null)
            {
                yield break;
            }

            List<T> retval = new List<T>();
            foreach (T item in enumerable)
            {
                // A full list is emitted only when the next item arrives, and a new list is
                // started instead of clearing the old one, so lists already handed out keep their
                // contents.
                if (retval.Count == count)
                {
                    yield return retval;
                    retval = new List<T>(count);
                }

                retval.Add(item);
            }

            // Emits the trailing partial chunk; an empty source yields no chunk at all.
            if (retval.Any())
            {
                yield return retval;
            }
        }

        public static IEnumerable<IGrouping<TKey, TItem>> GroupBy<TKey, TItem>(this IEnumerable<TItem> source, Func<TItem, TKey> keySelector, Func<TKey, TKey, bool> equalityFunc)
        {
            // Keys are matched through a FuncEquality built from equalityFunc, and the standard
            // LINQ GroupBy does the grouping.
            IEqualityComparer<TKey> equality = new FuncEquality<TKey>(equalityFunc);
            return source.GroupBy(keySelector, equality);
        }

        public static IEnumerable<T> Distinct<T>(this IEnumerable<T> enumerable, Func<T, T, bool> equalityFunc)
        {
            // Wraps equalityFunc in FuncEquality so the standard LINQ Distinct can compare
            // elements with it.
            IEqualityComparer<T> equality = new FuncEquality<T>(equalityFunc);

            return enumerable.Distinct(equality);
        }

        /// <summary>
        /// Keeps the first element for each key in source order. The seen-key set is created anew
        /// for each enumeration of the result.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector)
        {

            var seenKeys = new HashSet<TKey>();
            // HashSet.Add returns false for a key already present, so the filter drops every later
            // element with that key. Example: elements with keys 1, 2, 1 keep only the first two.
            foreach (TSource kept in source.Where(element => seenKeys.Add(keySelector(element)))) yield return kept;
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector, IEqualityComparer<TKey> equalityComparer)
        {
            // Same filtering, but keys are compared with equalityComparer; a null comparer makes
            // the set fall back to the key type's default equality.
            var seenKeys = new HashSet<TKey>(equalityComparer);
            foreach (TSource kept in source.Where(element => seenKeys.Add(keySelector(element)))) yield return kept;
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
                 Func<TSource, TKey> keySelector, Func<TKey, TKey, bool> equalityFunc)
        {
            // Adapts equalityFunc into a FuncEquality and defers to the comparer overload.
            return DistinctBy(source, keySelector, new FuncEquality<TKey>(equalityFunc));
        }

        // SortedDictionary
        public static SortedDictionary<TKey, T> ToSortedDictionary<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> keySelector, IComparer<TKey> comparer = null)
        {
            // Keys come from keySelector; SortedDictionary.Add throws ArgumentException when two
            // items give the same key and ArgumentNullException for a null key.
            var retVal = GetDictionary<TKey, T>(comparer);
            foreach (T item in enumerable)
            {
                retVal.Add(keySelector(item), item);
            }

            return retVal;
        }

        public static SortedDictionary<TKey, TElement> ToSortedDictionary<T, TKey, TElement>(this IEnumerable<T> enumerable, Func<T, TKey> keySelector, Func<T, TElement> elementSelector, IComparer<TKey> comparer = null)
        {
            // Same as the overload above, but stores elementSelector(item) instead of the item
            // itself.
            var retVal = GetDictionary<TKey, TElement>(comparer);
            foreach (T item in enumerable)
            {
                retVal.Add(keySelector(item), elementSelector(item));
            }

            return retVal;
        }

        public static SortedDictionary<TKey, TElement> ToSortedDictionary<T, TKey, TElement>(this IEnumerable<T> enumerable, Func<T, TKey> keySelector, Func<T, TElement> elementSelector, Func<TKey, TKey, int> comparer)
        {
            // The function is wrapped in FuncComparer, so the wrapper is never null and the
            // default choices in GetDictionary are bypassed.
            var retVal = GetDictionary<TKey, TElement>(new FuncComparer<TKey>(comparer));
            foreach (T item in enumerable)
            {
                retVal.Add(keySelector(item), elementSelector(item));
            }

            return retVal;
        }

        private static SortedDictionary<TKey, TElement> GetDictionary<TKey, TElement>(IComparer<TKey> comparer)
        {
            // With no comparer, string keys are ordered ordinally rather than by the
            // culture-sensitive default, keys of Enumeration or any subclass use
            // Enumeration.Comparer, and every other key type uses the default comparer.
            if (comparer == null)
            {
                if (typeof(TKey) == typeof(string))
                {
                    return new SortedDictionary<TKey, TElement>((IComparer<TKey>)StringComparer.Ordinal);
                }

                if (typeof(Enumeration.Enumeration).IsAssignableFrom(typeof(TKey)))
                {
                    return new SortedDictionary<TKey, TElement>((IComparer<TKey>)Enumeration.Enumeration.Comparer);
                }

                return new SortedDictionary<TKey, TElement>();
            }

            return new SortedDictionary<TKey, TElement>(comparer);
        }


        // SortedList
        public static SortedList<TKey, T> ToSortedList<T, TKey>(this IEnumerable<T> enumerable, Func<T, TKey> keySelector, IComparer<TKey> comparer = null)
        {
            // SortedList keeps its keys in sorted arrays, so each Add shifts later entries, and
            // items already in key order are cheapest to add; duplicate keys throw
            // ArgumentException, as in the dictionary versions.
            var retVal = GetSortedList<TKey, T>(comparer);
            foreach (T item in enumerable)
            {
                retVal.Add(keySelector(item), item);
            }

            return retVal;
        }

        public static SortedList<TKey, TElement> ToSortedList<T, TKey, TElement>(this IEnumerable<T> enumerable, Func<T, TKey> keySelector, Func<T, TElement> elementSelector, IComparer<TKey> comparer = null)
        {
            var retVal = GetSortedList<TKey, TElement>(comparer);
            foreach (T item in enumerable)
            {
                retVal.Add(keySelector(item), elementSelector(item));
            }

            return retVal;
        }

        public static SortedList<TKey, TElement> ToSortedList<T, TKey, TElement>(this IEnumerable<T> enumerable, Func<T, TKey> keySelector, Func<T, TElement> elementSelector, Func<TKey, TKey, int> comparer)
        {
            var retVal = GetSortedList<TKey, TElement>(new FuncComparer<TKey>(comparer));
            foreach (T item in enumerable)
            {
                retVal.Add(keySelector(item), elementSelector(item));
            }

            return retVal;
        }

        private static SortedList<TKey, TElement> GetSortedList<TKey, TElement>(IComparer<TKey> comparer)
        {
            // Chooses the comparer by the same rules as GetDictionary, so both result types order
            // keys alike.
            if (comparer == null)
            {
                if (typeof(TKey) == typeof(string))
                {
                    return new SortedList<TKey, TElement>((IComparer<TKey>)StringComparer.Ordinal);
                }

                if (typeof(Enumeration.Enumeration).IsAssignableFrom(typeof(TKey)))
                {
                    return new SortedList<TKey, TElement>((IComparer<TKey>)Enumeration.Enumeration.Comparer);
                }

                return new SortedList<TKey, TElement>();
            }

            return new SortedList<TKey, TElement>(comparer);
        }
    }
}
