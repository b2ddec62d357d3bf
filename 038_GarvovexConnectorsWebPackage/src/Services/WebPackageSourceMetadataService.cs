/*
 * Answers the engine's metadata queries for web package connections by looking up a connector by
 * source id. The constructor indexes two connector lists into one dictionary: metadata connectors
 * under their own connector id, and wsp connectors under the file source id derived from theirs.
 * Table and field queries take the source id from the connection properties and pass that
 * dictionary and the source filter to TableMetadataHelper. GetItemsByProperty instead runs a named
 * command on the connector when it implements ICanRunCommand. Container, owner and hierarchy
 * queries return empty results or null, and global table properties throw NotSupportedException.
 */
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Commands;
using System.Collections.Generic;
using System;
using System.Linq;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.WebPackage.Metadata;
using Garvovex.Connectors.WebPackage.QWC;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.Services
{
    public class WebPackageSourceMetadataService : ISourceMetadataService
    {
        private readonly IDictionary<string, IAPIConnector> _sourceIdsToConnectors;
        private readonly ISourceFilter _sourceFilter;
        private readonly IQwcLogger _logger;

        public WebPackageSourceMetadataService(IList<IAPIConnector> metadataConnectors, IList<IAPIConnector> wspConnectors, ISourceFilter sourceFilter, IQwcLogger logger)
        {
            _sourceIdsToConnectors = new Dictionary<string, IAPIConnector>();
            // Add all metadata connectors to the dictionary, using the sourceId as key.
            foreach (var connector in metadataConnectors)
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so construction fails
                // if two connectors share an id or a wsp file source id equals a metadata
                // connector id; the cast throws if a connector does not implement
                // IAPIConnectorMetaData.
                _sourceIdsToConnectors.Add(((IAPIConnectorMetaData) connector).ConnectorId, connector);
            }

            // Add all wsp connectors to the dictionary, using the fileSourceId as key.
            foreach (var connector in wspConnectors)
            {
                var fileSourceId = QwcIntegratedHelpers.GetFileSourceId(((IAPIConnectorMetaData) connector).ConnectorId);
                _sourceIdsToConnectors.Add(fileSourceId, connector);
            }

            _sourceFilter = sourceFilter;
            _logger = logger;
        }

        public IEnumerable<string> GetContainerNames(IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            return new List<string>();
        }

        public IEnumerable<string> GetOwnerNames(IConnectionProperties connectionProperties, GetOwnerMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            // Returns an empty list when a container name is given and null when it is not, so
            // callers must handle both results.
            return parameters.ContainerName != null ? new List<string>() : null;
        }

        public IEnumerable<TableInfo> GetTables(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            var connectorIds = QwcIntegratedHelpers.GetConnectorIds(connectionProperties);

            // Where is evaluated lazily, so raw tables are filtered out only when the caller
            // enumerates the result, not inside this method.
            var tableInfo = 
                TableMetadataHelper.GetTableInfoExcludingConnectionTable(_sourceIdsToConnectors, connectorIds.SourceId, _sourceFilter)
                    .Where(tbl => !tbl.IsRawTable());

            return tableInfo;
        }

        public IEnumerable<HierarchicalTableInfo> GetTableHierarchy(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, out bool completeHierarchyLoad)
        {
            completeHierarchyLoad = false;
            
            // Required for legacy reasons - does nothing.
            return new List<HierarchicalTableInfo>();
        }

        public IEnumerable<FieldInfo> GetFields(IConnectionProperties connectionProperties, GetFieldMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            var connectorIds = QwcIntegratedHelpers.GetConnectorIds(connectionProperties);

            // ToList builds the field list of the one table named in parameters.TableName before
            // returning it.
            return TableMetadataHelper
                .GetTableInfo(_sourceIdsToConnectors, connectorIds.SourceId, _sourceFilter, parameters.TableName).Fields.ToList();
        }

        public IEnumerable<Property> GetGlobalTableProperties(IConnectionProperties connectionProperties, 
            CustomParametersDictionary parameters)
        {
            throw new NotSupportedException();
        }

        public ItemsData GetItemsByProperty(ICommandContext context,
                                            IConnectionProperties connectionProperties,
                                            CustomParametersDictionary parameters,
                                            string propertyName,
                                            string tableKey = null)
        {
            var result = new List<NameValuePair>();

            var connectorIds = QwcIntegratedHelpers.GetConnectorIds(connectionProperties);

            IAPIConnector connector = null;
            // An unknown source id leaves connector null, so the command is skipped and the method
            // returns an empty ItemsData with a null default.
            if (_sourceIdsToConnectors.ContainsKey(connectorIds.SourceId)) 
                connector = _sourceIdsToConnectors[connectorIds.SourceId];

            if (connector != null && connector is ICanRunCommand)
            {
                // This connector supports running arbitrary commands and one might have been provided, attempt to run it now.
                var canRunCommand = connector as ICanRunCommand;

                var connectorParameters = WebPackageConnectorHelper.GetAllParameters(connectionProperties);

                _logger.Trace(this, $"About to run command GetItemsByProperty on {canRunCommand.GetType().Name} with {tableKey}_{propertyName}.");

                try
                {
                    // Attempt to use the ICanRunCommand to get the list of values.
                    const string commandName = "GetItemsByProperty";
                    // Joins the table key and property name with an underscore: Orders and Status
                    // give "Orders_Status", and a null tableKey becomes empty text, giving
                    // "_Status".
                    string data = $"{tableKey}_{propertyName}";
                    // The as cast turns any return value that is not a NameValueCollection into
                    // null, which is logged below instead of thrown.
                    var commandResult = canRunCommand.RunCommand(commandName, connectorParameters, data) as System.Collections.Specialized.NameValueCollection;

                    if (commandResult != null)
                    {
                        // Convert the NameValueCollection into a list of NameValuePair objects.
                        foreach (var key in commandResult.AllKeys)
                        {
                            // The collection's value is passed first and its key second; for a key
                            // that holds several values, the NameValueCollection indexer returns
                            // them joined with commas.
                            result.Add(new NameValuePair(commandResult[key], key));
                        }
                    }
                    else
                    {
                        _logger.Trace(this, $"Command {commandName} on {canRunCommand.GetType().Name} with {data} was expected to return a NameValueCollection but returned {commandResult}.");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(this, ex, $"Command GetItemsByProperty on {canRunCommand.GetType().Name} with {tableKey}_{propertyName} errored with: {ex}.");
                    // Pairs added before the exception are kept, and one error entry is appended
                    // so the caller receives a visible item instead of an empty list.
                    result.Add(new NameValuePair("Error retrieving values", ""));
                }
            } 

            if (result.Any())
            {
                // Sort all of the results.
                var sortedResult = result.OrderBy(nvp => nvp.Name).ToList();
                // After sorting by Name, the first item supplies the default value; the branch
                // below returns a null default when there are no items.
                return new ItemsData(sortedResult, sortedResult[0].Value);
            }

            return new ItemsData(result, null);
        }
        
        public SourceInfoMetadata GetSourceInfoMetadata(IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            return CreateSourceInfoMetadata();
        }

        /// <summary>
        /// Static, so the delimiter settings can be obtained without an instance; a name holding
        /// any of the listed characters, such as Sales Data, is meant to appear as [Sales Data].
        /// </summary>
        public static SourceInfoMetadata CreateSourceInfoMetadata()
        {
            return new SourceInfoMetadata
            {
                DelimiterStart = "[",
                DelimiterEnd = "]", 
                SpecialCharacters = ".:- " //These are all the special characters that need to be delimited.
            };
        }
    }
}
