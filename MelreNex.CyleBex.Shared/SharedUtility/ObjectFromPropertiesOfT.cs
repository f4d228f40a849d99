/*
 * Builds objects of T from one row, given as parallel lists of values and column names. The
 * constructor picks a conversion for each property of T: enums, Enumeration subclasses, TimeSpan
 * from milliseconds, DateTimeOffset, and numeric types through Convert. GetItem drops unknown
 * columns, turns DBNull into null, applies those conversions and sets each property on a new
 * instance. For a non-class T or string, no instance is built, and the row's single value is
 * converted directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.SharedExtensions;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    public class ObjectFromProperties<T> : ObjectFromProperties, IObjectFromProperties<T>
    {
        /// <summary>
        /// When true, a column with no matching property throws; when false, it is silently
        /// dropped.
        /// </summary>
        private readonly bool _strict;
        private readonly IDictionary<string, PropertyInfo> _propertyInfos;
        private readonly IDictionary<string, Func<object, PropertyInfo, object>> _convertMethods;
        /// <summary>
        /// Stays null for value types and string, which sends GetItem down the single-value path.
        /// </summary>
        private readonly Delegate _ctor;

        public ObjectFromProperties(bool strict = false)
        {
            _strict = strict;

            Type type = typeof(T);
            if (type.IsClass == true)
            {
                // string is a class without a parameterless constructor, so asking for one would
                // throw TypeLoadException.
                if (type != typeof(string))
                {
                    _ctor = GetConstructor(type);
                }
            }

            // Held per instance, so AddConverter changes only this mapper; the property map below
            // comes from the shared base cache.
            _convertMethods = new SortedList<string, Func<object, PropertyInfo, object>>(StringComparer.Ordinal);

            // Building the property map also records the NotNull names that ToEnumeration relies
            // on.
            _propertyInfos = GetProperties(type);
            foreach (PropertyInfo prop in _propertyInfos.Values)
            {
                // The first matching test wins, so each property gets at most one converter; types
                // not listed, including string and nullable numerics such as int?, get none and
                // are assigned as read.
                if (typeof(Enumeration.Enumeration).IsAssignableFrom(prop.PropertyType))
                {
                    _convertMethods.Add(prop.Name, ToEnumeration);
                }
                else if (prop.PropertyType.IsEnum)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => ToEnum(val, pi.PropertyType));
                }
                else if (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) && prop.PropertyType.GetGenericArguments().First().IsEnum)
                {
                    Type enumType = prop.PropertyType.GetGenericArguments().First();

                    _convertMethods.Add(prop.Name, (val, pi) => ToEnumNullable(val, enumType));
                }
                else if (typeof(TimeSpan).IsAssignableFrom(prop.PropertyType) || typeof(Nullable<TimeSpan>).IsAssignableFrom(prop.PropertyType))
                {
                    _convertMethods.Add(prop.Name, ToTimespan);
                }
                else if (typeof(DateTimeOffset).IsAssignableFrom(prop.PropertyType) || typeof(Nullable<DateTimeOffset>).IsAssignableFrom(prop.PropertyType))
                {
                    _convertMethods.Add(prop.Name, ToDateTimeOffset);
                }
                else if (typeof(decimal) == prop.PropertyType)
                {
                    // This and the other Convert calls below turn null into zero and parse strings
                    // with the current culture, so a database null in a non-nullable numeric
                    // property becomes 0.
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToDecimal(val));
                }
                else if (typeof(double) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToDouble(val));
                }
                else if (typeof(float) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToSingle(val));
                }
                else if (typeof(long) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToInt64(val));
                }
                else if (typeof(ulong) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToUInt64(val));
                }
                else if (typeof(int) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToInt32(val));
                }
                else if (typeof(uint) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToUInt32(val));
                }
                else if (typeof(short) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToInt16(val));
                }
                else if (typeof(ushort) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToUInt16(val));
                }
                else if (typeof(byte) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToByte(val));
                }
                else if (typeof(char) == prop.PropertyType)
                {
                    _convertMethods.Add(prop.Name, (val, pi) => Convert.ToChar(val));
                }
            }
        }

        public T GetItem(IList<object> values, IList<string> propertyNames)
        {
            if (_ctor == null)
            {
                // Value types and string skip construction and the column names entirely.
                return GetSingleValue(values);
            }

            // Must run first: it drops columns without a property, so the indexer below cannot hit
            // a missing key. Only this method's own references are replaced, not the caller's
            // lists.
            AlterValues(ref values, ref propertyNames);

            var item = (T)_ctor.DynamicInvoke();
            for (int i = 0; i < propertyNames.Count; ++i)
            {
                string column = propertyNames[i];
                object val = values[i];

                // PropertyInfo.SetValue throws ArgumentException when the converted value does not
                // fit the property's type.
                _propertyInfos[column].SetValue(item, val);
            }

            return item;
        }

        /// <summary>
        /// A non-class T needs exactly one value, converted with Convert.ChangeType (to the
        /// underlying type of a nullable T, whose database null gives null).
        /// </summary>
        private static T GetSingleValue(IList<object> values)
        {
            if (values == null || values.Any() == false)
            {
                throw new DataMisalignedException($"Unable to create a non-class item with no values.  Type: {typeof(T)}");
            }

            if (values.Count() != 1)
            {
                string valuesString = string.Join(",", values);
                throw new DataMisalignedException($"Unable to create a non-class item with more than one column.  Type: {typeof(T)}, values: {valuesString}");
            }

            Type nullableOf = Nullable.GetUnderlyingType(typeof(T));
            // For a nullable T such as int?, null or DBNull yields null; any other value goes to
            // ChangeType.
            if (nullableOf != null && (values[0] == null || values[0] == DBNull.Value))
            {
                return default(T);
            }

            // Example: a long 5 with T = int? is converted to a boxed int 5, which the cast
            // unboxes into int?.
            return (T)Convert.ChangeType(values[0], nullableOf ?? typeof(T));
        }


        /// <summary>
        /// Walks values by index, so propertyNames must be at least as long. Example: columns Id
        /// and Extra, with strict off and no Extra property on T, leave only Id.
        /// </summary>
        public void AlterValues(ref IList<object> values, ref IList<string> propertyNames)
        {
            var retValues = new List<object>(values.Count());
            var retNames = new List<string>(propertyNames.Count());
            for (int i = 0; i < values.Count(); ++i)
            {
                string column = propertyNames[i];
                object val = values[i];

                // find matching property
                var propInfo = _propertyInfos.GetKeyOrDefault(column);
                if (propInfo == null)
                {
                    if (_strict)
                    {
                        throw new DataMisalignedException($"Unable to find property on {typeof(T)} for database column {column}");
                    }

                    continue;
                }

                // DBNull becomes null before conversion, so converters only ever see null.
                if (val == DBNull.Value)
                {
                    val = null;
                }

                // Both maps use ordinal keys, so a column named "id" matches neither a property
                // nor a converter named "Id".
                var convertMethod = _convertMethods.GetKeyOrDefault(column);
                if (convertMethod != null)
                {
                    val = convertMethod(val, propInfo);
                }

                retValues.Add(val);
                retNames.Add(column);
            }

            values = retValues;
            propertyNames = retNames;
        }

        public void AddConverter(string property, Func<object, string, PropertyInfo, object> converter)
        {
            // Adds or replaces the converter for one property on this instance and passes the
            // property name through to it; only later GetItem calls see it.
            _convertMethods[property] = (val, pi) => converter(val, property, pi);
        }

        private static object ToEnum(object value, Type enumType)
        {
            object retVal;
            Type enumUnderlyingType = GetEnumBaseType(enumType);

            // Strings go to Enum.Parse, which takes a member name or a numeric string and is
            // case-sensitive.
            if (value is string val)
            {
                retVal = Enum.Parse(enumType, val);
            }
            else if (enumUnderlyingType == typeof(byte))
            {
                retVal = Enum.ToObject(enumType, Convert.ToByte(value));
            }
            else if (enumUnderlyingType == typeof(int))
            {
                retVal = Enum.ToObject(enumType, Convert.ToInt32(value));
            }
            else if (enumUnderlyingType == typeof(uint))
            {
                retVal = Enum.ToObject(enumType, Convert.ToUInt32(value));
            }
            else if (enumUnderlyingType == typeof(long))
            {
                retVal = Enum.ToObject(enumType, Convert.ToInt64(value));
            }
            else if (enumUnderlyingType == typeof(ulong))
            {
                retVal = Enum.ToObject(enumType, Convert.ToUInt64(value));
            }
            else
            {
                // Other underlying types, such as short or sbyte, hand the value to Enum.ToObject
                // unchanged.
                retVal = Enum.ToObject(enumType, value);
            }

            return retVal;
        }

        private static object ToEnumNullable(object value, Type enumType)
        {
            // Null stays null so a nullable enum property can be left empty; any other value is
            // converted as for a plain enum.
            if (value is null)
            {
                return null;
            }

            object item = ToEnum(value, enumType);
            return Activator.CreateInstance(typeof(Nullable<>).MakeGenericType(enumType), item);
        }

        private static object ToEnumeration(object value, PropertyInfo property)
        {
            // Only an Enumeration property marked NotNull rejects a null result; others keep null.
            object retVal = Enumeration.Enumeration.GuessFrom(value, property.PropertyType, false);
            if (retVal is null && PropertyIsNotNullable(typeof(T), property.Name))
            {
                throw new NullReferenceException($"Enumeration marked NotNull, but database contains null.  Property: {property}");
            }

            return retVal;
        }

        private static object ToTimespan(object val, PropertyInfo propInfo)
        {
            if (val is null)
            {
                return null;
            }

            // Numbers are read as milliseconds: 1500 becomes 1.5 seconds.
            return TimeSpan.FromMilliseconds(Convert.ToDouble(val));
        }

        private static object ToDateTimeOffset(object val, PropertyInfo propertyInfo)
        {
            if (val is null)
            {
                return null;
            }

            if (val is DateTimeOffset)
            {
                return val;
            }

            // A DateTime of Utc kind gets offset zero, and one of Local or Unspecified kind gets
            // the local machine's offset; any other value type throws.
            if (val is DateTime timeVal)
            {
                return new DateTimeOffset(timeVal);
            }

            throw new Exception($"Unable to convert value: {val} to DateTimeOffset");
        }
    }
}
