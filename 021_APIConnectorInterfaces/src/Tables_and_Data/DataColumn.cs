/*
 * Attaches a DataColumnTag (data type plus an optional format string) and an optional renderer to
 * a DataColumn through its ExtendedProperties, each under its own private key. The getters use
 * "as", so they return null when nothing is stored or the stored object is of another type.
 * Setting a tag or a renderer replaces whatever was stored before.
 */
using System;
using System.Data;

namespace APIConnectorInterfaces.Tables_and_Data
{
    public static class DataColumnExtensions
    {
        private const string KEY = "AppDataProperties";
        private const string KEY_DATA_COLUMN_RENDERER = "KEY_DATA_COLUMN_RENDERER";
        public static DataColumnTag EXT_GetDataColumnTag(this DataColumn d)
        {
            return d.ExtendedProperties[KEY] as DataColumnTag;
        }

        public static DataColumnTag EXT_SetDataColumnTag(this DataColumn d, eDataType type, string formatString = null)
        {
            DataColumnTag ret = new DataColumnTag() { DataType = type, DateFormat = formatString };
            d.ExtendedProperties[KEY] = ret;
            return ret;
        }

        /// <summary>
        /// Same behaviour as EXT_SetDataColumnTag, but called as an ordinary static method rather
        /// than as an extension.
        /// </summary>
        public static DataColumnTag SetDataColumnTag(DataColumn d, eDataType type, string formatString = null)
        {
            DataColumnTag ret = new DataColumnTag() { DataType = type, DateFormat = formatString };
            d.ExtendedProperties[KEY] = ret;
            return ret;
        }

        public static Rendering.IDataColumnRenderer EXT_GetDataColumnRenderer(this DataColumn d)
        {
            var renderer = d.ExtendedProperties[KEY_DATA_COLUMN_RENDERER] as Rendering.IDataColumnRenderer;
            return renderer;
        }

        public static void EXT_SetDataColumnRenderer(this DataColumn d, Rendering.IDataColumnRenderer renderer)
        {
            d.ExtendedProperties[KEY_DATA_COLUMN_RENDERER] = renderer;
        }
    }
}
