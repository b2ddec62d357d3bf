/*
 * Column values looked up by column header, plus the list of headers.
 */
using System.Collections.Generic;

namespace SelneTro.Logging
{
    public interface ILogData
    {
        string this[string columnHeader]
        {
            get;
        }

        List<string> ColumnHeaders
        {
            get;
        }
    }
}
