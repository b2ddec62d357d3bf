/*
 * Produces the OAuth authorization URL for a connection. GetUrl gets the connection's OAuth server
 * settings, whose endpoints depend on the environment. It checks that an authorize URL and a
 * client id are present. It then passes the settings and the engine call context to the OAuth
 * helper, which builds the URL.
 */
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SFDC.DataContracts;
using System;

namespace Garvovex.Connectors.SFDC.JSON.Commands
{
    public class GetAuthenticateUrlCommand : GetAuthenticateUrlCommandBase
    {
        protected readonly IOAuthHelper oauthService;

        public GetAuthenticateUrlCommand(IConnectionPropertiesFactory connectionPropertiesFactory,
            ISourceMetadataService sourceMetadataService, IConnectorMetadataService connectorMetadataService,
            IOAuthHelper oauthService)
            : base(sourceMetadataService, connectionPropertiesFactory, connectorMetadataService)
        {
            this.oauthService = oauthService;
        }

        public override string GetUrl(ICommandContext commandContext, string sourceId,
            ConnectionProperties connectionProperties)
        {
            var connectionProps = connectionProperties as SFDCConnectionProperties;

            // GetOAuthServerSettings on this type fills in the environment-specific authorize and
            // token endpoints.
            var oAuthServer = connectionProps.GetOAuthServerSettings();

            if (string.IsNullOrEmpty(oAuthServer.AuthorizeUrl))
            {
                throw new Exception(@"Authorize Url is required");
            }

            // The client id comes from the base OAuth settings, since the override does not set
            // it; an empty id stops the flow before any URL is built.
            if (string.IsNullOrEmpty(oAuthServer.ClientId))
            {
                throw new Exception(@"Client Id is required");
            }

            return oauthService.GetAuthorizeUrl(oAuthServer, commandContext.EngineCallContext);
        }
    }
}
