using System;
using System.Linq.Expressions;
using System.Reflection;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    public static class ReflectionUtil
    {
        /// <summary>
        /// Name of the property the expression reads, e.g. x => x.EnableSyncing gives "EnableSyncing".
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T, object>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }

        /// <summary>
        /// The public property of that exact name, or null.
        /// </summary>
        public static PropertyInfo GetPropertyInfo<T>(string name) => typeof(T).GetProperty(name);
    }
}
