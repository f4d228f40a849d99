using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace DormeRa.SyncService.Shared.Utility
{

    public static class IEnumerableExtensions
    {
        public static IEnumerable<T> And<T>([NotNull] this IEnumerable<T> enumerable, T item)
        {
            // Union also drops duplicates already in the sequence and skips an item already
            // present: {1, 1, 2}.And(2) yields 1, 2.
            return enumerable.Union(new[] { item });
        }

        public static void ForEach<T>([NotNull] this IEnumerable<T> enumerable, [NotNull] Action<T> action)
        {
            foreach (var item in enumerable)
            {
                action(item);
            }
        }

        /// <summary>
        /// Null or empty input gives a new empty array, never null; a sequence that is not a
        /// collection is enumerated twice.
        /// </summary>
        [NotNull]
        public static IList<T> NullSafeToArray<T>([CanBeNull] this IEnumerable<T> enumerable) =>	IsEmpty(enumerable) ? new T[0] : enumerable.ToArray();

        [NotNull]
        public static List<T> NullSafeToList<T>([CanBeNull] this IEnumerable<T> enumerable) => IsEmpty(enumerable) ? new List<T>() : enumerable.ToList();

        public static bool IsEmpty<T>([CanBeNull] this IEnumerable<T> list)
        {
            if (list == null)
                return true;

            // Collections report Count without being enumerated; any other sequence is started by
            // Any(), so a one-shot sequence loses what it yields.
            switch (list)
            {
                case ICollection<T> collection:
                    return collection.Count == 0;
                case ICollection collection:
                    return collection.Count == 0;
                default:
                    return !list.Any();
            }
        }

        /// <summary>
        /// Determines whether any of the haystack Strings contain any of the needle Strings
        /// </summary>
        /// <param name="haystacks">The <see cref="T:System.Collections.Generic.IEnumerable`1" /> whose items should be searched.</param>
        /// <param name="needles">The substrings to look for.</param>
        /// <returns>
        /// <c>true</c> if any haystack contains any needle; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContainsAnySubstring([NotNull] this IEnumerable<String> haystacks, [NotNull] IEnumerable<String> needles)
            => haystacks.Any(h => needles.Any(h.Contains));
    }
}
