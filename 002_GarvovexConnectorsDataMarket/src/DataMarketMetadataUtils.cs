/*
 * Supplies fixed metadata that ignores every argument: no databases, no owners, one table named
 * Table1, and two string fields, Field1 and Field2, for any table. Each call returns a new list,
 * so callers may change it freely. GetMetadata runs a delegate on a fresh plain object and turns
 * an exception into a false result with its message.
 */
using System;
using System.Collections.Generic;
using Garvovex.Connectors.Common.DataContracts;

namespace Garvovex.Connectors.DataMarket
{
    public class DataMarketMetadataUtils
    {
        public static IEnumerable<string> GetDatabases(string connectionString, string connectionType)
        {
            IList<string> result = new List<string>();
            return result;
        }

        public static IEnumerable<string> GetOwners(string connectionString, string connectionType, string databaseName)
        {
            IList<string> result = new List<string>();
            return result;
        }

        public static IEnumerable<TableInfo> GetTables(string connectionString, string connectionType, string databaseName, string ownerName)
        {
            IList<TableInfo> result = new List<TableInfo>();
            // TableInfo gets null as its second argument, and the same table is returned whatever
            // database or owner is named.
            result.Add(new TableInfo("Table1", null));

            return result;
        }

        public static IEnumerable<FieldInfo> GetFields(string connectionString, string connectionType, string databaseName, string ownerName, string tableName)
        {
            IList<FieldInfo> result = new List<FieldInfo>();
            result.Add(new FieldInfo("Field1", "string", null, null));
            result.Add(new FieldInfo("Field2", "string", null, null));

            return result;
        }

        private static void AddItem(IList<string> result, NameValuePair entry)
        {
            result.Add(entry.Name);
        }

        private static bool GetMetadata(string connectionString, Action<object> metadataActionDelegate, out string message)
        {
            bool result = false;
            message = string.Empty;
            try
            {
                object c = new object();
                metadataActionDelegate(c);
                result = true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return result;
        }
    }
}
