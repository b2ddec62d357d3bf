/*
 * Answers a directory-information request by turning the request's connection data into connection
 * properties, parsed as JSON or as a connection string depending on the request flag. The
 * "sourceType" property read from them does two jobs: it helps derive the source id used in trace
 * logging, and it is the name under which an IFileStorageProvider is resolved from the Autofac
 * container. That provider gets a source connection built from the same properties, plus the
 * requested location and id, and its result is returned unchanged.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Autofac;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.WebPackage;
using Garvovex.Connectors.WebPackage.QWC;

namespace QvWebStorageProviderConnectorPackage.Commands
{
    public class GetDirectoryInfoCommand : GetDirectoryInfoCommandBase
    {
        private readonly IContainer _container;
        private readonly IQwcLogger _logger;

        public GetDirectoryInfoCommand(IContainer container, IConnectionPropertiesFactory connectionPropertiesFactory, ISourceConnectionFactory sourceConnectionFactory, IQwcLogger logger)
            : base(connectionPropertiesFactory, sourceConnectionFactory)
        {
            _container = container;
            _logger = logger;
        }

        public override DirectoryInformation GetDirectoryInfo(ICommandContext commandContext, GetDirectoryInfoCommandParameters requestParameters)
        {
            var connectionProperties = requestParameters.IsConnectionStringJson ?
                connectionPropertiesFactory.CreateFromJson(requestParameters.ConnectionStringJson, requestParameters.UserId, requestParameters.CredentialsConnectionString) :
                connectionPropertiesFactory.CreateFromConnectionString(requestParameters.ConnectionStringJson, requestParameters.UserId, requestParameters.CredentialsConnectionString);

            var sourceType = connectionProperties.GetConnectionProperty("sourceType").Value;
            var sourceId = QwcIntegratedHelpers.GetSourceId(sourceType, connectionProperties);

            // Checking the level first means the message and the additional-info object are only
            // built when tracing is enabled.
            if (_logger.Level <= Logger.eVerboseLevel.Trace)
            {
                _logger.Trace(this, "GetDirectoryInfo called for " + sourceId, commandContext.EngineCallContext.ToAdditionalInfo());
            }

            var sourceConnection = sourceConnectionFactory.Create(connectionProperties);
            // Autofac's ResolveNamed throws if no provider is registered under this sourceType, so
            // every source type that reaches this command needs a named registration.
            return _container.ResolveNamed<IFileStorageProvider>(sourceType).GetDirectoryInfo(commandContext, sourceConnection, requestParameters.Location, requestParameters.Id);
        }
    }
}
