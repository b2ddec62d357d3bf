using System;

namespace SelneTro.ExtendedFramework.Extensions
{
    /// <summary>
    /// Contains static methods extending the Type class.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Readable type name with generic arguments, e.g. "Dictionary&lt;String, List&lt;Int32&gt;&gt;".
        /// </summary>
        public static string GetPrettyName(this Type type)
        {
            if (!type.IsGenericType)
            {
                return type.Name;
            }

            string name = type.Name;
            int tick = name.IndexOf('`');
            return (tick < 0 ? name : name.Substring(0, tick)) + "<" +
                   string.Join(", ", Array.ConvertAll(type.GetGenericArguments(), GetPrettyName)) + ">";
        }
    }
}
