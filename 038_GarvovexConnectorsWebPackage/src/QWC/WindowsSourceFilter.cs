/*
 * Decides which sources and tables are exposed and which appear in add data, using two static
 * tables. The first holds special cases that delegate to their own ISpecialTableFilter. The second
 * is a whitelist mapping a source id to its allowed table names and their CustomMetadata. Each
 * public method checks its arguments, asks the special case first and the whitelist second, and
 * allows when either says yes. The dictionaries use the default comparer, so source ids and table
 * names must match case exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class WindowsSourceFilter : ISourceFilter
    {
        /// <summary>
        /// Decisions for the reference connector come from ReferenceConnectorTableFilter, not from
        /// table names listed here.
        /// </summary>
        private static readonly Dictionary<string, ISpecialTableFilter> SpecialCases = new Dictionary<string, ISpecialTableFilter>() {
            { "ReferenceConnector", new ReferenceConnectorTableFilter() }
        };
        /// <summary>
        /// To add a table, list its name under its source with the metadata that decides add-data
        /// inclusion.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, CustomMetadata>> WHITELISTED_TABLE_NAMES = new Dictionary<string, Dictionary<string, CustomMetadata>>() {
            {
                "GoogleDriveConnector", new Dictionary<string, CustomMetadata>()
                {
                    { "CanAuthenticate", CustomMetadata.None },
                    { "GetSheetInformation", CustomMetadata.None },
                    { "GetSheetValues", CustomMetadata.None },
                    { "ListFilePermissions", CustomMetadata.None },
                    { "ListFileRevisions", CustomMetadata.None },
                    { "ListFiles", CustomMetadata.None },
                    { "ListSharedDrives", CustomMetadata.None },
                    { "ListSpreadsheets", CustomMetadata.None },
                    { "ListWorksheets", CustomMetadata.None },
                }
            },
        };

        public bool Allow(string sourceId)
        {
            CheckArgs(sourceId);
            // A source is allowed if it has either a special case or a whitelist entry, even if
            // none of its tables would pass.
            return SpecialCases.ContainsKey(sourceId) || WHITELISTED_TABLE_NAMES.ContainsKey(sourceId);
        }

        public bool Allow(string sourceId, string tableName)
        {
            CheckArgs(sourceId, tableName);
            // For example, ("GoogleDriveConnector", "ListFiles") is allowed, while "listfiles" is
            // not, because the lookup is case-sensitive.
            return AllowSpecialCaseTable(sourceId, tableName) || AllowTable(sourceId, tableName);
        }

        private bool AllowSpecialCaseTable(string sourceId, string tableName)
        {
            return SpecialCases.ContainsKey(sourceId) && SpecialCases[sourceId].Allow(tableName);
        }

        private bool AllowTable(string sourceId, string tableName)
        {
            return WHITELISTED_TABLE_NAMES.ContainsKey(sourceId) && WHITELISTED_TABLE_NAMES[sourceId].ContainsKey(tableName);
        }

        public bool IncludeInAddData(string sourceId)
        {
            CheckArgs(sourceId);
            return SpecialCaseIncludeSourceInAddData(sourceId) || IncludeSourceInAddData(sourceId);
        }

        private bool SpecialCaseIncludeSourceInAddData(string sourceId)
        {
            return SpecialCases.ContainsKey(sourceId) && SpecialCases[sourceId].IncludeInAddData();
        }

        private bool IncludeSourceInAddData(string sourceId)
        {
            if (WHITELISTED_TABLE_NAMES.ContainsKey(sourceId))
            {
                // The source is included when at least one of its tables is included. An empty
                // table map gives false.
                return WHITELISTED_TABLE_NAMES[sourceId].Values.Any(v => v.IncludeInAddData);
            }
            return false;
        }

        public bool IncludeInAddData(string sourceId, string tableName)
        {
            CheckArgs(sourceId, tableName);
            return SpecialCaseIncludeTableInAddData(sourceId, tableName) || IncludeTableInAddData(sourceId, tableName);
        }

        private bool SpecialCaseIncludeTableInAddData(string sourceId, string tableName)
        {
            return SpecialCases.ContainsKey(sourceId) && SpecialCases[sourceId].IncludeInAddData(tableName);
        }

        private bool IncludeTableInAddData(string sourceId, string tableName)
        {
            // All three checks are needed, since indexing a missing source or table would throw
            // KeyNotFoundException.
            return WHITELISTED_TABLE_NAMES.ContainsKey(sourceId) && WHITELISTED_TABLE_NAMES[sourceId].ContainsKey(tableName) && WHITELISTED_TABLE_NAMES[sourceId][tableName].IncludeInAddData;
        }

        private static void CheckArgs(string sourceId)
        {
            if (string.IsNullOrEmpty(sourceId))
                throw new ArgumentException("sourceId cannot be null or empty!");
        }

        private static void CheckArgs(string sourceId, string tableName)
        {
            CheckArgs(sourceId);
            // The source is checked first, so an empty sourceId is the error reported even when
            // tableName is empty too.
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentException("tableName cannot be null or empty!");
        }
    }
}
