/*
 * Extension methods that keep table and column metadata in the ExtendedProperties of DataTable and
 * DataColumn under fixed string keys. Table flags for raw data, MIME type and truncation are set
 * by EXT_Set methods and read back through one typed lookup with defaults. Columns carry a
 * DataColumnTag and an optional renderer.
 */
using System.Data;
using APIConnectorInterfaces.Tables_and_Data.Rendering;

namespace APIConnectorInterfaces.Tables_and_Data
{
    public static class DataExtensions
    {
        /// <summary>
        /// Key under which a column's DataColumnTag is stored.
        /// </summary>
        const string KEY = "AppDataProperties";
        const string RawDataMimeType = "RawDataTableMimeType";
        const string IsRaw = "IsRaw";
        const string RawDataIsTruncated = "RawDataIsTruncated";
        const string KEY_DATA_COLUMN_RENDERER = "KEY_DATA_COLUMN_RENDERER";

        public static bool EXT_GetIsRaw(this DataTable dt)
        {
            // A table counts as raw if EXT_SetIsRaw was called or if it is simply named "raw".
            return dt.EXT_getExtendedProperty<bool>(IsRaw, false) || dt.TableName == "raw";
        }

        public static string EXT_GetRawDataMimeType(this DataTable dt)
        {
            return dt.EXT_getExtendedProperty<string>(RawDataMimeType, null);
        }

        /// <summary>
        /// Returns defaultVal when the table, its properties or the entry is null. Otherwise it
        /// casts the stored object, so a value of another type throws InvalidCastException.
        /// </summary>
        static T EXT_getExtendedProperty<T>(this DataTable dt, string key, T defaultVal)
        {
            if (dt!=null && dt.ExtendedProperties != null)
            {
                var value = dt.ExtendedProperties[key];
                if (value != null)
                {
                    return (T)value;
                }
            }
            return defaultVal;
        }

        public static bool EXT_GetRawDataIsTruncated(this DataTable dt)
        {
            return dt.EXT_getExtendedProperty<bool>(RawDataIsTruncated, false);
        }

        public static void EXT_SetRawDataMimeType(this DataTable dt, string mimeType)
        {
            dt.ExtendedProperties[RawDataMimeType] = mimeType;
        }

        /// <summary>
        ///  itentionally not configured as a read/writable property, as this seemed to cause serialization problems
        /// </summary>
        public static void EXT_SetIsRaw(this DataTable dt)
        {
            dt.ExtendedProperties[IsRaw] = true;
        }

        public static void EXT_SetRawDataIsTruncated(this DataTable dt)
        {
            // Flags can only be set to true; no method here clears them.
            dt.ExtendedProperties[RawDataIsTruncated] = true;
        }

        public static DataColumnTag EXT_GetDataColumnTag(this DataColumn d)
        {
            // Yields null when no tag is stored or the stored object is not a DataColumnTag.
            return d.ExtendedProperties[KEY] as DataColumnTag;
        }

        public static IDataColumnRenderer EXT_GetDataColumnRenderer(this DataColumn d)
        {
            return d.ExtendedProperties[KEY_DATA_COLUMN_RENDERER] as IDataColumnRenderer;
        }

        public static void EXT_SetDataColumnRenderer(this DataColumn d, IDataColumnRenderer renderer)
        {
            d.ExtendedProperties[KEY_DATA_COLUMN_RENDERER] = renderer;
        }

        public static DataColumnTag EXT_SetDataColumnTag(this DataColumn d, eDataType type, string formatString = null)
        {
            var tag = DataExtensions.EXT_GetDataColumnTag(d);

            // A fresh tag replaces any existing one, so a description set earlier is lost when
            // this overload is used.
            tag = new DataColumnTag
            {
                DataType = type,
                DateFormat = formatString
            };

            d.ExtendedProperties[KEY] = tag;

            return tag;
        }

        /// <summary>
        /// Also records a description. A call with only a type and a format string binds to the
        /// overload above, because C# prefers the candidate that needs no defaulted parameter.
        /// </summary>
        public static DataColumnTag EXT_SetDataColumnTag(this DataColumn d, eDataType type, string formatString, string desc = null)
        {
            var tag = DataExtensions.EXT_GetDataColumnTag(d);

            tag = new DataColumnTag
            {
                DataType = type,
                DateFormat = formatString,
                Description = desc
            };

            d.ExtendedProperties[KEY] = tag;

            return tag;
        }
    }
}
