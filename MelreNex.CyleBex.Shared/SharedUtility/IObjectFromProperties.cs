/*
 * A contract for building a T from parallel lists of values and property names, with per-property
 * converters and a hook that may adjust both lists.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
  public interface IObjectFromProperties<out T>
  {
    T GetItem(IList<object> values, IList<string> propertyNames);

    void AddConverter(string property, Func<object, string, PropertyInfo, object> converter);

    void AlterValues(ref IList<object> values, ref IList<string> propertyNames);
  }
}
