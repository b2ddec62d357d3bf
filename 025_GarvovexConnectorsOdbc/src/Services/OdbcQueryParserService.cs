/*
 * Checks a script query against keywords and regex patterns taken from per-connection custom
 * metadata, then wraps it in an ODBC query descriptor. The descriptor is marked to skip loading
 * when the query ends with a marker suffix or matches a non-select pattern. If the connection is
 * not already open, it is opened for the duration of the call and closed afterwards.
 */
using System;
using Garvovex.Connectors.Odbc.Logging;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Services;
using GarvovexView.Qvx.QvxLibrary;
using System.Text.RegularExpressions;
using System.Linq;

namespace Garvovex.Connectors.Odbc.Services
{
    public class OdbcQueryParserService : IQueryParserService
    {
        private readonly IConnectorConfiguration _configuration;
        private readonly IConnectorMetadataService _connectorMetadataService;
        /// <summary>
        /// Case-insensitive suffix that marks a query to be executed without loading rows.
        /// </summary>
        private static readonly string SkipLoadingKeyword = "!EXECUTE_NON_SELECT_QUERY";

        public OdbcQueryParserService(IConnectorConfiguration configuration, IConnectorMetadataService connectorMetadataService)
        {
            _configuration = configuration;
            _connectorMetadataService = connectorMetadataService;
        }

        public SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query, EngineCallContext callContext, GetTableMetadataParameters tableMetadataParameters)
        {
            var customMetadata = OdbcConnectorMetadataHelper.GetCustomMetadata(_connectorMetadataService, sourceConnection.ConnectionProperties.SetKey);
            var supportedQueryKeywords = OdbcConnectorMetadataHelper.GetSupportedQueryKeywords(customMetadata);
            var supportedNonSelectQueryFormats = OdbcConnectorMetadataHelper.GetSupportedNonSelectQueryFormats(customMetadata);
            // True only when the property exists and parses as true.
            var allowNonSelectQueries =
                bool.TryParse(sourceConnection.ConnectionProperties.GetConnectionProperty("allowNonSelectQueries")?.Value,
                    out bool allowAll) && allowAll;
            // An empty trim-character array makes TrimStart remove leading whitespace; this result
            // also drives SkipLoading further down.
            var allowPatternNonSelectQueries = supportedNonSelectQueryFormats.Any(qf => IsQuerySupported(query.TrimStart(Array.Empty<char>()), qf));
            
            // Either the global configuration or the connection property turns off the keyword
            // check.
            if (!_configuration.AllowNonselectQueries && !allowNonSelectQueries)
            {
                var queryTrimStart = query.TrimStart(Array.Empty<char>());
                // The prefix match ignores case, so if the keywords include "SELECT", the query "
                // select * from t" passes.
                if (!supportedQueryKeywords.Any(kw =>
                        queryTrimStart.StartsWith(kw, StringComparison.InvariantCultureIgnoreCase)) &&
                    !allowPatternNonSelectQueries)
                {
                    throw new Exception(LocalizableResources.OdbcQueryParserService_Parse_Executing_non_SELECT_queries_is_disabled);
                }
            }

            var connect = false;
            // The flag records whether this call opened the connection, so the finally block
            // closes only a connection opened here.
            if (!sourceConnection.IsConnected)
            {
                sourceConnection.Connect(callContext);
                connect = true;
            }

            try
            {
                if (query.TrimEnd(Array.Empty<char>()).EndsWith(OdbcQueryParserService.SkipLoadingKeyword,
                        StringComparison.InvariantCultureIgnoreCase))
                {
                    // The marker and everything after it are cut off; "DELETE FROM t
                    // !EXECUTE_NON_SELECT_QUERY" becomes "DELETE FROM t ".
                    var idx = query.LastIndexOf(OdbcQueryParserService.SkipLoadingKeyword,
                        StringComparison.InvariantCultureIgnoreCase);
                    var qd = OdbcSourceQueryDescriptor.Create(query.Substring(0, idx));
                    qd.SkipLoading = true;

                    return qd;
                }
                else
                {
                    var qd = OdbcSourceQueryDescriptor.Create(query);
                    if (allowPatternNonSelectQueries)
                    {
                        qd.SkipLoading = true;
                    }
                    
                    return qd;
                }
            }
            catch (Exception e)
            {
                ODBCLogger.Error("Unable to parse query", callContext, e);
                // Failures inside the try are logged with the original exception, then replaced by
                // a localized message; the earlier permission exception is thrown before the try
                // and is not wrapped.
                throw new Exception(LocalizableResources.OdbcQueryParserService_Parse_Unable_to_get_column_info_make_sure);
            }
            finally
            {
                if (connect)
                {
                    sourceConnection.Close();
                }
            }
        }

        private bool IsQuerySupported(string query, string queryFormat)
        {
            // Without anchors in the pattern, IsMatch succeeds on a match anywhere in the query.
            var regexFormat = new Regex(queryFormat, RegexOptions.IgnoreCase);

            return regexFormat.IsMatch(query);
        }
    }
}
