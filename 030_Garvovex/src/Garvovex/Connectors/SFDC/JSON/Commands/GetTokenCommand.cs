/*
 * Exchanges an OAuth authorization code for tokens and returns the client-facing response as JSON.
 * GetToken builds the environment-specific server settings, clears the request scope and asks the
 * OAuth helper for the token. It then converts the server response into the connector's client
 * response type. The id URL is encrypted before it is returned, and the instance URL is copied
 * unchanged.
 */
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SFDC.DataContracts;
using Garvovex.Connectors.SFDC.JSON.OAuth;

namespace Garvovex.Connectors.SFDC.JSON.Commands
{
    public class GetTokenCommand : GetTokenCommandBase
    {
        private readonly IOAuthHelper _oauthService;

        public GetTokenCommand(IConnectionPropertiesFactory connectionPropertiesFactory, IOAuthHelper oauthService)
            : base(connectionPropertiesFactory)
        {
            _oauthService = oauthService;
        }

        public override string GetToken(ICommandContext commandContext, string sourceId,
            ConnectionProperties connectionProperties, string pinOrCode)
        {
            var connectionProps = (SFDCConnectionProperties)connectionProperties;

            var oAuthServer = connectionProps.GetOAuthServerSettings();

            //Salesforce doesn't have a scope parameter.
            oAuthServer.RequestScope = string.Empty;

            // Cast to the connector's response type so that the id and instance URL, which the
            // base response lacks, can be read below.
            var response =
                _oauthService.GetToken(oAuthServer, pinOrCode, commandContext.EngineCallContext) as SFDCOAuthTokenServerResponse;

            var clientResponse =
                _oauthService.BuildOAuthClientResponse<SFDCOAuthTokenClientResponse>(response);

            //encrypt id url for storage
            clientResponse.Id = _oauthService.EncryptUrl(response.Id);
            clientResponse.InstanceUrl= response.InstanceUrl;

            return JsonUtils.ToJson(clientResponse);
        }
    }
}
