using System;
using System.ComponentModel;

namespace SelneTro.Common
{
    /// <summary>
    /// Converts request text (path segments, query values) to a parameter's type with the type's
    /// own converter, in the invariant culture.
    /// </summary>
    public static class Converter
    {
        public static bool TryConvertValue(string value, Type type, out object result)
        {
            try
            {
                result = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
                return true;
            }
            catch (Exception)
            {
                result = null;
                return false;
            }
        }

        public static bool HasTypeConverterFor(Type type)
        {
            return TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string));
        }

        public static bool CanConvertValue(string value, Type type)
        {
            return TryConvertValue(value, type, out _);
        }
    }
}
