using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace MelreNex.CyleBex.Shared.SharedExtensions {
    ///Purpose : Build the list of extensions for the IList<T> class

    public static class ListExtensions {
        public static void RemoveMatching<T>([CanBeNull] this IList<T> list, [NotNull] Func<T, bool> predicate) {
            if (predicate == null) {
                throw new ArgumentNullException("predicate");
            }
            if (list == null || list.Count == 0) return;
            // Walking backward keeps indexes of items not yet checked valid after each RemoveAt.
            for (int i = list.Count - 1; i >= 0; i--) {
                if (predicate(list[i])) {
                    list.RemoveAt(i);
                }
            }
        }

        /**
     * <summary>
     /// Searches for index of the item that matches the predicate
     /// Returns -1 if it couldn't find item in list
     /// </summary>
     * 
     * <typeparam name="T"></typeparam>
     * 
     * <param name="list"></param> 
     * 
     * <param name="predicate"></param>

     * 
     * <returns></returns>
     */
        public static int IndexOf<T>([NotNull] this IList<T> list, [NotNull] Predicate<T> predicate) {
            if (list == null) {
                throw new ArgumentNullException("list");
            }
            if (predicate == null) {
                throw new ArgumentNullException("predicate");
            }

            for (int i = 0; i < list.Count; i++) {
                if (predicate(list[i])) {
                    return i;
                }
            }
            return -1;
        }


        /// Remove items from a IList that match a certain predicate and returns them. 
        /// Great for modifies object that we still want to keep references to but are since gone from main collection.
        /**
      * <summary>
     /// Remove items from a IList that match a certain predicate and returns them. 
     /// Great for modifies object that we still want to keep references to but are since gone from main collection.
     /// </summary>
     * 
     * <typeparam name="T"></typeparam>
     * 
     * <param name="list"></param>

     * 
     * <param name="predicate"></param>

     * 
     * <returns></returns>
     */
        [NotNull]
        public static IEnumerable<T> RemoveAndReturn<T>([CanBeNull] this IList<T> list, [NotNull] Func<T, bool> predicate) {
            if (predicate == null) {
                throw new ArgumentNullException("predicate");
            }
            var removed = new List<T>();
            if (list == null || list.Count == 0) return removed;
            // Items are returned last to first, the reverse of their list order.
            for (int i = list.Count - 1; i >= 0; i--) {
                var item = list[i];
                if (predicate(item)) {
                    list.RemoveAt(i);
                    removed.Add(item);
                }
            }
            return removed;
        }

        /**
      * <summary>
     /// "Sugar" to allow us to easily do func(x,y) instead of IComparer<T> for sort comparison
     /// </summary>
     * 
     * <typeparam name="T"></typeparam>

     * 
     * <param name="list"></param>

     * 
     * <param name="comparer"></param>

     */
        public static void Sort<T>([CanBeNull] this List<T> list, [NotNull] Func<T, T, int> comparer) {
            if (comparer == null) {
                throw new ArgumentNullException("comparer");
            }
            if (list == null) return;
            // A null list is silently ignored, but a null comparer always throws.
            list.Sort(new FuncComparer<T>(comparer));
        }
    }
}
