/*
 * Builds the data source entry reported for each configured source and adds capability flags to
 * it. A source counts as streaming-capable when the file hosting provider resolver recognises its
 * id. It is marked for inclusion in add data when the custom metadata of its source configuration
 * contains that marker. Each finished entry is logged at info level.
 */
using System;
using static APIConnectorInterfaces.Helpers;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Logging;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Utilities;

namespace Garvovex.Connectors.WebPackage.Commands
{
    public class GetQwcDataSourcesCommand : GetDataSourcesCommand
    {
        /// <summary>
        /// The resolver is kept here as well as passed to the base class, because the override
        /// below queries it for each source.
        /// </summary>
        private readonly FileHostingProviderResolver fileHostingProviderResolver;

        public GetQwcDataSourcesCommand(IConnectorMetadataService connectorMetadataService, FileHostingProviderResolver fileHostingProviderResolver) : base(connectorMetadataService, fileHostingProviderResolver)
        {
            this.fileHostingProviderResolver = fileHostingProviderResolver;
        }

        public override DataSourceInfo CreateDataSourceInfo(string dataSourceId, string dataSourceName,
            string exeName, string providerName, string sourceTypePropertyName)
        {
            var dataSourceInfo =
                new DataSourceInfo(dataSourceId, dataSourceName, exeName, providerName, sourceTypePropertyName);
            var fileStreamingSupported =
                fileHostingProviderResolver.IsFileHostingProvider(dataSourceId);

            if (fileStreamingSupported)
            {
                // The streaming capability is added in both lower and upper case, followed by the
                // file streaming flag.
                dataSourceInfo.Capabilities.Add("streaming");
                dataSourceInfo.Capabilities.Add("STREAMING");

                dataSourceInfo.Capabilities.Add("SupportFileStreaming");
            }

            var isAddData = connectorMetadataService
                .GetSourceConfiguration(dataSourceId).CustomMetadata.Contains("includeInAddData");

            if (isAddData)
                dataSourceInfo.Capabilities.Add("includeInAddData");

            SdkLogger.Info($@"data source entry - id: {dataSourceInfo.DataSourceId}, name: {dataSourceInfo.DataSourceName}, isStreaming: {fileStreamingSupported}, includeInAddData: {isAddData}");

            return dataSourceInfo;
        }
    }
}
