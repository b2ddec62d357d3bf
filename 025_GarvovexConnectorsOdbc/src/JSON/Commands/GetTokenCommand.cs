/*
 * Exchanges an OAuth code or PIN for a token through the shared OAuth helper. GetToken reads the
 * server settings from the connection properties, which must be OdbcConnectionProperties because
 * the as cast yields null otherwise. It replaces their redirect URL with the helper's default, the
 * same one GetAuthenticateUrlCommand puts into the authorize URL. It then requests the token and
 * returns the helper's client response serialized to JSON.
 */
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Logging;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.Services;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class GetTokenCommand : GetTokenCommandBase
    {
        protected readonly IOAuthHelper oauthService;

        public GetTokenCommand(IConnectionPropertiesFactory connectionPropertiesFactory, IOAuthHelper oauthService)
            : base (connectionPropertiesFactory)
        {
            this.oauthService = oauthService;
        }

        public override string GetToken(ICommandContext commandContext, string sourceId, ConnectionProperties connectionProperties, string pinOrCode)
        {
            var oAuthServer = (connectionProperties as OdbcConnectionProperties).GetOAuthServerSettings();
            oAuthServer.RedirectUrl = oauthService.DefaultRedirectUrl;
            var response = oauthService.GetToken(oAuthServer, pinOrCode, commandContext.EngineCallContext);
            return JsonUtils.ToJson(this.oauthService.BuildOAuthClientResponse(response));
        }
    }
}
