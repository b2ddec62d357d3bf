/*
 * OAuth helper typed to the connector's token response. Its constructor hands itself to the
 * response handler, which must be an SfdcOauthResponseHandler, so that the handler can encrypt id
 * URLs.
 */
using GarvovexView.Qvx.QvxLibrary.Services;
using Garvovex.Connectors.SDK.Common.OAuth;

namespace Garvovex.Connectors.SFDC.JSON.OAuth
{
    public class SfdcOAuthHelper : DefaultOAuthHelper<SFDCOAuthTokenServerResponse, OAuthTokenError>
    {
        public SfdcOAuthHelper(ICachingService cachingService,
            IOAuthResponseHandler<SFDCOAuthTokenServerResponse, OAuthTokenError> responseHandler) : base(cachingService,
            responseHandler)
        {
            (responseHandler as SfdcOauthResponseHandler).SetOAuthService(this);
        }
    }
}
