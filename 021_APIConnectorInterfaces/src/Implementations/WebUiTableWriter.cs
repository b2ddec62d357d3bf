/*
 * Table writer that merges every written DataTable into one master table under a lock, and lets
 * readers copy columns and rows out under the same lock. The first write copies the incoming table
 * to become the master. Later writes either append matching columns row by row or, for raw tables,
 * join the raw value onto the master's first row. After each write it increments a counter and
 * raises TableWritten with the incoming table, both outside the lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Tables_and_Data;

namespace APIConnectorInterfaces.Implementations
{
    public sealed class WebUiTableWriter : ITableWriter
    {
        /// <summary>
        /// Guards MasterNotThreadSafe for WriteTable and the ThreadSafe readers; code that reads
        /// the master property directly holds no lock.
        /// </summary>
        private readonly object _lock = new object();

        /***************************
         * Source and target tables must have the same schemas or the source table can
         * have more fields and they will simply be ignored.
         */
        public DataTable MasterNotThreadSafe { get; private set; }

        /// <summary>
        /// Counts raw writes after the first only, because the first write of any table just copies
        /// it.
        /// </summary>
        public int RawWriteCount { get; private set; }

        public int WriteCount { get; private set; }

        public int WriteSingleCount { get; private set; }

        public event EventHandler<TableWrittenEventArgs> TableWritten;

        public IList<DataColumn> GetColsThreadSafe()
        {
            lock (_lock)
            {
                List<DataColumn> cols = new List<DataColumn>();
                // Null until the first WriteTable call, so this returns an empty list before then.
                if (MasterNotThreadSafe != null)
                {
                    foreach (DataColumn c in MasterNotThreadSafe.Columns)
                    {
                        cols.Add(c);
                    }
                }
                return cols;
            }
        }

        public string GetRawMimeTypeThreadSafe()
        {
            lock (_lock)
            {
                return MasterNotThreadSafe.EXT_GetRawDataMimeType();
            }
        }

        public IList<DataRow> GetRowsThreadSafe(int fromRow)
        {
            lock (_lock)
            {
                List<DataRow> rows = new List<DataRow>();
                if (MasterNotThreadSafe != null)
                {
                    // Starts at fromRow, so passing the number of rows already read returns only
                    // newer ones; a fromRow at or past the end gives an empty list. The rows are
                    // the master's own DataRow objects, not copies.
                    for (int i = fromRow; i < MasterNotThreadSafe.Rows.Count; i++)
                    {
                        rows.Add(MasterNotThreadSafe.Rows[i]);
                    }
                }
                return rows;
            }
        }

        public bool WriteTable(DataTable dt, AdditionalWriteTableInfo additionalWriteTableInfo)
        {
            lock (_lock)
            {
                // A table with no columns is rejected before anything else, including on the first
                // write.
                if (dt.Columns.Count == 0)
                {
                    throw new QwcException("No columns returned");
                }

                foreach (DataColumn col in dt.Columns)
                {
                    // Renames columns on the caller's own table before it is copied or merged, so
                    // the master and the table passed to TableWritten both carry the adjusted
                    // names.
                    col.ColumnName = Helpers.EnsureColNameGarvovexCompatible(col.ColumnName);
                }

                if (MasterNotThreadSafe != null)
                {
                    if (dt.EXT_GetIsRaw())
                    {
                        RawWriteCount++;
                        // Raw data sits in row 0 of the raw column in both tables. Strings join in
                        // order, so "ab" then "cd" gives "abcd"; byte arrays go through
                        // ConcatenateArrays.
                        object master = MasterNotThreadSafe.Rows[0][CONSTS.RAW_Table_Column_Name];
                        object newData = dt.Rows[0][CONSTS.RAW_Table_Column_Name];
                        if (master is byte[] && newData is byte[])
                        {
                            MasterNotThreadSafe.Rows[0][CONSTS.RAW_Table_Column_Name] = Helpers.Util.ConcatenateArrays((byte[])master, (byte[])newData);
                        }
                        else if (master is string && newData is string)
                        {
                            MasterNotThreadSafe.Rows[0][CONSTS.RAW_Table_Column_Name] = (string)master + (string)newData;
                        }
                        else
                        {
                            // Mixed types, such as a string following bytes, are refused rather
                            // than converted.
                            throw new QwcException("Unexpected situation adding raw data of type " + newData.GetType() + " to previous data of type " + master.GetType());
                        }
                    }
                    else
                    {
                        foreach (DataRow src in dt.Rows)
                        {
                            DataRow drDest = MasterNotThreadSafe.NewRow();
                            // Columns come from the master: if the master has A and B and dt has B
                            // and C, each new row gets B copied, A left empty and C dropped.
                            foreach (DataColumn col in MasterNotThreadSafe.Columns)
                            {
                                string colName = col.ColumnName;
                                if (!dt.Columns.Contains(colName))
                                {
                                    continue;
                                }
                                drDest[colName] = src[colName];
                            }
                            MasterNotThreadSafe.Rows.Add(drDest);
                        }
                    }
                }
                else
                {
                    // Copied so that later changes to the caller's table do not alter the master;
                    // this first write does not add to RawWriteCount even for raw data.
                    MasterNotThreadSafe = dt.Copy();
                }
            }

            // A null info counts as a normal write.
            if (additionalWriteTableInfo != null && additionalWriteTableInfo.IsOnlyOneTable)
            {
                WriteSingleCount++;
            }
            else
            {
                WriteCount++;
            }
            TableWritten?.Invoke(this, new TableWrittenEventArgs { Table = dt });

            return true;
        }

        public class TableWrittenEventArgs : EventArgs
        {
            public DataTable Table;
        }
    }
}
