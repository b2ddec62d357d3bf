using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    /// <summary>
    /// Defines the data type of an input parameter.
    /// </summary>
       public enum eInputParameterType
    {
        /// <summary>
        /// The type used to parse and validate a parameter value.
        /// </summary>
        String,
        Date,
        Integer,
        Double,
        XML,
        Boolean,
        JSON,
        JustMutedDateTimeControl = Date,
        CheckControl = Boolean
    }
}
