/*
 * Builds ODBC load and preview scripts on top of the base query builder. It can inject a row-limit
 * clause by regex replacement and prepend a USE ROLE statement. The row count travels through
 * sourceInfoMetadata.CustomData: BuildForPreview stores it under a fixed key, and
 * AddRowsRestriction reads it back. BuildQueryDescriptorScript therefore applies a limit only if
 * an earlier preview call stored one in that shared dictionary.
 */
using System;
using System.Collections.Generic;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using System.Linq;
using System.Text.RegularExpressions;

namespace Garvovex.Connectors.Odbc.Services
{
    public class OdbcQueryBuilderService : DefaultQueryBuilderService
    {
        /// <summary>
        /// Key under which the requested row count is kept in CustomData between calls.
        /// </summary>
        private const string rowsLimitKeyword = "_RowsLimit_";
        
        public override string Build(SourceInfoMetadata sourceInfoMetadata, TableInfo tableInfo, SelectedFieldsInfo selectedFieldsInfo, IEnumerable<string> objectQualifiers = null, bool forQDL = false, bool includeTableLabel = true, IConnectionProperties connectionProperties = null, string connectionName = null)
        {
            // BuildForPreview runs with its default rowsToLoad of -1, so load scripts never get a
            // row limit; for table Orders the result is "[Orders]:", a newline, then the select
            // followed by ";".
            var query = string.Format("{0};", BuildForPreview(sourceInfoMetadata, tableInfo, selectedFieldsInfo, objectQualifiers));
            if (includeTableLabel)
            {
                query = $"[{tableInfo.TableName}]:{Environment.NewLine}{query}";
            }

            return query;
        }

        public override string BuildForPreview(SourceInfoMetadata sourceInfoMetadata, TableInfo tableInfo, SelectedFieldsInfo selectedFieldsInfo, IEnumerable<string> objectQualifiers = null, int rowsToLoad = -1)
        {
            var fullQuery = base.BuildForPreview(sourceInfoMetadata, tableInfo, selectedFieldsInfo, objectQualifiers);
            // -1 means no limit, and CustomData is left untouched in that case.
            if (rowsToLoad == -1)
            {
                return fullQuery;
            }
            var customData = sourceInfoMetadata.CustomData;
            // An existing value is not overwritten, so the first stored count stays in effect for
            // later calls that pass a different count.
            if (!customData.ContainsKey(rowsLimitKeyword))
            {
                customData.Add(rowsLimitKeyword, rowsToLoad.ToString());
            } 

            return AddRowsRestriction(fullQuery, sourceInfoMetadata.CustomData);
        }

        private static string AddRowsRestriction(string selectScript, Dictionary<string,string> customData)
        {
            // A missing key leaves rowsValue null, TryParse fails, and the script is returned
            // unchanged.
            customData.TryGetValue(rowsLimitKeyword, out string rowsValue);
            if (int.TryParse(rowsValue, out int rowsToLoad))
            {
                // Do select query restriction if needed
                var rowsLimitMetadata = OdbcConnectorMetadataHelper.GetRowsLimitKeyword(customData);
                if (string.IsNullOrWhiteSpace(rowsLimitMetadata.Key) || rowsToLoad == -1)
                {
                    return selectScript;
                }
                // The metadata Value is a format template and the Key is a regex; with rowsToLoad
                // 100, "{0}" in the template becomes "100".
                var rowLimitReplace = string.Format(rowsLimitMetadata.Value, rowsToLoad);

                // Every match is replaced, case-insensitively, and Singleline lets "." span line
                // breaks in multi-line scripts.
                var rows = Regex.Replace(selectScript, rowsLimitMetadata.Key, rowLimitReplace,
                    RegexOptions.IgnoreCase | RegexOptions.Singleline);

                return rows;
            }

            return selectScript;
        }

        public override string BuildQueryDescriptorScript(SourceInfoMetadata sourceInfoMetadata, TableInfo tableInfo, GetFieldMetadataParameters parameters)
        {
            var fullQuery = base.BuildQueryDescriptorScript(sourceInfoMetadata, tableInfo, parameters);

            return AddRowsRestriction(fullQuery, sourceInfoMetadata.CustomData);
        }

        public override string OverridePropertiesForScript(string query, IConnectionProperties connectionProperties, IList<Property> selectParameters)
        {
            var driver = connectionProperties.GetStringPropertyValue("driver", string.Empty);
            var connectionRole = connectionProperties.GetStringPropertyValue("role", string.Empty);
            var selectRole = selectParameters.FirstOrDefault(param => param.Name == "role")?.Value;

            // The driver comparison is exact and case-sensitive, and the role is prepended only
            // when one was selected and it differs from the connection's own role.
            if (driver == "snowflake" && !string.IsNullOrEmpty(selectRole) && connectionRole != selectRole)
            {
                query = AppendRoleStatement(query, selectRole);
            }

            return query;
        }

        /// <summary>
        /// Append USE ROLE statement
        /// </summary>
        private string AppendRoleStatement(string query, string role)
        {
            // For role ANALYST the result is "SQL USE ROLE ANALYST;", a blank line, then the
            // original query.
            return $"SQL USE ROLE {role};{Environment.NewLine}{Environment.NewLine}{query}";
        }
    }
}
