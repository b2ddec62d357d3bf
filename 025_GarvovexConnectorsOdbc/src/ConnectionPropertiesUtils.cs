/*
 * Reads typed values from connection properties by name. Each public extension goes through one
 * generic lookup and uses a shared converter instance. A property that is missing, has an empty
 * value or fails to convert yields the caller's default, so callers never see a parse error. The
 * data-size variants multiply the parsed integer into bytes, so a stored "4" read as megabytes
 * returns 4194304.
 */
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.Odbc
{
    public static class ConnectionPropertiesUtils
    {
        public static int GetIntPropertyValue(this IConnectionProperties properties, string propertyName, int defaultValue = 0)
        {
            return GetPropertyValue(properties, propertyName, _intConverter, defaultValue);
        }
        public static string GetStringPropertyValue(this IConnectionProperties properties, string propertyName, string defaultValue)
        {
            return GetPropertyValue(properties, propertyName, _stringConverter, defaultValue);
        }
        public static bool GetBoolPropertyValue(this IConnectionProperties properties, string propertyName, bool defaultValue)
        {
            return GetPropertyValue(properties, propertyName, _boolConverter, defaultValue);
        }
        public static int GetKilobytesDataSizePropertyValue(this IConnectionProperties properties, string propertyName, int defaultValue)
        {
            return GetPropertyValue(properties, propertyName, _kilobyteDataSizeConverter, defaultValue);
        }

        public static int GetMegabytesDataSizePropertyValue(this IConnectionProperties properties, string propertyName, int defaultValue)
        {
            return GetPropertyValue(properties, propertyName, _megabyteDataSizeConverter, defaultValue);
        }

        /// <summary>
        /// Any exception the converter throws is swallowed here, so "abc" read as an int returns
        /// defaultValue rather than failing. A property that exists but holds an empty value is
        /// treated the same as an absent one.
        /// </summary>
        private static T GetPropertyValue<T>(IConnectionProperties properties, string propertyName, IPropertyConverter<T> converter, T defaultValue)
        {
            var property = properties.GetConnectionProperty(propertyName);

            if (property != null && !string.IsNullOrEmpty(property.Value))
            {
                try
                {
                    return converter.Convert(property.Value);
                }
                catch
                { }
            }

            return defaultValue;
        }

        /// <summary>
        /// No converter keeps per-call state, since the data-size multiplier is fixed in its
        /// constructor. So one instance of each is shared by every call.
        /// </summary>
        private static IPropertyConverter<int> _intConverter = new IntPropertyConverter();
        private static IPropertyConverter<string> _stringConverter = new StringPropertyConverter();
        private static IPropertyConverter<bool> _boolConverter = new BooleanPropertyConverter();
        private static IPropertyConverter<int> _kilobyteDataSizeConverter = new DataSizePropertyConverter(DataSizeType.Kilobytes);
        private static IPropertyConverter<int> _megabyteDataSizeConverter = new DataSizePropertyConverter(DataSizeType.Megabytes);

        private enum DataSizeType
        {
            Kilobytes,
            Megabytes
        }

        private interface IPropertyConverter<T>
        {
            T Convert(string value);
        }
        private class IntPropertyConverter : IPropertyConverter<int>
        {
            public int Convert(string value)
            {
                return int.Parse(value);
            }
        }
        private class DataSizePropertyConverter : IPropertyConverter<int>
        {
            /// <summary>
            /// Set once in the constructor: 1024 for kilobytes, 1048576 (1024 × 1024) for
            /// megabytes, and 1 for any other enum value.
            /// </summary>
            int multiplier;

            public DataSizePropertyConverter(DataSizeType type)
            {
                switch (type)
                {
                    case DataSizeType.Kilobytes:
                        multiplier = 1024;
                        break;
                    case DataSizeType.Megabytes:
                        multiplier = 1048576;
                        break;
                    default:
                        multiplier = 1;
                        break;
                }
            }

            public int Convert(string value)
            {
                // The product must fit in an int: a megabyte input of 2047 gives 2146435072 bytes,
                // while 2048 would need 2^31. Negative text such as "-5" read as kilobytes is
                // accepted and gives -5120.
                return int.Parse(value) * multiplier;
            }
        }
        private class BooleanPropertyConverter : IPropertyConverter<bool>
        {
            public bool Convert(string value)
            {
                // Only "1" or "true", in any letter case, count as true. Any other text, such as
                // "yes" or "0", returns false without throwing, so the caller's default is not
                // used for it.
                var lowValue = value.ToLower();
                return lowValue == "1" || lowValue == "true";
            }
        }
        private class StringPropertyConverter : IPropertyConverter<string>
        {
            public string Convert(string value)
            {
                return value;
            }
        }
    }
}
