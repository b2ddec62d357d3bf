/*
 * Answers a directory-listing request by handing it to the storage provider registered for the
 * connection's source. The request parameters are turned into connection properties, their source
 * id selects both a connector id for the debug trace and a named provider in the dependency
 * container, and a source connection built from the same properties is passed on. The provider's
 * directory information is returned unchanged.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Autofac;
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using LogLevel = APIConnectorInterfaces.eLogLevel;

namespace Garvovex.Connectors.WebPackage.Wsp.Commands
{
    public class GetDirectoryInfoCommand : GetDirectoryInfoCommandBase
    {
        private readonly IContainer _container;
        private readonly IQwcLogger _logger;

        public GetDirectoryInfoCommand(IContainer container, IConnectionPropertiesFactory connectionPropertiesFactory
            , ISourceConnectionFactory sourceConnectionFactory, IQwcLogger logger)
            : base(
                connectionPropertiesFactory,
                sourceConnectionFactory)
        {
            _container = container;
            _logger = logger;
        }

        public override DirectoryInformation GetDirectoryInfo(ICommandContext commandContext, GetDirectoryInfoCommandParameters requestParameters)
        {
            // The flag chooses the parsing route: JSON when set, otherwise the connection-string
            // parser. Both routes read the same ConnectionStringJson field, together with the user
            // id and the credentials string.
            var connectionProperties = requestParameters.IsConnectionStringJson
                ? connectionPropertiesFactory.CreateFromJson(requestParameters.ConnectionStringJson, requestParameters.UserId, requestParameters.CredentialsConnectionString)
                : connectionPropertiesFactory.CreateFromConnectionString(requestParameters.ConnectionStringJson, requestParameters.UserId, requestParameters.CredentialsConnectionString);
            var srcId = connectionProperties.GetSourceId();
            var connectorId = srcId.GetConnectorId();

            // LOG
            if (_logger.Level <= LogLevel.DEBUG)
                _logger.Trace(this, $"GetDirectoryInfo called for {connectorId}", commandContext.EngineCallContext.ToAdditionalInfo());

            var sourceConnection = this.sourceConnectionFactory.Create(connectionProperties);
            // The source id is the registration name, so each source type needs its own named
            // IFileStorageProvider in the container. With Autofac, resolving a name that was never
            // registered throws instead of returning null.
            var fileStorageProvider = _container.ResolveNamed<IFileStorageProvider>(srcId);
            // Location and Id go through as given. Whether Id is used depends on the provider:
            // some ignore it, and others need it to identify folders.
            return fileStorageProvider.GetDirectoryInfo(commandContext, sourceConnection, requestParameters.Location, requestParameters.Id);
        }
    }
}
