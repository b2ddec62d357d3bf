using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Utilities;

namespace Garvovex.Connectors.SDK.Common.Commands
{
    /// <summary>
    /// One source the connector serves, as the engine lists it among its data sources: the
    /// connector program that loads it, and the property whose value picks it.
    /// </summary>
    [DataContract]
    public class DataSourceInfo
    {
        public DataSourceInfo(string dataSourceId, string dataSourceName, string exeName, string providerName, string sourceTypePropertyName)
        {
            DataSourceId = dataSourceId;
            DataSourceName = dataSourceName;
            ExeName = exeName;
            ProviderName = providerName;
            SourceTypePropertyName = sourceTypePropertyName;
            // Capabilities starts empty, so an entry with no capability is written as an empty
            // "capabilities" array rather than as null.
            Capabilities = new List<string>();
        }

        [DataMember(Name = "dataSourceId")]
        public string DataSourceId { get; set; }

        [DataMember(Name = "dataSourceName")]
        public string DataSourceName { get; set; }

        [DataMember(Name = "exeName")]
        public string ExeName { get; set; }

        [DataMember(Name = "providerName")]
        public string ProviderName { get; set; }

        /// <summary>
        /// EmitDefaultValue is false, so a null property name is left out of the JSON instead of
        /// being written as null.
        /// </summary>
        [DataMember(Name = "sourceTypePropertyName", EmitDefaultValue = false)]
        public string SourceTypePropertyName { get; set; }

        [DataMember(Name = "capabilities")]
        public List<string> Capabilities { get; set; }
    }

    /// <summary>
    /// getDataSources: an entry for each source configuration a user chooses from (the "default"
    /// placeholder left out); sources a file hosting provider serves get the "streaming" capability.
    /// </summary>
    public class GetDataSourcesCommand : IConnectorCommand
    {
        protected readonly IConnectorMetadataService connectorMetadataService;
        private readonly FileHostingProviderResolver fileHostingProviderResolver;

        /// <summary>
        /// Without a resolver argument, a new FileHostingProviderResolver is used.
        /// </summary>
        public GetDataSourcesCommand(IConnectorMetadataService connectorMetadataService) : this(connectorMetadataService, new FileHostingProviderResolver())
        {
        }

        public GetDataSourcesCommand(IConnectorMetadataService connectorMetadataService, FileHostingProviderResolver fileHostingProviderResolver)
        {
            this.connectorMetadataService = connectorMetadataService;
            this.fileHostingProviderResolver = fileHostingProviderResolver;
        }

        public DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters)
        {
            // GetEntryAssembly can return null, for example under some hosts or test runners; the
            // executing assembly is then used. Only the file name is sent, not the folder.
            var exeName = Path.GetFileName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);
            var providerName = connectorMetadataService.GetConnectorMetadata().Name;
            var sourceTypePropertyName = connectorMetadataService.GetSourceConfigurationSetId();
            // Each configuration's Value becomes the source id and its Name the shown name. The
            // "default" match is exact and case-sensitive.
            var dataSources = connectorMetadataService.GetConfigurations()
                .Where(c => c.Value != "default")
                .Select(c => CreateDataSourceInfo(c.Value, c.Name, exeName, providerName, sourceTypePropertyName))
                .ToArray();
            return new ValueResponse(dataSources);
        }

        /// <summary>
        /// Virtual, so a connector can add capabilities; an override that skips the base call loses
        /// "streaming".
        /// </summary>
        public virtual DataSourceInfo CreateDataSourceInfo(string dataSourceId, string dataSourceName, string exeName, string providerName, string sourceTypePropertyName)
        {
            var dataSourceInfo = new DataSourceInfo(dataSourceId, dataSourceName, exeName, providerName, sourceTypePropertyName);
            if (fileHostingProviderResolver.IsFileHostingProvider(dataSourceId)) dataSourceInfo.Capabilities.Add("streaming");
            return dataSourceInfo;
        }
    }

    public class GetDataSourcesCommandParametersFactory : CommandParametersFactoryBase { }
}
