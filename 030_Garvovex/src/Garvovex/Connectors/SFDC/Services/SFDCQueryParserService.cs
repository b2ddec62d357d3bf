/*
 * Turns a user's query into a single-table descriptor listing the column names and types the load
 * will produce. It connects if needed, converts the statement, and parses it. It then expands star
 * fields for queries without parent-to-child subqueries. Next, it builds a data record from the
 * parse result through the connection's SfdcHelper and flattens the first row to read each field's
 * name and type. Any failure inside the try is reported as a bad-query connect-and-select error.
 */
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SFDC.Core;
using Garvovex.Connectors.SFDC.DataContracts;
using Garvovex.Connectors.SFDC.Utilities;
using GarvovexView.Qvx.QvxLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SFDC.Core.Flattenizer;
using Garvovex.Connectors.SFDC.Logging;

namespace Garvovex.Connectors.SFDC.Services
{
    public class SFDCQueryParserService : IQueryParserService
    {
        public SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query, EngineCallContext callContext, GetTableMetadataParameters tableMetadataParameters)
        {
            // Connecting happens before the try, so a connection failure surfaces as thrown rather
            // than as a bad-query error.
            if (!sourceConnection.IsConnected)
            {
                sourceConnection.Connect(callContext);
            }

            try
            {
                // Read once here, then handed to GetFieldType for every field.
                var booleanAsStrings = sourceConnection.ConnectionProperties.GetConnectionProperty("booleanAsStrings").Value;

                query = Utilities.Utilities.ConvertSfdcToQvSelectStmt(query); 
                var sfdcHelper = sourceConnection.NativeConnection as SfdcHelper;
                // The current call context is pushed into the shared helper before that helper is
                // used for star expansion and record building.
                sfdcHelper?.UpdateEngineCallContext(callContext);
                SfdcQueryParser queryParser = new SfdcQueryParser(query);
                SfdcQueryParserResult parserResult = queryParser.Parse();
                if (parserResult.ParentToChildQueries.Count == 0) //we can handle these only via the non-bulk dynamic loads - so we skip processing them
                {
                    query = Utilities.Utilities.ProcessStarField(parserResult, query, sfdcHelper);
                }
                var dataRecord = Utilities.Utilities.DataRecordFromParserResult(sfdcHelper, parserResult, null, null);

                var fields = new List<FieldInfo>();

                //Plain queries only we want plain data-type
                //plainQueriesOnly has no effect in bulk mode, so skip it then.
                var flag = sourceConnection.ConnectionProperties.GetConnectionProperty("plainQueriesOnly").Value;
                var plainQueriesOnly = flag == "1" || flag == "true";

                // The condition reduces to "bulk mode or plainQueriesOnly". In either case key
                // injection is turned off and only the last dotted segment is kept as the column
                // name, so "Owner.Name" becomes "Name".
                if (sfdcHelper.IsBulkMode || (!sfdcHelper.IsBulkMode && plainQueriesOnly))
                {
                    dataRecord.SetKeyInjectionStrategy(RelationStrategy.DoNotInjectPrimaryAndForeingKeys);
                    foreach (KeyValuePair<FlatFieldIndo, object> field in dataRecord.Flatten().Item1[0])
                    {
                        string fieldType = GetFieldType(field, booleanAsStrings);

                        fields.Add(new FieldInfo(field.Key.Name.Split('.').Last(), parserResult.ObjectName, fieldType));
                    }
                }
                else
                {
                    // Otherwise the full flattened name, including any dotted path, is the column
                    // name.
                    foreach (KeyValuePair<FlatFieldIndo, object> field in dataRecord.Flatten().Item1[0])
                    {
                        string fieldType = GetFieldType(field, booleanAsStrings);

                        fields.Add(new FieldInfo(field.Key.Name, parserResult.ObjectName, fieldType));
                    }

                }

                return SourceQueryDescriptor.CreateSingleTableDescriptor(
                    query, parserResult.ObjectName,
                    fields.ToArray(),
                    new List<string>(),
                    null);
            }
            catch (Exception ex)
            {
                // Only the original message text is kept, formatted into the localized text. The
                // reason BadQuery marks the query itself as the cause.
                throw InvalidConnectAndSelectException.Wrap(new Exception(string.Format(LocalizationResources.SfdcQueryParserService_Parse_Unable_to_get_column_information_of_the_fields_that_are_used_in_the_query, ex.Message)), InvalidConnectAndSelectReason.BadQuery);
            }
        }

        /// <summary>
        /// Fields flagged as generated on the key are always "int", and a field with no type value
        /// is "string". A "boolean" type becomes "boolean-bit" when booleanAsStrings is empty, "0"
        /// or "false"; a setting of "1" leaves it as "boolean". Any other value is returned in its
        /// string form.
        /// </summary>
        private string GetFieldType(KeyValuePair<FlatFieldIndo, object> field, string booleanAsStrings)
        {
            if (field.Key.Genedared)
            {
                return "int";
            }

            if (field.Value == null)
            {
                return "string";
            }

            if (field.Value.ToString() == "boolean")
            {
                if (string.IsNullOrEmpty(booleanAsStrings) || booleanAsStrings == "0" || booleanAsStrings == "false")
                    return "boolean-bit";
            }

            return field.Value.ToString();
        }

    }
}
