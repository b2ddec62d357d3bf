using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.Essbase.Services;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Essbase.Services
{
    public class EssbaseMetadataService : ISourceMetadataService
    {
        /// <summary>
        /// Passes the connection properties straight through, unlike the table and field methods,
        /// which first build a source connection string.
        /// </summary>
        public IEnumerable<string> GetContainerNames(IConnectionProperties connectionProperties, EngineCallContext engineCallContext = null)
        {
            return EssbaseMetadataUtils.GetDatabases(connectionProperties);
        }

        public IEnumerable<string> GetOwnerNames(IConnectionProperties connectionProperties, GetOwnerMetadataParameters parameters, EngineCallContext engineCallContext = null)
        {
            // Owners exist only inside a database, so with no container selected this returns null
            // rather than an empty list.
            if (parameters.ContainerName == null) return null;
            return EssbaseMetadataUtils.GetOwners(connectionProperties, parameters.ContainerName);
        }

        public IEnumerable<TableInfo> GetTables(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            // The second argument is always null here; container and owner narrow the table list.
            return EssbaseMetadataUtils.GetTables(GetEssbaseConnectionString(connectionProperties), null, parameters.ContainerName, parameters.OwnerName);
        }

        public IEnumerable<HierarchicalTableInfo> GetTableHierarchy(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, out bool completeHierarchyLoad)
        {
            // The hierarchy node to expand comes from the "key" custom parameter; an empty string
            // is passed when it is absent.
            return EssbaseMetadataUtils.GetTableHierarchy(
                GetEssbaseConnectionString(connectionProperties),
                null, 
                parameters.CustomParameters.GetStringValue("key", string.Empty),
                out completeHierarchyLoad);
        }

        public IEnumerable<FieldInfo> GetFields(IConnectionProperties connectionProperties, GetFieldMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            return EssbaseMetadataUtils.GetFields(GetEssbaseConnectionString(connectionProperties), null, parameters.ContainerName, parameters.OwnerName, parameters.TableName);
        }

        /// <summary>
        /// Gets the items by property name
        /// This method is used through each selection dialog before the request to load that page of items
        /// The items from this list will be displayed in the selection dialog box
        /// </summary>
        /// <param name="connectionProperties">connection properties</param>
        /// <param name="parameters">The custom parameters that where provided from the UI</param>
        /// <param name="propertyName">The property name that will load the items</param>
        /// <returns>A list of items (Strings) that will be displayed on the UI selection dialog</returns>
        public IEnumerable<NameValuePair> GetItemsByProperty(IConnectionProperties connectionProperties, CustomParametersDictionary parameters, string propertyName)
        {
            if (propertyName == "database")
            {
                return GetContainerNames(connectionProperties).Select(name => new NameValuePair(name));
            }
            if (propertyName == "owner")
            {
                // GetOwnerNames returns null when no database is in the parameters, so an empty
                // list is used then.
                return (GetOwnerNames(connectionProperties, GetOwnerMetadataParameters.Create(parameters)) ?? Enumerable.Empty<string>()).Select(name => new NameValuePair(name));

            }

            return new List<NameValuePair>();
        }

        ItemsData ISourceMetadataService.GetItemsByProperty(SDK.Common.Commands.ICommandContext context, IConnectionProperties connectionProperties, CustomParametersDictionary parameters, string propertyName, string tableKey) => new ItemsData(GetItemsByProperty(connectionProperties, parameters, propertyName));

        /// <summary>
        /// Names are quoted with double quotes, and "FIRST" and "SUM" are treated as keywords.
        /// </summary>
        public SourceInfoMetadata GetSourceInfoMetadata(IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            return new SourceInfoMetadata
            {
                DelimiterStart = "\"",
                DelimiterEnd = "\"",
                SpecialCharacters = "_@##$",
                Keywords = { "FIRST", "SUM" },
            };
        }

        /// <summary>
        /// The "as" cast yields null for any other properties type, so callers must pass
        /// EssbaseConnectionProperties or the next line throws.
        /// </summary>
        private string GetEssbaseConnectionString(IConnectionProperties connectionProperties)
        {
            var properties = (connectionProperties as DataContracts.EssbaseConnectionProperties);
            return properties.ToSourceConnectionString();
        }

    }
}
