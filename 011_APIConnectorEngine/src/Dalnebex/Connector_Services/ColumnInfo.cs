/*
 * Wraps a column name that must be non-empty: null or empty strings are rejected at construction,
 * but whitespace-only names are accepted. ToString returns the name itself.
 */
using System;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
    public class ColumnInfo
    {
        public string ColName { get; }

        public ColumnInfo(string colName)
        {
            if (string.IsNullOrEmpty(colName))
            {
                throw new ArgumentException("colName cannot be null or empty");
            }

            ColName = colName;
        }

        public override string ToString()
        {
            return this.ColName;
        }
    }
}
