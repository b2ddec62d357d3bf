/*
 * Marks a DataTable as raw and records a MIME type for it through the table's ExtendedProperties.
 * Reads go through one generic helper that returns a default when the table is null or the key is
 * missing.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

using System.Data;

namespace APIConnectorInterfaces.Tables_and_Data
{
    public static class DataTableExtensions
    {
        private const string RawDataMimeType = "RawDataTableMimeType";
        private const string IsRaw = "IsRaw";

        public static string EXT_GetRawDataMimeType(this DataTable dt)
        {
            return dt.GetExtendedProperty<string>(RawDataMimeType, null);
        }

        public static bool EXT_GetIsRaw(this DataTable dt)
        {
            // True if the IsRaw flag was set, or if the table is named exactly "raw", even without
            // the flag.
            return dt.GetExtendedProperty<bool>(IsRaw, false) || dt.TableName == "raw";
        }

        /// <summary>
        /// Returns defaultVal for a null table or a missing key. A stored value of another type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        private static T GetExtendedProperty<T>(this DataTable dt, string key, T defaultVal)
        {
            if (dt?.ExtendedProperties is PropertyCollection props)
            {
                var val = props[key];
                if (val != null)
                {
                    return (T)val;
                }
                else
                {
                    return defaultVal;
                }
            }
            else
            {
                return defaultVal;
            }
        }

        public static void EXT_SetRawDataMimeType(this DataTable dt, string mimeType)
        {
            dt.ExtendedProperties[RawDataMimeType] = mimeType;
        }

        public static void EXT_SetIsRaw(this DataTable dt)
        {
            // Only ever stores true; nothing here clears the flag.
            dt.ExtendedProperties[IsRaw] = true;
        }
    }
}
