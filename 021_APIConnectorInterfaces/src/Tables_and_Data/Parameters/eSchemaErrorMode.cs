using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    /// <summary>
    /// How a table reports an error: as a single row with a status column or as an exception.
    /// </summary>
       public enum eSchemaErrorMode
    {
        /// <summary>
        /// On error the table still returns one row, with a status column carrying the message.
        /// </summary>
        SingleRowWithStatusColum,
        Exception
    }
}
