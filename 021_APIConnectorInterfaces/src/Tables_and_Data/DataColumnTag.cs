using System;

namespace APIConnectorInterfaces.Tables_and_Data
{
    public class DataColumnTag
    {
        public eDataType DataType { get; set; }
        public string DateFormat { get; set; }
        public string Description { get; set; }
        public string GetSummary()
        {
            return string.Format("DataType={0}, DateFormat={1}", DataType, DateFormat);
        }

        /// <summary>
        /// By default no string is treated as null. Replace this to mark sentinel values as nulls.
        /// </summary>
        public Func<string, bool> IsValueNull = str => false;
    }
}
