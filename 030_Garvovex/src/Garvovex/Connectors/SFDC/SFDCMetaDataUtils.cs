/*
 * Supplies the database, owner, table and field lists that a metadata browser shows for a
 * Salesforce org. Databases and owners are always empty lists, so tables and fields are the only
 * levels with content. Both go through the SfdcHelper passed in. GetTables also stores the global
 * describe result on the helper's AllObjects, so each call refreshes that shared state. The
 * connection string, type, database and owner arguments are not read by the shown methods.
 */
namespace Garvovex.Connectors.SFDC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Garvovex.Connectors.SDK.Common.DataContracts;
    using Garvovex.Connectors.SFDC.Core;

    public class SFDCMetadataUtils
    {
        /// <summary>
        /// Return a list of databases queryable
        /// </summary>
        public static IEnumerable<string> GetDatabases(string connectionString, string connectionType)
        {
            var result = new List<string>();

            // Salesforce API: no access to a list of DBs
            return result;
        }

        /// <summary>
        /// Return a list of owners queryable
        /// </summary>
        public static IEnumerable<string> GetOwners(string connectionString, string connectionType, string databaseName)
        {
            // Salesforce has no owner level either, so an empty list is returned.
            IList<string> result = new List<string>();
            return result;
        }

        public static IEnumerable<TableInfo> GetTables(string connectionString, string connectionType, string databaseName, string ownerName, SfdcHelper helper)
        {
            IList<TableInfo> result = new List<TableInfo>();

            var global = helper.DescribeGlobal();
            // Cached on the helper so other code using the same helper can reuse the object list
            // without another describe call.
            helper.AllObjects = global;

            var description = global.sobjects;
            // Objects not flagged queryable are skipped, so they never appear as tables.
            description.ToList().Where(so => so.queryable).ToList().ForEach(so =>
            {
                result.Add(new TableInfo(so.name));
            });

            return result;
        }

        public static IEnumerable<FieldInfo> GetFields(string connectionString, string connectionType, string databaseName, string ownerName, string tableName, SfdcHelper helper)
        {
            IList<FieldInfo> result = new List<FieldInfo>();

            helper.DescribeSObject(tableName).fields.ToList().ForEach(f =>
            {
                // The field name fills both the first and last FieldInfo arguments; the Salesforce
                // field type is passed as its enum text.
                result.Add(new FieldInfo(f.name, tableName, f.type.ToString(), f.name));
            });

            return result;
        }

        private static void AddItem(IList<string> result, NameValuePair entry)
        {
            result.Add(entry.Name);
        }

        /// <summary>
        /// Runs the delegate on a new plain object and returns true if it completes, or false with
        /// the exception message in message if it throws.
        /// </summary>
        private static bool GetMetadata(string connectionString, Action<object> metadataActionDelegate, out string message)
        {
            object connection = new object();
            var connected = false;
            message = string.Empty;
            try
            {
                metadataActionDelegate(connection);
                connected = true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return connected;
        }
    }
}
