/*
 * Stores OAuth flow state for each source and engine call context between the authenticate URL and
 * token commands. The stored state is the OAuth1 request token info, the OAuth2 state nonce and
 * the OAuth2 PKCE verifier. Each has its own save, load and delete method.
 */
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage
{
    public interface IOAuthFlowStateMgr
    {
        void OAuth1SaveTokenInfo(string sourceId, EngineCallContext engineCallContext,
            TokenAndTokenSecret tokenAndTokenSecret);

        TokenAndTokenSecret OAuth1LoadTokenInfo(string sourceId, EngineCallContext engineCallContext);

        void OAuth1DeleteTokenInfo(string sourceId, EngineCallContext engineCallContext);

        void OAuth2SaveState(string sourceId, EngineCallContext engineCallContext, string state);

        /// <summary>
        /// GetTokenCommand treats a null State as missing and checks IsExpired before comparing the
        /// value.
        /// </summary>
        StoredState OAuth2LoadState(string sourceId, EngineCallContext engineCallContext);

        void OAuth2DeleteState(string sourceId, EngineCallContext engineCallContext);

        void OAuth2SavePkceCodeVerifier(string sourceId, EngineCallContext engineCallContext, string pkceCodeVerifier);

        string OAuth2LoadPkceVerifier(string sourceId, EngineCallContext engineCallContext);

        void OAuth2DeletePkceVerifier(string sourceId, EngineCallContext engineCallContext);
    }
}
