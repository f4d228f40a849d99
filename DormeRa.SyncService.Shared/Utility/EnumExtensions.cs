/*
 * Maps an enum type to a dictionary from each value, as an int, to its name, and caches one
 * dictionary per type in a thread-safe map.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace DormeRa.SyncService.Shared.Utility
{
    public static class EnumExtensions
    {
        private static readonly ConcurrentDictionary<Type, IDictionary<int, string>> CachedEnums =
            new ConcurrentDictionary<Type, IDictionary<int, string>>();

        /// <summary>
        /// The returned dictionary is the shared cached instance, so changing it affects every
        /// later caller.
        /// </summary>
        public static IDictionary<int, string> ToDictionary(this Type type)
        {
            return CachedEnums.GetOrAdd(type, ToDictionaryDirect);
        }

        private static IDictionary<int, string> ToDictionaryDirect(Type type)
        {
            // list is ordered by enum type index from 0 to n
            var enumList = type.GetEnumValues()
                               .Cast<int>()
                               .ToDictionary(e => e, e => Enum.GetName(type, e));

            return enumList;
        }
    }
}
