/*
 * Answers a getSelectInfo request. Execute rebuilds the connection properties from the request,
 * returns a failed Response for a "gbq" set whose SQLDialect is "0", then reads the source
 * configuration set id from the connection property that the metadata service names. That id
 * selects the required select properties and source configuration; the overrider may then adjust
 * the properties before the query builder service supplies the load statement flags. Everything is
 * packed into the nested Response data contract.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Windows;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    /// <summary>
    /// Command for retrieving the Select Info for the connection.
    /// </summary>
    public class CustomGetSelectInfoCommand : IConnectorCommand
    {
        /// <summary>
        /// Dependencies are injected through the constructor and never reassigned.
        /// </summary>
        private readonly IConnectorMetadataService _connectorMetadataService;
        private readonly IQueryBuilderService _queryBuilderService;
        private readonly IConnectionPropertiesFactory _connectionPropertiesFactory;
        private readonly ISelectPropertiesOverrider _selectPropertiesOverrider;

        public CustomGetSelectInfoCommand(IConnectorMetadataService connectorMetadataService, 
            IQueryBuilderService queryBuilderService, 
            IConnectionPropertiesFactory connectionPropertiesFactory,
            ISelectPropertiesOverrider selectPropertiesOverrider)
        {
            _connectorMetadataService = connectorMetadataService;
            _queryBuilderService = queryBuilderService;
            _connectionPropertiesFactory = connectionPropertiesFactory;
            _selectPropertiesOverrider = selectPropertiesOverrider;
        }

        /// <summary>
        /// Retrieves the Select Info for the connection.
        /// </summary>
        /// <param name="commandContext">Context of the command execution.</param>
        /// <param name="requestParameters">Connection properties.</param>
        public DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters)
        {
            // The as cast yields null for any other parameter type, and the next line would then
            // throw NullReferenceException; JsonRequestHandler pairs this command with
            // CustomGetSelectInfoCommandParametersFactory, which builds the matching type.
            var getSelectInfoCommandParameters = requestParameters as CustomGetSelectInfoCommandParameters;

            var connectionProperties = _connectionPropertiesFactory.CreateFromConnectionString(getSelectInfoCommandParameters.ConnectionStringJson, getSelectInfoCommandParameters.UserId, getSelectInfoCommandParameters.CredentialsConnectionString);

            // Stays null when the metadata service names no property. The gbq check below uses
            // First, which throws InvalidOperationException if no property named SQLDialect
            // exists.
            string currentSourceConfigSetId = null;
            //GBQ not support for Sql dialect set to Standard sql
            if(connectionProperties.SetKey == "gbq" && connectionProperties.PropertiesList.First(p => p.Name == "SQLDialect").Value == "0")
                return Response.Fail(LocalizableResources.GBQ_Unsupported_Mode_Message);

            //Retrieve source config set that depends on what version of the server we are connecting to
            var sourceConfigPropertyName = _connectorMetadataService.GetSourceConfigurationSetId();
            // For example, if the metadata service names a property whose connection value is
            // "v2", then "v2" selects the properties and configuration below.
            if (sourceConfigPropertyName != null)
                currentSourceConfigSetId = connectionProperties.GetConnectionProperty(sourceConfigPropertyName).Value;

            //Get required properties and source config for the selected version of the server
            SelectPrerequisiteType selectPrerequisiteType;
            // The same id, possibly null, is passed to both metadata lookups so that the
            // properties and the script commands come from one set.
            var properties = _connectorMetadataService.GetRequiredSelectProperties(currentSourceConfigSetId, out selectPrerequisiteType);
            var sourceConfiguration = _connectorMetadataService.GetSourceConfiguration(currentSourceConfigSetId);

            // Must run before the Response is built, because the Response copies the property
            // items at construction.
            _selectPropertiesOverrider.Override(
                properties,
                connectionProperties);

            //Check if IncludeLoadStatement dialog should be displayed
            var showIncludeLoadStatement = _queryBuilderService.ShowIncludeLoadStatement(connectionProperties);
            // Each flag is derived from the same connection properties, after any overriding of
            // the select properties.
            var generatesCustomLoadStatement = _queryBuilderService.GeneratesCustomLoadStatement(connectionProperties);
            //default value of IncludeLoadStatement dialog option
            var precedingLoad = _queryBuilderService.IncludeLoadStatementDefault(connectionProperties);

            // A null source configuration yields null SelectScriptCommands instead of an
            // exception.
            return new Response(properties, sourceConfiguration?.SelectScriptCommands, showIncludeLoadStatement, precedingLoad, generatesCustomLoadStatement);
        }

        /// <summary>
        /// Response of getSelectInfo command.
        /// </summary>
        [DataContract]
        internal class Response : Info
        {
            /// <summary>
            /// Success form: empty message and detailed message, success set to true.
            /// </summary>
            public Response(IEnumerable<Property> properties, List<CommandInfo> commands, bool showIncludeLoadStatement, bool precedingLoad, bool generatesCustomLoadStatement)
                : base(string.Empty, string.Empty, true)
            {
                // Copied into a new list, so later changes to the source sequence don't reach the
                // response; a null sequence throws ArgumentNullException.
                Properties = new List<Property>(properties);
                SelectScriptCommands = commands;
                ShowIncludeLoadStatement = showIncludeLoadStatement;
                PrecedingLoad = precedingLoad;
                GeneratesCustomLoadStatement = generatesCustomLoadStatement;
            }
            /// <summary>
            /// Creates a failed response.
            /// </summary>
            /// <param name="message">Error message</param>
            /// <param name="detailedMessage">Extended error message</param>
            /// <returns>New instance of a failed response.</returns>
            public static Response Fail(string message, string detailedMessage = null)
            {
                // Goes through the private constructor, so Properties and SelectScriptCommands
                // stay null and all three flags are false.
                return new Response(message, detailedMessage, false);
            }
            private Response(string message, string detailedMessage, bool success)
                : base(message, detailedMessage, success)
            {
            }
            /// <summary>
            /// The DataMember names here and below are the JSON keys the response is serialized
            /// with.
            /// </summary>
            [DataMember(Name = "properties")]
            public List<Property> Properties { get; internal set; }

            [DataMember(Name = "selectScriptCommands")]
            public List<CommandInfo> SelectScriptCommands { get; internal set; }

            [DataMember(Name = "showIncludeLoadStatement")]
            public bool ShowIncludeLoadStatement { get; internal set; }

            [DataMember(Name = "precedingLoad")]
            public bool PrecedingLoad { get; internal set; }

            [DataMember(Name = "generatesCustomLoadStatement")]
            public bool GeneratesCustomLoadStatement { get; internal set; }
        }
    }
}
