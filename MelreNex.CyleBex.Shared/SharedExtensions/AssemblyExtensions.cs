/*
 * Wraps Assembly.GetCustomAttributes for type T and casts the returned object array, so callers
 * get a typed sequence of that assembly's attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MelreNex.CyleBex.Shared.SharedExtensions {

    public static class AssemblyExtensions {
        /**
      * <summary>
      ///Gets the custom attributes.
      /// </summary>
     * <returns></returns>
     */

        public static IEnumerable<T> GetCustomAttributes<T>(this Assembly assembly, bool inherit) where T : Attribute {
            return assembly.GetCustomAttributes(typeof(T), inherit).Cast<T>();
        }
    }
}
