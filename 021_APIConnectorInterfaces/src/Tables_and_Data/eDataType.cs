using System;

namespace APIConnectorInterfaces.Tables_and_Data
{
    /// <summary>
    /// The data type of a column in a schema file
    /// </summary>
    public enum eDataType
    {
        String,
        Integer,
        Date,
        Time,
        Datetime,
        Decimal,
        Boolean,
        /// <summary>
        /// Geopoint holds a geographic location value.
        /// </summary>
        Geopoint,
        Text = String,
        Number = Decimal,
        DateTime = Datetime,
        DATE_TIME = Datetime,
        DATE = Date,
        TIME = Time
    }
}
