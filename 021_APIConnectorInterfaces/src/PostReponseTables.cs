/*
 * Keeps DataTables in memory, keyed by table name plus request stamp, so that a later call can
 * fetch one or write it out. Set stores a table with its insertion time and an optional action,
 * then prunes entries older than six hours. Get runs the stored action before returning the table,
 * and WriteTable uses Get to rename the table and pass it to a RequestPackage. The dictionary is
 * concurrent, and the lock serialises only the pruning pass.
 */
using APIConnectorInterfaces.Exceptions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;

namespace APIConnectorInterfaces
{
    public class PostReponseTables
    {
        /// <summary>
        /// Key under which Set stores the optional action on the table's ExtendedProperties; Get
        /// reads it back and runs it.
        /// </summary>
        private const string ACTION = "PostReponseTables_Action";
        /// <summary>
        /// Key under which Set stores the insertion time; RemoveOldTables reads it to decide
        /// expiry.
        /// </summary>
        private const string ADDED = "PostReponseTables_Added";

        /// <summary>
        /// Prepended with a dot to the table name on write, so a prefix "Out" and table "Orders"
        /// give "Out.Orders".
        /// </summary>
        private readonly string _tablePrefix;

        /// <summary>
        /// Keys are built as tableName + "_" + requestStamp, so "Orders" with stamp "abc" is stored
        /// under "Orders_abc".
        /// </summary>
        private readonly IDictionary<string, DataTable> _tables =
            new ConcurrentDictionary<string, DataTable>();

        private readonly object _lock = new object();

        public PostReponseTables(string tablePrefix)
        {
            _tablePrefix = tablePrefix;
        }

        public bool Contains(string tableName, string requestStamp)
        {
            var key = tableName + "_" + requestStamp;
            return _tables.ContainsKey(key);
        }

        public void WriteTable(RequestPackage r, string requestStamp, string tbl)
        {
            // A null or empty stamp, or a missing entry, ends in the exception below rather than a
            // null table being written.
            if (!string.IsNullOrEmpty(requestStamp) && Contains(tbl, requestStamp))
            {
                // The table comes from Get, so its stored action runs first, and the using block
                // disposes the table once it has been written.
                using (var post = Get(tbl, requestStamp))
                {
                    post.TableName = _tablePrefix + "." + tbl;
                    r.WriteSingle(post);
                }
            }
            else
                throw new APIConnectorException($"No {tbl} table found for requestStamp {requestStamp}", this);
        }

        public DataTable Get(string tableName, string requestStamp)
        {
            var key = tableName + "_" + requestStamp;
            if (_tables.ContainsKey(key))
            {
                // A table set without an action holds null here, so the cast gives null and
                // nothing runs.
                var _a = _tables[key].ExtendedProperties[ACTION] as Action;
                if (_a != null)
                {
                    // The action runs on every Get, not only the first, and anything it throws is
                    // swallowed so the table is still returned.
                    try
                    {
                        _a();
                    }
                    catch (Exception)
                    {
                        //suppress - actions should handle their expcetions
                    }
                }
                
                return _tables[key];
            }

            return null;
        }

        public void Set(string tableName, string requestStamp, DataTable dt)
        {
            Set(tableName, requestStamp, dt, null);
        }

        public void Set(string tableName, string requestStamp, DataTable dt, Action actionToRunBeforeShowingTable)
        {
            var key = tableName + "_" + requestStamp;
            _tables[key] = dt;
            // ExtendedProperties.Add refuses a key that is already there, so the same DataTable
            // instance cannot be passed to Set twice.
            dt.ExtendedProperties.Add(ADDED, DateTime.Now);
            dt.ExtendedProperties.Add(ACTION, actionToRunBeforeShowingTable);
            // Each Set also triggers a pruning pass, which means stale tables are dropped only
            // when new ones arrive.
            RemoveOldTables();
        }

        /// <summary>
        /// Removes tables that were added more than six hours ago, to save memory.
        /// </summary>
        public void RemoveOldTables()
        {
            lock (_lock)
            {
                try
                {
                    foreach (var v in _tables.Keys)
                    {
                        var val = _tables[v].ExtendedProperties[ADDED];
                        if (val is DateTime)
                        {
                            var dt = (DateTime) val;

                            // Uses local time on both sides: a table added at 09:00 and checked at
                            // 15:30 is 6.5 hours old and gets removed.
                            if ((DateTime.Now - dt).TotalHours > 6)
                            {
                                _tables.Remove(v);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    //dont care.
                }
            }
        }
    }
}
