/*
 * Produces load-script text for Salesforce selections. BuildWithGeneratedLoad first normalizes the
 * query and then takes one of three routes. A bulk-mode script that already starts with LOAD is
 * returned as is. A QDL request gets a LOAD header built from the first selection's fields.
 * Otherwise the text is split on semicolons, a helper is logged in, and each statement goes
 * through BuildWithLoad. BuildWithLoad checks the statement against the plain-query and bulk
 * rules, then emits either one flat LOAD or a master table followed by flattened LOAD statements
 * for nested data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SFDC.Core;
using Garvovex.Connectors.SFDC.DataContracts;
using Garvovex.Connectors.SFDC.Logging;
using Garvovex.Connectors.SFDC.Utilities;

namespace Garvovex.Connectors.SFDC.Services
{
    public class SfdcQueryBuilderService : DefaultQueryBuilderService
    {
        /// <summary>
        /// Used to build an SfdcHelper for each non-QDL generation.
        /// </summary>
        private IOAuthHelper _oauthService;

        public SfdcQueryBuilderService(IOAuthHelper oauthService)
        {
            _oauthService = oauthService;
        }

        public override string BuildWithGeneratedLoad(IConnectionProperties connectionProperties, SourceInfoMetadata sourceInfoMetadata,
                                                      IEnumerable<GenerateScriptSelectionInfo> generateScriptSelectionInfoList,
                                                      string queryString, IList<QueryBuilderInfo> queryBuilderInfoList,
                                                      bool forQDL)
        {
            var sfdcConnectionProp = (SFDCConnectionProperties)connectionProperties;

            // Escaping runs first. Then surrounding whitespace and every leading and trailing
            // semicolon are removed, so " SELECT Id FROM Account;; " becomes "SELECT Id FROM
            // Account". Each route below adds one closing semicolon back.
            queryString = EscapeSingleQuote(queryString);
            queryString = queryString.Trim().Trim(';');

            // The null-conditional makes a missing plainQueriesOnly property count as off. Only
            // "1" or "true" turn it on.
            var flag = sfdcConnectionProp.GetConnectionProperty("plainQueriesOnly")?.Value;
            var plainQueriesOnly = flag == "1" || flag == "true";

            // In bulk mode, a script already starting with LOAD (checked case-insensitively) is
            // returned with one semicolon, without parsing or login.
            if (sfdcConnectionProp.GetConnectionProperty("mode").Value == "BULK" && queryString.ToUpperInvariant().StartsWith("LOAD"))
            {
                return string.Format("{0};", queryString);
            }
            // Bulk mode forces the plain form for both the QDL route and BuildWithLoad.
            if (sfdcConnectionProp.GetConnectionProperty("mode").Value == "BULK")
            {
                plainQueriesOnly = true;
            }

            if (forQDL)
            {
                // Only the first selection is used, and First throws if the list is empty.
                var selectedFieldsInfo = generateScriptSelectionInfoList.First().SelectedFieldsInfo;
                var tableInfo = generateScriptSelectionInfoList.First().TableInfo;
                var loadScript = "LOAD ";

                // The plain form writes each line as "Name as Alias". The other form prefixes the
                // table name, as in "Account.Name as Alias". A missing alias falls back to the
                // field name.
                if (plainQueriesOnly)
                {
                    loadScript += string.Join(", \n", selectedFieldsInfo.SelectedFieldFullNames
                        .Select(field => string.Format("\t{0} as {1}", field.FieldName, string.IsNullOrEmpty(field.UserAlias) ? field.FieldName : field.UserAlias)));
                }
                else
                {
                    loadScript += string.Join(", \n", selectedFieldsInfo.SelectedFieldFullNames
                        .Select(field => string.Format("\t{0}.{1} as {2}", tableInfo.TableName, field.FieldName, string.IsNullOrEmpty(field.UserAlias) ? field.FieldName : field.UserAlias)));
                }
                loadScript += ";\n\n";

                return loadScript + queryString + ";";
            }
            else
            {
                // Maps each table name to a map of display names to aliases, and is consumed when
                // the data record is built. Only aliases that are non-blank and differ from the
                // display name are stored. Dictionary.Add throws on a repeated table name or
                // display name, and this loop runs outside the try below, so such an error is not
                // rewrapped.
                Dictionary<string, Dictionary<string, string>> aliasDictionary = new Dictionary<string, Dictionary<string, string>>();

                if (queryBuilderInfoList != null)
                {
                    foreach (var selectedTable in queryBuilderInfoList)
                    {
                        var fieldToAdd = new Dictionary<string, string>();
                        aliasDictionary.Add(selectedTable.TableName, fieldToAdd);

                        foreach (var field in selectedTable.Fields)
                        {
                            if (!string.IsNullOrWhiteSpace(field.AliasName) && field.DisplayName != field.AliasName)
                                fieldToAdd.Add(field.DisplayName, field.AliasName);
                        }
                    }
                }

                // Each piece becomes its own statement. Pieces that are empty or hold only newline
                // sequences are skipped in the loop below.
                var queries = queryString.Split(';');
                try
                {
                    // The helper here gets a null engine context.
                    var _helper = new SfdcHelper(sfdcConnectionProp, _oauthService, null);
                    SFDCLogger.Debug("SfdcQueryBuilderService: helper created");

                    var loginPrams = new LoginParameters(sfdcConnectionProp);
                    SFDCLogger.Debug("SfdcQueryBuilderService: loginPrams created");

                    _helper.ProxySettings = new ProxySettings(sfdcConnectionProp);
                    SFDCLogger.Debug("SfdcQueryBuilderService: Proxy settings  created");

                    var result = new System.Text.StringBuilder();
                    SFDCLogger.Debug("SfdcQueryBuilderService: StringBuilder created");

                    // Login needs a user id, password and URL; a null token is allowed and formats
                    // as empty. Missing credentials throw, and the catch below rewraps that like
                    // any other failure.
                    if (loginPrams.UserId != null && loginPrams.Password != null && loginPrams.Url != null)
                    {
                        SFDCLogger.Debug("SfdcQueryBuilderService: trying to login");
                        _helper.Login(loginPrams.UserId, string.Format("{0}{1}", loginPrams.Password, loginPrams.Token), loginPrams.Url);
                        SFDCLogger.Debug("SfdcQueryBuilderService: logged in");

                        SFDCLogger.Debug("SfdcQueryBuilderService: looping through query strings");
                        for (int i = 0; i < queries.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(queries[i]) && !string.IsNullOrEmpty(queries[i].Replace(Environment.NewLine, string.Empty)))
                            {
                                SFDCLogger.Debug(string.Format("SfdcQueryBuilderService: queryString{0}:{1}", i, queries[i]));
                                // An empty line follows each built statement to separate the
                                // statements in the output.
                                result.AppendLine(BuildWithLoad(sfdcConnectionProp, queries[i], _helper, aliasDictionary, plainQueriesOnly));
                                result.AppendLine();
                            }
                        }
                        return result.ToString();
                    }
                    else
                        throw new Exception(LocalizationResources.CustomSelectEditController_Validate_Credentials_are_missed);
                }
                catch (Exception ex)
                {
                    // Every failure in the try, including parse and login errors, becomes a plain
                    // Exception. Only the original message is kept, inside the localized
                    // validation text.
                    throw new Exception(string.Format(LocalizationResources.SfdcQueryBuilderService_LoadGeneration_Validation_Error, ex.Message));
                }
            }
        }

        public override bool GeneratesCustomLoadStatement(IConnectionProperties connectionProperties)
        {
            return true;
        }

        public override bool IncludeLoadStatementDefault(IConnectionProperties connectionProperties)
        {
            // Bulk connections include the LOAD statement by default; SOAP connections do not.
            return connectionProperties.GetConnectionProperty("mode").Value == "BULK";
        }

        public override bool ShowIncludeLoadStatement(IConnectionProperties connectionProperties)
        {
            // The include-load-statement option is shown only for bulk connections.
            return connectionProperties.GetConnectionProperty("mode").Value == "BULK";
        }


        /// <summary>
        /// In plain or bulk form, the output is one LOAD over the record's top-level fields
        /// followed by the statement as passed in. In nested form, the statement is wrapped in a
        /// SalesforceConnectorMaster table, the flattened LOAD statements are appended, and the
        /// master table is dropped at the end.
        /// </summary>
        private string BuildWithLoad(IConnectionProperties connectionProperties, string queryString,
                                     SfdcHelper helper, Dictionary<string, Dictionary<string, string>> aliasDictionary, bool plainQueriesOnly)
        {
            var queryParser = new SfdcQueryParser(queryString);
            var parserResult = queryParser.Parse();
            var query = queryParser.Query;
            var useBulk = connectionProperties.GetConnectionProperty("mode").Value == "BULK";

            // In SOAP mode with plainQueriesOnly set, any subquery or parent-field reference is
            // rejected before the data record is built.
            if (!useBulk & plainQueriesOnly)
            {
                if (parserResult.ParentToChildQueries.Count > 0 || parserResult.ChildToParentFieldsCount > 0)
                {
                    throw new Exception(LocalizationResources.SfdcQueryBuilderService_BuildWithLoad_Query_contains_relations__but__Plain_queries_only__option_is_set);
                }
            }

            //convert dates
            if (connectionProperties.GetConnectionProperty("convertSQLdates").Value == "1")
            {
                // Runs only when the value is exactly "1".
                query = Utilities.Utilities.ReplaceDates(query);
            }

            if (parserResult.ParentToChildQueries.Count == 0) //we can handle these only via the non-bulk dynamic loads - so we skip processing them
            {
                query = Utilities.Utilities.ProcessStarField(parserResult, query, helper);
            }

            var gridRecord = Utilities.Utilities.DataRecordFromParserResult(helper, parserResult, null, aliasDictionary);

            //plain queries only we want a plain load statement
            if (plainQueriesOnly | useBulk)
            {
                // A flat LOAD cannot express nested arrays or objects, so these are rejected.
                // Otherwise the result looks like "LOAD Id, Name;" with a line break between the
                // field names, then a blank line, then "SELECT Id, Name FROM Account;".
                if (gridRecord.NestedArrays.Any() || gridRecord.NestedObjects.Any())
                {
                    throw new Exception(LocalizationResources.SFDCServer_CreateSelectStatement_Validation);
                }

                System.Text.StringBuilder gridStatement = new System.Text.StringBuilder();

                gridStatement.Append("LOAD ");
                gridStatement.Append(string.Join(", \n", gridRecord.NestedFields.Select(f => f.Name)));
                gridStatement.Append(";");
                gridStatement.AppendLine("\n");
                gridStatement.Append(queryString);
                gridStatement.Append(";");
                return gridStatement.ToString();
            }

            if (connectionProperties.GetConnectionProperty("mode").Value == "BULK")
            {
                if (gridRecord.NestedArrays.Any() || gridRecord.NestedObjects.Any())
                {
                    throw new Exception(LocalizationResources.SFDCServer_CreateSelectStatement_Validation);
                }
            }

            // Flatten(true) returns the generated LOAD text for the master and nested tables as
            // its second item.
            var gridStmt = gridRecord.Flatten(true).Item2;

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.AppendLine("//The LOAD Statements below will only work with SOAP (non-Bulk mode) of the Salesforce connection.");
            stringBuilder.AppendLine("SalesforceConnectorMaster:");
            stringBuilder.AppendLine(queryString + ";");
            stringBuilder.AppendLine(gridStmt);
            stringBuilder.AppendLine("");
            stringBuilder.AppendLine("DROP Table SalesforceConnectorMaster;");
            return stringBuilder.ToString();

        }

        /// <summary>
        /// Turns a backslash-escaped quote into the doubled form, so O\'Brien becomes O''Brien.
        /// Other backslashes are left as they are.
        /// </summary>
        private string EscapeSingleQuote(string query)
        {
            query = query.Replace(@"\'", "''");
            return query;
        }

    }
}
