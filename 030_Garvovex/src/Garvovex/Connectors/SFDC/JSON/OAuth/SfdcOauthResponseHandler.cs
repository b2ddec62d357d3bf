/*
 * After the base handler updates the token properties, encrypts the id URL from the reply into the
 * property tagged oAuthId.
 */
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.OAuth;

namespace Garvovex.Connectors.SFDC.JSON.OAuth
{
    public class SfdcOauthResponseHandler : OauthResponseHandler<SFDCOAuthTokenServerResponse, OAuthTokenError>
    {
        private IOAuthHelper _oAuthService;
        /// <summary>
        /// Must be called before UpdateTokenProperties, which encrypts through this helper;
        /// SfdcOAuthHelper calls it from its constructor.
        /// </summary>
        public void SetOAuthService(IOAuthHelper oauthService)
        {
            _oAuthService = oauthService;
        }

        public override void UpdateTokenProperties(ConnectionProperties properties, IOAuthTokenServerResponse response)
        {
            base.UpdateTokenProperties(properties, response);
            var sfdcTokenResponse = (SFDCOAuthTokenServerResponse)response;

            //encrypt oauthId url and store
            var oAuthIdProperty = properties.GetConnectionPropertyByMetadataTag("oAuthId");
            // A connection without an oAuthId-tagged property gets only the base token updates.
            if(oAuthIdProperty != null)
            { 
                oAuthIdProperty.Value = _oAuthService.EncryptUrl(sfdcTokenResponse.Id);
            }
        }
    }
}
