/*
 * Adapts ITableWriter to a callback. Each written table has its column names made compatible in
 * place, is kept as the latest table and is passed to the callback; every write reports success.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Tables_and_Data;
using System;
using System.Data;

namespace QvWebStorageProviderConnectorPackage.QWC
{
    internal class DataTableWriter : ITableWriter
    {
        private DataTable _table;
        private readonly Action<DataTable> _onWriteTableComplete;
        private int writes;

        public DataTableWriter(Action<DataTable> onWriteTableComplete)
        {
            _onWriteTableComplete = onWriteTableComplete;
        }

        public bool WriteTable(DataTable dt, AdditionalWriteTableInfo x = null)
        {
            writes++;

            foreach (DataColumn c in dt.Columns)
            {
                // Columns are renamed on the table passed in, so the caller's DataTable is changed
                // too.
                c.ColumnName = Helpers.EnsureColNameGarvovexCompatible(c.ColumnName);
            }

            _table = dt;

            // With a null callback the table is only stored.
            _onWriteTableComplete?.Invoke(_table);

            return true;
        }
    }
}
