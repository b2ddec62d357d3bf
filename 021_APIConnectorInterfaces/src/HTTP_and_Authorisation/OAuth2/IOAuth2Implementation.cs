using System.Collections.Generic;
using System.Linq;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    /// <summary>
    /// Describes one service's OAuth2 sign-in flow: the login screen, code exchange and which
    /// redirect parameters are sensitive.
    /// </summary>
    public interface IOAuth2Implementation
    {
        /// <summary>
        /// Information about how to setup the OAuth integration
        /// </summary>
        OAuth2MetaData GetMetaData();

        /// <summary>
        /// A list of urls that will be called as part of the process of getting an access token.
        /// </summary>
        /// <returns></returns>
        List<string> GetOAuthUrls();

        /// <summary>
        /// Gets the information need to draw an OAuth button and the url to open if the button is pressed.
        /// </summary>
        /// <param name="usePopup"></param>
        /// <returns></returns>
        OAuth2LoginScreenInfo GetOAuthInfo(bool usePopup, string state, string codeChallengeForPkce);  //PKCE = Proof key for code exchange.

        /// <summary>
        /// Does the system sent back to us when we are redirected back from the login page support passing across and verifying a state parameter
        /// </summary>
        bool SupportsStateVerification { get; }

        /// <summary>
        /// If the type of authorisation flow uses an implicit grant then the token is sent directly in the URL rather than a code being sent instead.
        /// </summary>
        bool HasTokenInRedirect { get; }

        /// <summary>
        /// Converts and OAuth code (which was returned to us as the user logged in successfully) into an access token.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        OAuth2Token ConvertCodeToToken(string code, string codeVerifierForPkce);

        /// <summary>
        /// Called before the process of converting an OAuth code to a token begins.  Useful if you need to disable features while the user grants access.
        /// </summary>
        void OnOAuthFlowStarting();

        /// <summary>
        /// Called when the process of converting a code to a token has finished.
        /// </summary>
        void OnOAuthFlowFinished();

        /// <summary>
        /// A list of parameter names that will be returned from the server in parameterrs in the redirect.
        /// Used to exclude these parameters from any logging of URLs.
        /// </summary>
        string[] GetSensitiveUrlParams();

        /// <summary>
        /// When true, the access token should not be placed in the request URL, whatever placement
        /// mode is chosen.
        /// </summary>
        bool PreventEmbeddingTokenInRequestUrl { get; }
    }
}
