/*
 * Uses reflection to list a type's public constants, including inherited ones, and their values.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace Garvovex.Burn.Common.Extensions
{
    public static class ConstantsTypeExtensions
    {
        public static IEnumerable<FieldInfo> GetConstants(this System.Type type)
        {
            return type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                .Where(fi => fi.IsLiteral && !fi.IsInitOnly);
        }

        public static IEnumerable<T> GetConstantsValues<T>(this System.Type type) where T : class
        {
            var fieldInfos = GetConstants(type);

            // The as cast turns a constant that is not of type T into null instead of throwing,
            // and the sequence is lazy, evaluated only when enumerated.
            return fieldInfos.Select(fi => fi.GetRawConstantValue() as T);
        }
    }
}
