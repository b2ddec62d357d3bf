/*
 * Checks a user-written select script against a live Salesforce connection when the editor's
 * validate command runs, and reports the outcome as a notification instead of changing any
 * property. ExecuteCommand strips leading LOAD statements and passes the rest to the outer
 * Validate. That method builds a helper, logs in once and splits the script on semicolons. It
 * hands each part to the inner Validate, which parses it, checks its rules, rewrites it and runs
 * it. Failures are collected into one message, numbered per part when the script splits into
 * several.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SFDC.Properties.ConnectionAttributes;
using Garvovex.Connectors.SDK.Common.Windows;
using Garvovex.Connectors.SDK.Common.Windows.Select;
using Garvovex.Connectors.SFDC.DataContracts;
using Garvovex.Connectors.SFDC.Core;
using Flattenizer = Garvovex.Connectors.SFDC.Core.Flattenizer;
using System.Runtime.CompilerServices;
using Garvovex.Connectors.SFDC.Utilities;
using Garvovex.Connectors.SDK.Common.OAuth;
using System.Text.RegularExpressions;
using Garvovex.Connectors.SFDC.Properties;

namespace Garvovex.Connectors.SFDC
{
    public class CustomSelectEditController : DefaultEditorController
    {
        /// <summary>
        /// Passed to each SfdcHelper that Validate creates, so login can use the injected OAuth
        /// support.
        /// </summary>
        private IOAuthHelper _oauthService;

        public CustomSelectEditController(IOAuthHelper oauthService)
        {
            _oauthService = oauthService;
        }

        /// <summary>
        /// Only the validate command does any work; the returned list stays empty, so no property
        /// changes, and the result travels through userNotificationInfo, which is null for every
        /// other command.
        /// </summary>
        public override List<PropertyUpdateInfo> ExecuteCommand(string commandId, IExecuteCommandParameters parameters, out IUserNotificationInfo userNotificationInfo)
        {
            List<PropertyUpdateInfo> propertySetToUpdate = new List<PropertyUpdateInfo>();
            userNotificationInfo = null;
            SelectDialogCommandParameters customSelectParams = parameters as SelectDialogCommandParameters;

            if (commandId == PropertyNames.ValidateCommand)
            {   
                SFDCConnectionProperties properties = (SFDCConnectionProperties)customSelectParams.Properties;
                string scriptwitoutLoad = StripLoadStatement(customSelectParams.SelectScript);
                userNotificationInfo = Validate(properties, scriptwitoutLoad);
            }

            return propertySetToUpdate;
        }

        /// <summary>
        /// Repeatedly drops a leading "LOAD " segment through its first semicolon while the
        /// remainder still starts with "LOAD " (case-sensitive), e.g. "LOAD x; SELECT Id FROM
        /// Account" becomes "SELECT Id FROM Account".
        /// </summary>
        private static string StripLoadStatement(string fullStatement)
        {
            string script = fullStatement.Trim();
            while (script.StartsWith("LOAD "))
            {
                // there may be LOAD INLINE and possibly other statements
                // we shall remove the first one only, others will be up to garvovex to deal with
                // assumption is that the 'real' hierarchical SELECT statement follows LOAD [INLINE...];

                int loadTerminatorPosition = script.IndexOf(';');

                // give up if no load terminator or script ends with it
                if (loadTerminatorPosition == -1 || loadTerminatorPosition == script.Length - 1)
                {
                    break;
                }

                // The +1 skips the semicolon itself, and Trim lets the next StartsWith test see
                // the following keyword.
                script = script.Substring(loadTerminatorPosition + 1).Trim();
            }

            return script;
        }

        private UserNotificationInfo Validate(SFDCConnectionProperties properties, string selectScript)
        {
            string separateErrors = "";
            try
            {
                SfdcHelper helper = new SfdcHelper(properties, _oauthService, null);
                string mode = properties.GetConnectionProperty("mode").Value;
                // Bulk mode is chosen when the mode property equals BULK in any letter case, so
                // "bulk" also counts.
                helper.IsBulkMode = (0 == string.Compare(mode, "BULK", StringComparison.InvariantCultureIgnoreCase));

                StringBuilder errMessage = new StringBuilder();
                // Splits on each semicolon lying outside single-quoted literals, with \' treated
                // as escaped, so "SELECT Id FROM A WHERE N = 'a;b'; SELECT Id FROM B" yields two
                // statements plus nothing broken inside 'a;b'.
                string[] scripts = Regex.Split(selectScript, @"(?<=^[^']*(?:'(?:\\'|[^'])*'[^']*)*);(?=(?:[^']*'(?:\\'|[^'])*')*[^']*$)", RegexOptions.Singleline);
                LoginParameters loginSettings = new LoginParameters(properties);
                helper.ProxySettings = new ProxySettings(properties);

                // All three credentials must be non-null; otherwise the thrown exception is caught
                // below and shown as a general error.
                if (loginSettings.UserId != null && loginSettings.Password != null && loginSettings.Url != null)
                {
                    String descriptionLogInToSFDC = LocalizationResources.CustomSelectEditController_Validate_;
                    // Password and token are sent joined, e.g. "pw" and "tk" become "pwtk"; a null
                    // token adds nothing.
                    helper.Login(loginSettings.UserId, string.Format("{0}{1}", loginSettings.Password, loginSettings.Token), loginSettings.Url);
                    for (int i = 0; i < scripts.Length; i++)
                    {
                        try
                        {
                            // Empty parts, such as the one after a trailing semicolon, and parts
                            // starting with LOAD in any case are skipped rather than validated.
                            if (!String.IsNullOrEmpty(scripts[i]) && !scripts[i].Trim().ToUpper().StartsWith("LOAD "))
                            {
                                Validate(properties, helper, scripts[i]);
                            }
                        }
                        catch (Exception e)
                        {
                            // Length includes empty parts, so "SELECT Id FROM A;" counts as two
                            // and its failure is numbered 1; later parts are still tried after one
                            // fails.
                            if (scripts.Length > 1)
                            {
                                separateErrors = String.Format(LocalizationResources.CustomSelectEditController_Validate_Separate, i + 1, e.Message);
                                errMessage.AppendLine(separateErrors);
                            }
                            else
                            {
                                errMessage.AppendLine(String.Format(LocalizationResources.CustomSelectEditController_Validate_, e.Message));
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception(LocalizationResources.CustomSelectEditController_Validate_Credentials_are_missed);
                }
                // Success is reported only when no part added an error line.
                if (errMessage.Length > 0)
                {
                    return new UserNotificationInfo(LocalizationResources.CustomSelectEditController_Validate_Error, errMessage.ToString());
                }
                return new UserNotificationInfo(LocalizationResources.CustomSelectEditController_Validate_Success, LocalizationResources.CustomSelectEditController_Validate_SOQL_query_statement_has_been_validated_);
            }
            catch (Exception e)
            {
                return new UserNotificationInfo(LocalizationResources.CustomSelectEditController_Validate_Error, String.Format(LocalizationResources.CustomSelectEditController_Validate_, e.Message));
            }
        }

        /// <summary>
        /// Runs the same checks and rewrites on one statement before executing it through the
        /// logged-in helper; any rule violation or query failure is thrown for the caller to
        /// collect.
        /// </summary>
        private void Validate(ConnectionProperties properties, SfdcHelper helper, string selectScript)
        {
            SfdcQueryParser qParser = new SfdcQueryParser(selectScript);
            SfdcQueryParserResult parseResult = qParser.Parse();
            string modifiedSQL = qParser.Query;

            if (properties.GetBoolValue("convertSQLdates", false))
            {
                modifiedSQL = Utilities.Utilities.ReplaceDates(modifiedSQL);
            }

            string plainOnly = properties.GetConnectionProperty("plainQueriesOnly").Value;
            // Only the exact strings "1" or "true" enable plain-only queries; "True" does not.
            bool plainOnlyQueries = plainOnly == "1" || plainOnly == "true";
            // Outside bulk mode, plain-only rejects any parent-to-child subquery or
            // child-to-parent field.
            if (!helper.IsBulkMode & plainOnlyQueries)
            {
                if (parseResult.ParentToChildQueries.Count > 0 || parseResult.ChildToParentFieldsCount > 0)
                {
                    throw new Exception(LocalizationResources.SfdcQueryBuilderService_BuildWithLoad_Query_contains_relations__but__Plain_queries_only__option_is_set);
                }
            }
            // Star expansion is applied only when the query has no parent-to-child subqueries.
            if(parseResult.ParentToChildQueries.Count == 0)
            {
                modifiedSQL = Utilities.Utilities.ProcessStarField(parseResult, modifiedSQL, helper);
            }

            Flattenizer.DataRecord ds = Utilities.Utilities.DataRecordFromParserResult(helper, parseResult, null, null);

            // This test is case-sensitive, unlike the one that set IsBulkMode; a bulk query whose
            // record shape has nested arrays or objects is rejected.
            if (properties.GetConnectionProperty("mode").Value == "BULK")
            {
                if (ds.NestedArrays.Any() || ds.NestedObjects.Any())
                {
                    throw new Exception(LocalizationResources.SFDCServer_CreateSelectStatement_Validation);
                }
            }

            // Executed last, so the server sees the rewritten text only after every check has
            // passed.
            helper.Query(modifiedSQL);
        }
    }
}
