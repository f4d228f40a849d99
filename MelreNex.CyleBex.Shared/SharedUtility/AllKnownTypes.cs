/*
 * For a given base type or interface, finds every concrete type in that type's own assembly that
 * can be assigned to it, leaving out abstract, interface and nested-private types, and caches the
 * result per queried type so each assembly scan runs once per type and every caller gets the same
 * array instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    public static class AllKnownTypes
    {
        private static readonly ConcurrentDictionary<Type, IList<Type>> CachedTypes = new ConcurrentDictionary<Type, IList<Type>>();

        public static IList<Type> Get<T>()
        {
            return Get(typeof(T));
        }

        public static IList<Type> Get(Type type)
        {
            return CachedTypes.GetOrAdd(type, GetDirect);
        }

        private static IList<Type> GetDirect(Type type)
        {
            return type.Assembly.GetTypes().Where(type.IsAssignableFrom).Where(x => !x.IsAbstract).Where(x => !x.IsInterface).Where(x => !x.IsNestedPrivate).ToArray();
        }
    }
}
