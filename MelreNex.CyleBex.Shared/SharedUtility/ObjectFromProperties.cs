/*
 * Keeps reflection caches per type that every generic instance shares: a compiled parameterless
 * constructor, a map from property name to property, the sorted names of properties carrying
 * NotNullAttribute, and enum underlying types. Each cache is filled on first request through
 * GetOrAdd. The NotNull list is written only while the property map for a type is being built. So
 * GetProperties must have run for a type before PropertyIsNotNullable is asked about it.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.SharedExtensions;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    public abstract class ObjectFromProperties
    {
        private static readonly IDictionary<Type, Delegate> Constructors = new ConcurrentDictionary<Type, Delegate>(new TypeComparer());
        private static readonly IDictionary<Type, Type> EnumBaseTypes = new ConcurrentDictionary<Type, Type>(new TypeComparer());
        private static readonly IDictionary<Type, IDictionary<string, PropertyInfo>> PropertyInfos = new ConcurrentDictionary<Type, IDictionary<string, PropertyInfo>>(new TypeComparer());
        private static readonly IDictionary<Type, ArrayList> NotNullProperties = new ConcurrentDictionary<Type, ArrayList>(new TypeComparer());

        /// <summary>
        /// Equality is by the type itself, as is hashing, so two distinct types sharing a full
        /// name (loaded twice) keep their own entries; ordering is by full name.
        /// </summary>
        private class TypeComparer : IComparer<Type>, IEqualityComparer<Type>
        {
            public int Compare(Type x, Type y)
            {
                return string.Compare(x.FullName, y.FullName, StringComparison.Ordinal);
            }

            public bool Equals(Type x, Type y)
            {
                return x == y;
            }

            public int GetHashCode(Type obj)
            {
                return obj.GetHashCode();
            }
        }

        protected static Delegate GetConstructor(Type type)
        {
            // Returns a delegate that calls the type's parameterless constructor, compiled once
            // per type; callers run it with DynamicInvoke.
            return Constructors.GetOrAdd(type, GetConstructorInternal);
        }

        private static Delegate GetConstructorInternal(Type type)
        {
            // Non-public constructors are searched too, so a private parameterless constructor is
            // enough; a type without one throws TypeLoadException.
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (ctor == null)
            {
                throw new TypeLoadException($"Unable to find parameterless ctor for class {type}");
            }

            return Expression.Lambda(Expression.New(ctor)).Compile();
        }

        protected static IDictionary<string, PropertyInfo> GetProperties(Type type)
        {
            return PropertyInfos.GetOrAdd(type, GetPropertiesInternal);
        }

        private static IDictionary<string, PropertyInfo> GetPropertiesInternal(Type type)
        {
            ArrayList notNull = new ArrayList();
            // Names are keyed ordinally, so lookups are case-sensitive.
            SortedList<string, PropertyInfo> retVal = new SortedList<string, PropertyInfo>(StringComparer.Ordinal);
            foreach (PropertyInfo prop in type.GetProperties(
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy).Where(x => !string.IsNullOrEmpty(x.Name)))
            {
                // Attributes are read with inheritance, and each marked name joins this type's
                // NotNull list.
                if (prop.GetCustomAttributes(true).OfType<NotNullAttribute>().Any())
                {
                    notNull.Add(prop.Name);
                }

                retVal.Add(prop.Name, prop);
            }

            // Sorted with the same ordinal comparer that the binary search in
            // PropertyIsNotNullable uses; the two must agree or lookups miss.
            notNull.Sort(StringComparer.Ordinal);
            NotNullProperties[type] = notNull;

            return retVal;
        }

        protected static Type GetEnumBaseType(Type enumType)
        {
            return EnumBaseTypes.GetOrAdd(enumType, enumType.GetEnumUnderlyingType);
        }

        protected static bool PropertyIsNotNullable(Type type, string propertyName)
        {
            ArrayList notNull = NotNullProperties[type];

            // BinarySearch returns a non-negative index only when the name is present.
            return notNull.BinarySearch(0, notNull.Count, propertyName, StringComparer.Ordinal) >= 0;
        }
    }
}
