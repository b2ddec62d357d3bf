/*
 * Serves table and field metadata from JSON files in a GeneratedMetadata folder beside the
 * executing assembly, one file per source and table, named
 * "{sourceId}_{tableName}_TableProperties.txt". GetTableInfo reads every matching file on each
 * call, applies the source's property defaults from QwcTableParameterDefaults and sorts the tables
 * by SortOrder; GetTables and GetFields build on its result. The whitelist checks look at files
 * too: a source passes when a source config file sits beside the assembly, and a table passes when
 * its properties file exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.WebPackage.QWC;
using FieldInfo = Garvovex.Connectors.SDK.Common.DataContracts.FieldInfo;

namespace Garvovex.Connectors.WebPackage
{
    public static class WebPackageMetadataUtils
    {
        public static IEnumerable<string> GetDatabases(string connectionString, string connectionType)
        {
			// Databases are not supported (are not used by a connector)
			return new List<string>();
        }

        public static IEnumerable<string> GetOwners(string connectionString, string connectionType, string databaseName)
        {
			// Owners are not supported (are not used by a connector)
			return new List<string>();
		}

        /// <summary>
        /// Excludes tables that TableHelper classifies as raw or as connection-check tables; the
        /// source ID comes from the "sourceType" connection property.
        /// </summary>
        public static IEnumerable<TableInfo> GetTables(IConnectionProperties connectionProperties)
        {
			// Filter out tables that are not displayable in the UI.
			return GetTableInfo(connectionProperties.GetConnectionProperty("sourceType").Value).Where(tbl => !TableHelper.IsRawTable(tbl) && !TableHelper.IsConnectionCheckTable(tbl));
		}

        public static IEnumerable<HierarchicalTableInfo> GetTableHierarchy(string connectionString, string connectionType, string key, out bool completeHierarchyLoad)
        {
			// Tables are not hierarchical in this implementation
			completeHierarchyLoad = false;
			return new List<HierarchicalTableInfo>();
		}

        /// <summary>
        /// Matches tableName exactly, including case; an empty list is returned when the connection
        /// has no "sourceType" value.
        /// </summary>
        public static IEnumerable<FieldInfo> GetFields(IConnectionProperties connectionProperties, string connectionString, string connectionType, string databaseName, string ownerName, string tableName)
        {
			IList<FieldInfo> fields = new List<FieldInfo>();
			var connector = connectionProperties.GetConnectionProperty("sourceType");
			if (connector != null && connector.Value != null)
			{
				var tables = GetTableInfo(connector.Value);
				fields = tables.FirstOrDefault(x => x.TableName == tableName).Fields.ToList();
				return fields;
			}

			return fields;
		}

        private static string GetConnectorFolder()
        {
			return new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
        }

        private static string GetGeneratedMetadataFolder()
        {
			return Path.Combine(GetConnectorFolder(), @"GeneratedMetadata");
		}

		// "sourceId" should be "File_FacebookFanPagesConnector" etc.
		public static IList<TableInfo> GetTableInfo(string sourceId)
        {
			var allTableInfo = new List<TableInfo>();

			// Matches files whose names start with the source ID followed by an underscore and end
			// with "_TableProperties.txt".
			var pattern = sourceId + "_*_TableProperties.txt";
			var files = Directory.GetFiles(GetGeneratedMetadataFolder(), pattern);
			
			foreach(var file in files)
            {
				var tableInfo = JsonUtils.ParseJson<TableInfo>(File.ReadAllText(file));
				allTableInfo.Add(tableInfo);
			}

			// Defaults are applied to freshly parsed objects on each call, so the date
			// placeholders always reflect the day of the call.
			allTableInfo.ForEach(ti =>
			{
				QwcTableParameterDefaults.PopulateDefaults(sourceId, ti.TableName, ti.PropertiesList);
			});

			return allTableInfo.OrderBy(a => a.SortOrder).ToList();
        }

		public static void ThrowExceptionIfSourceNotWhitelisted(string sourceId)
		{
			if (String.IsNullOrEmpty(sourceId))
			{
				throw new QwcException("No source specified.");
			}

			// Replace removes every occurrence of "Connector": "MailChimpConnectorV2" becomes
			// "MailChimpV2", so the files checked are "Source_MailChimpV2.qliksourceconfig" and
			// "Source_File_MailChimpV2.qliksourceconfig".
			var sourceIdWithoutConnector = sourceId.Replace("Connector", "");
			var fileNames = new string[] { $"Source_{sourceIdWithoutConnector}.qliksourceconfig", $"Source_File_{sourceIdWithoutConnector}.qliksourceconfig" };
			var folder = GetConnectorFolder();
			if (!fileNames.Any(f => File.Exists(Path.Combine(folder, f))))
			{
				throw new QwcException($"Source '{sourceId}' not found.");
			}
		}

		public static void ThrowExceptionIfNotWhitelisted(string sourceId, string tableName)
		{
			// The source check runs first, so an unknown source reports "not found" rather than an
			// unsupported table.
			ThrowExceptionIfSourceNotWhitelisted(sourceId);

			var tablePropertyfile = Path.Combine(GetGeneratedMetadataFolder(), $"{sourceId}_{tableName}_TableProperties.txt");
			if (!File.Exists(tablePropertyfile))
			{
				ThrowUnsupportedTableException(sourceId, tableName);
			}
		}

		public static void ThrowUnsupportedTableException(string sourceId, string tableName)
		{
			throw new QwcException($"Unsupported table '{tableName}' for source '{sourceId}'.");
		}
	}
}
