using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;

namespace MelreNex.CyleBex.Shared.SharedExtensions {
    public static class IDictionaryExtensions {

        [NotNull, UsedImplicitly]
        public static T Field<T>(this IDictionary<string,object> dictionary, string index) {
            var conversionType = typeof (T);
            // Throws KeyNotFoundException for a missing key, unlike the GetKeyOrDefault helpers.
            var item = dictionary[index];
            if (typeof (Enumeration.Enumeration).IsAssignableFrom(conversionType)) {
                return (T) Enumeration.Enumeration.GuessFrom(item,conversionType, true);
            }
            // Convert.ChangeType needs IConvertible values; a null item with a value type T
            // throws.
            return (T) Convert.ChangeType(item, conversionType);
        }

        /// <summary>
        /// Return's value indexed by <see cref="key"/> or <see cref="defaultValue"/> if the index doesn't exist.
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static TValue GetKeyOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue) {
            TValue returnedVal;
            return dictionary.TryGetValue(key, out returnedVal) ? returnedVal : defaultValue;
        }

        /// <summary>
        /// Return's value indexed by <see cref="key"/> or default type if the index doesn't exist.
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static TValue GetKeyOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) {
            TValue returnedVal;
            return dictionary.TryGetValue(key, out returnedVal) ? returnedVal : default (TValue);
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) {
            return GetKeyOrDefault(dictionary, key);
        }

        /// <summary>
        /// Gets the value of specified key in given dictionary - If key doesn't exist, it will use <paramref name="expr"/> to create the item and add it to the dictionary.
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dictionary"></param>
        /// <param name="key"></param>
        /// <param name="expr"></param>
        /// <returns></returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
            Func<TValue> expr) {
            var concurrentObj = dictionary as ConcurrentDictionary<TKey, TValue>;
            if (concurrentObj != null) {
                // For concurrent dictionaries the factory may run more than once under contention,
                // though only one result is stored.
                return concurrentObj.GetOrAdd(key, x => expr());
            }
            TValue val;
            // Not thread-safe for ordinary dictionaries; two callers may both miss and the second
            // Add throws.
            if (!dictionary.TryGetValue(key, out val)) {
                val = expr();
                dictionary.Add(key, val);
            }
            return val;
        }

        /// <summary>
        /// Gets the value of specified key in given dictionary - If key doesn't exist, it will create a new
        /// value with a pre-constructed value and add it to the dictionary.
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dictionary"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
            TValue value) {
            // The value is built by the caller before the call, even when the key already exists.
            return GetOrAdd(dictionary, key, () => value);
        }

        /// <summary>
        /// Gets the value of specified key in given dictionary - If key doesn't exist, it will create a new
        /// value and add it to the dictionary.
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="dictionary"></param>
        /// <param name="key"></param>
        /// <param name="expr"></param>
        /// <returns></returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
            Func<TKey, TValue> expr) {
            var concurrentObj = dictionary as ConcurrentDictionary<TKey, TValue>;
            // If we have a concurrent dictionary, we should use it as opposed to doing our own
            if (concurrentObj != null) {
                return concurrentObj.GetOrAdd(key, expr);
            }
            TValue val;
            if (!dictionary.TryGetValue(key, out val)) {
                val = expr(key);
                dictionary.Add(key, val);
            }
            return val;
        }
    }
}
