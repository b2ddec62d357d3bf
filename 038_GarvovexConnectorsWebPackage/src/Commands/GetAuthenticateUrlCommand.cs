/*
 * Produces the sign-in URL that starts an OAuth login for a source. After an optional trace and a
 * check that a required key has been set, it builds a connector wrapper and validates and saves
 * the submitted connection properties. It then branches on whether those properties hold an OAuth1
 * or an OAuth2 property. Each branch saves flow state through the flow state manager: the OAuth1
 * request token, or the OAuth2 nonce and an optional PKCE verifier. GetTokenCommand later loads
 * that state to finish the login, so this command must run before the token exchange for the same
 * source.
 */
using System;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.WebPackage.QWC;

namespace Garvovex.Connectors.WebPackage.Commands
{
    public class GetAuthenticateUrlCommand : GetAuthenticateUrlCommandBase
    {
        private readonly ISourceFilter _sourceFilter;
        private readonly IOAuthFlowStateMgr _oauthFlowStateMgr;
        private readonly IQwcLogger _logger;
        private readonly IQwcConnectorFactory _qwc;
        private readonly IKeyState _keyState;

        public GetAuthenticateUrlCommand(IConnectionPropertiesFactory connectionPropertiesFactory, 
            ISourceMetadataService sourceMetadataService, ISourceFilter sourceFilter,
            IConnectorMetadataService connectorMetadataService, 
            IOAuthFlowStateMgr oauthFlowStateMgr, IQwcLogger logger, IQwcConnectorFactory qwc, IKeyState keyState
            ) : base(sourceMetadataService, connectionPropertiesFactory, connectorMetadataService)
        {
            _sourceFilter = sourceFilter;
            _oauthFlowStateMgr = oauthFlowStateMgr;
            _logger = logger;
            _qwc = qwc;
            _keyState = keyState;
        }

        public override string GetUrl(ICommandContext commandContext, string sourceId,
            ConnectionProperties connectionProperties)
        {
            string connectorId = QwcIntegratedHelpers.GetConnectorId(sourceId);
            // The level check skips building the interpolated message and the additional info when
            // tracing is off.
            if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
                _logger.Trace(this, $@"GetUrl called for {connectorId}", commandContext.EngineCallContext.ToAdditionalInfo());

            // This check runs before any connector is created, so nothing is validated or saved
            // when the key is missing.
            if (_keyState.IsKeyRequiredButNotSet)
                throw new QwcException(KeyState.KeyMessingMessage);

            var conn = _qwc.CreateConnectorWrapper(connectorId, sourceId, commandContext.EngineCallContext);
            // This runs before the OAuth branches, so both branches work with parameters that have
            // already been validated and saved.
            WebPackageConnectorHelper.ValidateAndSaveParameters(_sourceFilter, conn, _qwc.ParamEncryptor, connectorId,
                sourceId, connectionProperties, 
                commandContext.EngineCallContext, _logger);

            // OAuth1 is tested first, so properties that hold both an OAuth1 and an OAuth2
            // property take the OAuth1 path.
            bool isOAuth1 = WebPackageConnectorHelper.GetOAuth1Property(connectionProperties.PropertiesList) != null;
            if (isOAuth1)
            {
                var oauthWrapper = OAuthHelper.GetOAuth1Impl(conn);

                TokenAndTokenSecret tokenAndTokenSecret = null;
                try
                {
                    tokenAndTokenSecret = oauthWrapper.GetTokenAndTokenSecret();
                }
                catch (Exception ex)
                {
                    _logger.Warn(this, OAuthFlowHelper.GetLogMessageWithDetails(
                        $@"Exception getting token and token secret", ex),
                        commandContext.EngineCallContext.ToAdditionalInfo());
                    // A bare throw rethrows the same exception with its original stack trace after
                    // the warning is logged.
                    throw;
                }

                // The request token and secret are stored per source so that GetTokenCommand can
                // load and upgrade them when the user returns with a code.
                _oauthFlowStateMgr.OAuth1SaveTokenInfo(sourceId, commandContext.EngineCallContext, tokenAndTokenSecret);
                return oauthWrapper.GetAuthUri(tokenAndTokenSecret);
            }

            bool isOAuth2 = WebPackageConnectorHelper.GetOAuth2Property(connectionProperties.PropertiesList) != null;
            if (isOAuth2)
            {
                var oauthWrapper = OAuthHelper.GetOAuth2Impl(conn);

                string pkceCodeVerifier = null, pkceCodeChallenge = null;
                // With PKCE, the verifier stays in the server-side flow state and only the
                // challenge goes into the login URL below. Without PKCE, both values stay null and
                // a null challenge is passed.
                if (oauthWrapper.GetMetaData().UsePkce)
                {
                    // https://www.oauth.com/oauth2-servers/pkce/
                    // https://learn.microsoft.com/en-gb/azure/active-directory/develop/v2-oauth2-auth-code-flow
                    // Generate a pkce_code_verifier
                    (pkceCodeVerifier, pkceCodeChallenge) = Security.GeneratePkceCodeVerifierAndChallenge();
                    _oauthFlowStateMgr.OAuth2SavePkceCodeVerifier(sourceId, 
                        commandContext.EngineCallContext, pkceCodeVerifier);
                }

                // The connector's starting hook is called after the verifier is saved and before
                // the nonce is made and the URL built.
                oauthWrapper.OnOAuthFlowStarting();

                // Generate and save a nonce 
                var nonce = Security.GenerateNonce(32 /* arbitrary choice */);
                // The nonce is saved as the OAuth2 state. GetTokenCommand compares it with the
                // state parameter of the redirect and rejects a missing, expired or mismatched
                // value.
                _oauthFlowStateMgr.OAuth2SaveState(sourceId, commandContext.EngineCallContext, nonce);

                var oauth2Info = oauthWrapper.GetOAuthInfo(false, nonce, pkceCodeChallenge);

                return oauth2Info.UrlLoginScreen;
            }

            // This is reached when neither OAuth property is present in the connection properties.
            throw new QwcException($@"The token type for source {connectorId} could not be determined.");
        }
    }
}
