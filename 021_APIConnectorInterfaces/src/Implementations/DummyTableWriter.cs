/*
 * Merges every table written through ITableWriter into one in-memory master table and exposes its
 * rows and columns. The first write copies the incoming table. Later raw writes extend the first
 * row's raw cell, and later ordinary writes append rows filled only from columns the master
 * already has. Reads and writes share one lock, but the counters and the TableWritten event are
 * updated after it is released.
 */
using System;
using System.Collections.Generic;
using System.Data;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Tables_and_Data;

namespace APIConnectorInterfaces.Implementations
{
    public class DummyTableWriter : ITableWriter
    {
        public int RawWriteCount { get; private set; }
        public int WriteCount { get; private set; }
        public int WriteSingleCount { get; private set; }

        private readonly object _lock = new object();
        /// <summary>
        /// Direct access through this property bypasses the lock that the other members take.
        /// </summary>
        public DataTable MasterNotThreadSafe { get; set; }

        public IList<DataColumn> GetColsThreadSafe()
        {
            lock (_lock)
            {
                var ret = new List<DataColumn>();
                if (MasterNotThreadSafe!= null)
                {
                    foreach (DataColumn col in MasterNotThreadSafe.Columns)
                    {
                        ret.Add(col);
                    }
                }
                return ret;
            }
        }

        public int GetTotalRowCountThreadSafe()
        {
            lock (_lock)
            {
                if (MasterNotThreadSafe != null)
                {
                    return MasterNotThreadSafe.Rows.Count;
                }

                else return 0;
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
                var ret = new List<DataRow>();
                if (MasterNotThreadSafe != null)
                {
                    // Returns rows from index fromRow onward, so a fromRow at or past the row
                    // count gives an empty list.
                    for (int i = fromRow; i < MasterNotThreadSafe.Rows.Count; i++)
                    {
                        ret.Add(MasterNotThreadSafe.Rows[i]);
                    }
                }
                return ret;
            }
        }

        bool ITableWriter.WriteTable(DataTable dt, AdditionalWriteTableInfo x)
        {
            lock (_lock)
            {
                // A table with no columns is rejected before any state changes.
                if (dt.Columns.Count == 0)
                {
                    throw new QwcException("No columns returned");
                }

                foreach (DataColumn o in dt.Columns)
                {
                    // Renames the columns on the caller's own table, so later steps and
                    // TableWritten handlers see the adjusted names.
                    o.ColumnName = Helpers.EnsureColNameGarvovexCompatible(o.ColumnName);
                }

                if (MasterNotThreadSafe == null)
                {
                    // The copy keeps later changes to the caller's table from reaching the master.
                    MasterNotThreadSafe = dt.Copy();
                }
                else if (dt.EXT_GetIsRaw())
                {
                    RawWriteCount++;

                    // Raw tables keep their payload in one cell of row 0, and the new payload is
                    // appended to the existing one.
                    var old = MasterNotThreadSafe.Rows[0][CONSTS.RAW_Table_Column_Name];
                    var newData = dt.Rows[0][CONSTS.RAW_Table_Column_Name];

                    // Bytes join bytes and strings join strings, so "ab" then "cd" leaves "abcd";
                    // mixed types throw.
                    if (old is byte[] && newData is byte[])
                    {
                        MasterNotThreadSafe.Rows[0][CONSTS.RAW_Table_Column_Name] = Helpers.Util.ConcatenateArrays((byte[])old, (byte[])newData);
                    }
                    else if (old is string && newData is string)
                    {
                        MasterNotThreadSafe.Rows[0][CONSTS.RAW_Table_Column_Name] = (string)old + (string)newData;
                    }
                    else
                    {
                        throw new QwcException("Unexpected situation adding raw data of type " + newData.GetType() + " to previous data of type " + old.GetType());
                    }
                }
                else
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        var row2 = MasterNotThreadSafe.NewRow();
                        foreach (DataColumn col in MasterNotThreadSafe.Columns)
                        {
                            var name = col.ColumnName;
                            // Master columns missing from the incoming table keep their default
                            // value in the new row, and incoming columns the master lacks are
                            // dropped.
                            if (dt.Columns.Contains(name))
                            {
                                row2[name] = row[name];
                            }
                        }
                        MasterNotThreadSafe.Rows.Add(row2);
                    }
                }
                
            } // lock

            // A write flagged IsOnlyOneTable counts as a single write; all others, including those
            // with null info, count in WriteCount.
            if (x != null && x.IsOnlyOneTable) WriteSingleCount++;
            else WriteCount++;
            
            // Handlers receive the caller's table with its renamed columns, not the master.
            TableWritten?.Invoke(this, new TableWrittenEventArgs { Table = dt });

            return true;
        }

        public event EventHandler<TableWrittenEventArgs> TableWritten;
        public class TableWrittenEventArgs : EventArgs
        {
            public DataTable Table;
        }
    }
}
