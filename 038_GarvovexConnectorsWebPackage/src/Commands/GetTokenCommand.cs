/*
 * Finishes an OAuth login by turning the value returned from the provider's redirect into stored
 * credentials and returning them as JSON. Like the authenticate URL command, it first builds a
 * connector wrapper, validates and saves the connection properties, and picks the OAuth1 or OAuth2
 * branch from those properties. Each branch loads what the authenticate URL command saved through
 * the flow state manager and checks it. It then exchanges the code using the connector's OAuth
 * implementation and deletes the used flow state. Finally it serializes an OAuthTokenInfo whose
 * tokens are encrypted with the injected parameter encryptor.
 */
using System;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using Autofac.Features.AttributeFilters;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.WebPackage.QWC;

namespace Garvovex.Connectors.WebPackage.Commands
{
    public class GetTokenCommand : GetTokenCommandBase
    {
        /// <summary>
        /// This encryptor is resolved through the ParamEncryptor key filter and encrypts the
        /// returned tokens. The factory's ParamEncryptor is the one passed to parameter validation.
        /// </summary>
        private readonly IEncryptor _paramEncryptor;
        private readonly IOAuthFlowStateMgr _oauthFlowStateMgr;
        private readonly IQwcLogger _logger;
        private readonly IQwcConnectorFactory _qwc;
        private readonly ISourceFilter _sourceFilter;

        public GetTokenCommand([KeyFilter("ParamEncryptor")] IEncryptor paramEncryptor,
            IConnectionPropertiesFactory connectionPropertiesFactory,
            IOAuthFlowStateMgr oauthFlowStateMgr, IQwcLogger logger, IQwcConnectorFactory qwc,
            ISourceFilter sourceFilter) : base(connectionPropertiesFactory)
        {
            _paramEncryptor = paramEncryptor;
            _oauthFlowStateMgr = oauthFlowStateMgr;
            _logger = logger;
            _qwc = qwc;
            _sourceFilter = sourceFilter;
        }

        public override string GetToken(ICommandContext commandContext, string sourceId,
            ConnectionProperties connectionProperties, string codeFromRedirect)
        {
            string connectorId = QwcIntegratedHelpers.GetConnectorId(sourceId);
            if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
                _logger.Trace(this, $@"GetToken called for {connectorId}", commandContext.EngineCallContext.ToAdditionalInfo());

            var conn = _qwc.CreateConnectorWrapper(connectorId, sourceId, commandContext.EngineCallContext);
            WebPackageConnectorHelper.ValidateAndSaveParameters(_sourceFilter, conn, _qwc.ParamEncryptor, connectorId,
                sourceId, connectionProperties, commandContext.EngineCallContext,
                _logger);

            // As in GetUrl, OAuth1 is tested before OAuth2, so both commands take the same branch
            // for the same properties.
            bool isOAuth1 = WebPackageConnectorHelper.GetOAuth1Property(connectionProperties.PropertiesList) != null;
            if (isOAuth1)
            {
                // Every OAuth1 check below shares this delegate, so their warnings carry the
                // engine call context.
                var logWarning = new Action<string>(msg =>
                    _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));

                // An empty or whitespace-only code is rejected before any stored token info is
                // read.
                if (String.IsNullOrWhiteSpace(codeFromRedirect))
                    OAuthFlowHelper.ThrowInvalidOAuth1FlowEx(eOAuth1Error.eOAuth1CodeIsEmptyAndConnectionHasFlagRequired,
                        "OAuth1 code is empty",
                        logWarning);

                var oauthWrapper = OAuthHelper.GetOAuth1Impl(conn);
                // This loads the request token and secret that GetUrl saved for this source.
                var tokenAndTokenSecret =
                    _oauthFlowStateMgr.OAuth1LoadTokenInfo(sourceId, commandContext.EngineCallContext);
                if (tokenAndTokenSecret == null)
                    OAuthFlowHelper.ThrowInvalidOAuth1FlowEx(eOAuth1Error.eCouldNotLoadGetTokenTokenAndTokenSecret,
                        "Could not load OAuth1 token info",
                        logWarning);

                UpgradedTokenAndTokenSecret upgradedTokenAndTokenSecret = null;
                try
                {
                    // Any failure in the upgrade is logged and then rethrown as a
                    // UserNotificationException that keeps the original message and holds the
                    // exception as its inner exception.
                    upgradedTokenAndTokenSecret = oauthWrapper.UpgradeTokenAndTokenSecret(
                        tokenAndTokenSecret.Token, tokenAndTokenSecret.TokenSecret, codeFromRedirect, logWarning);
                }
                catch (Exception ex)
                {
                    _logger.Warn(this, OAuthFlowHelper.GetLogMessageWithDetails($@"Exception upgrading token", ex),
                        commandContext.EngineCallContext.ToAdditionalInfo());
                    throw new UserNotificationException(ex.Message, ex);
                }

                OAuthFlowHelper.ValidateOAuth1TokenInfo(upgradedTokenAndTokenSecret, logWarning);
                // The stored request token is deleted only after the upgrade and the validation
                // call have both returned.
                _oauthFlowStateMgr.OAuth1DeleteTokenInfo(sourceId, commandContext.EngineCallContext);

                _logger.Info(this,
                    $@"User logged in via {conn.Connector.ConnectorId}. user_id={upgradedTokenAndTokenSecret.user_id}, ExpiresInSeconds={upgradedTokenAndTokenSecret.ExpiresInSeconds}.",
                    commandContext.EngineCallContext.ToAdditionalInfo());
                // The JSON holds level 1, the encrypted token and secret, the creation date and
                // the expiry, as built by OAuthTokenInfo.
                return JsonUtils.ToJson(
                    OAuthTokenInfo.CreateOAuth1TokenInfo(_paramEncryptor, upgradedTokenAndTokenSecret, logWarning));
            }

            bool isOAuth2 = WebPackageConnectorHelper.GetOAuth2Property(connectionProperties.PropertiesList) != null;
            if (isOAuth2)
            {
                // The parsing block below fills this value: from the redirect pairs when state
                // verification is supported, or with the raw redirect value otherwise.
                string codeStr = string.Empty;
                var oauthWrapper = OAuthHelper.GetOAuth2Impl(conn);

                // Parse the code...
                try
                {
                    // Without state verification, the whole redirect value is used as the code and
                    // no stored state is checked.
                    if (oauthWrapper.SupportsStateVerification)
                    {
                        if (String.IsNullOrWhiteSpace(codeFromRedirect))
                            OAuthFlowHelper.ThrowInvalidOAuth2CodeEx(
                                eOAuth2Error.eOAuth2CodeIsEmptyAndConnectionHasFlagRequired,
                                "OAuth2 code is empty",
                                msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));

                        // The redirect value is split on ampersands with empty entries dropped.
                        // For example, code=abc&state=xyz&&version=2 gives the three entries
                        // code=abc, state=xyz and version=2.
                        var tokens = codeFromRedirect.Split(new[] {'&'}, StringSplitOptions.RemoveEmptyEntries);
                        // For connectors that put the access token itself in the redirect, that
                        // token is parsed instead of a code parameter. Either way, the result
                        // becomes codeStr.
                        if (oauthWrapper.HasTokenInRedirect)
                        {
                            // Some connectors return the token in the URL in redirect e.g. Azure Data Lake 
                            codeStr = OAuthFlowHelper.ParseOAuth2AccessToken(
                                tokens,
                                msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));
                        }
                        else
                        {
                            // Codes are usually returned in the URL in redirect
                            codeStr = OAuthFlowHelper.ParseOAuth2Parameter(
                                tokens,
                                "code",
                                msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));
                        }

                        string requestState = OAuthFlowHelper.ParseOAuth2Parameter(
                            tokens,
                            "state",
                            msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));

                        // The parsed version is used only in the trace message below.
                        var loginFlowVersion = OAuthFlowHelper.ParseOAuth2Parameter(
                            tokens,
                            "version",
                            "NONE",
                            msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));

                        if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
                            _logger.Trace(this,
                                $@"code={OAuthFlowHelper.Obfuscate(codeStr)}, state={OAuthFlowHelper.Obfuscate(requestState)}, version={loginFlowVersion}",
                                commandContext.EngineCallContext.ToAdditionalInfo());

                        // The checks run in order: no stored state, then an expired stored state,
                        // then a redirect state that differs from the stored one. Each check
                        // reports its own eOAuth2Error value.
                        var storedState = _oauthFlowStateMgr.OAuth2LoadState(sourceId, commandContext.EngineCallContext);
                        if (storedState.State == null)
                            OAuthFlowHelper.ThrowInvalidOAuth2CodeEx(
                                eOAuth2Error.eCouldNotLoadGetTokenStoredState,
                                "Could not load OAuth2 state",
                                msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));

                        if (storedState.IsExpired)
                            OAuthFlowHelper.ThrowInvalidOAuth2CodeEx(
                                eOAuth2Error.eReceivedExpiredRedirect,
                                "Expired OAuth2 state",
                                msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));

                        // This is an ordinal string comparison, so the redirect state must match
                        // the nonce saved by GetUrl exactly, including case.
                        if (requestState != storedState.State)
                            OAuthFlowHelper.ThrowInvalidOAuth2CodeEx(
                                eOAuth2Error.eReceivedMismatchedRedirect,
                                "Mismatched OAuth2 state",
                                msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));
                    }
                    else
                    {
                        codeStr = codeFromRedirect;
                    }
                }
                catch (OAuth2Exception ex)
                {
                    // OAuth2 exceptions raised while parsing reach the user with their message.
                    // Any other exception falls to the next catch and is reported as
                    // eCouldNotParseRedirect with the exception text included.
                    throw new UserNotificationException(ex.Message, ex);
                }
                catch (Exception ex)
                {
                    OAuthFlowHelper.ThrowInvalidOAuth2CodeEx(eOAuth2Error.eCouldNotParseRedirect,
                        $@"Failed parsing OAuth2 code: {ex}",
                        msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));
                }

                // Convert code to token...
                OAuth2Token tokenInfo = null;
                try
                {
                    var metadata = oauthWrapper.GetMetaData();
                    if (metadata.UsePkce)
                    {
                        // The verifier was saved by GetUrl when PKCE was on. A null or empty
                        // result is reported as eCouldNotLoadChallenge.
                        var pkceCodeVerifier = _oauthFlowStateMgr.OAuth2LoadPkceVerifier(sourceId, commandContext.EngineCallContext);
                        if (string.IsNullOrEmpty(pkceCodeVerifier))
                            OAuthFlowHelper.ThrowInvalidOAuth2CodeEx(
                                eOAuth2Error.eCouldNotLoadChallenge,
                                "Error verifying OAuth2 flow",
                                msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo()));

                        // The verifier is deleted before the exchange, so it is used for at most
                        // one conversion attempt even if ConvertCodeToToken throws.
                        _oauthFlowStateMgr.OAuth2DeletePkceVerifier(sourceId, commandContext.EngineCallContext);
                        tokenInfo = oauthWrapper.ConvertCodeToToken(codeStr, pkceCodeVerifier);
                    }
                    else
                    {
                        // Without PKCE, a null verifier is passed.
                        tokenInfo = oauthWrapper.ConvertCodeToToken(codeStr, null);
                    }
                }
                catch(Exception ex)
                {
                    _logger.Warn(this, OAuthFlowHelper.GetLogMessageWithDetails(
                        $@"Exception converting code to token", ex),
                        commandContext.EngineCallContext.ToAdditionalInfo());
                    // Conversion failures are logged with details and rethrown unchanged, unlike
                    // the parsing failures above, which are wrapped.
                    throw;
                }

                // Validation runs before the connector's finishing hook and before the stored
                // state is deleted.
                OAuthFlowHelper.ValidateOAuth2Token(tokenInfo);
                
                // Allow the connector to add in any extra globals or do any other work it may need at this point
                oauthWrapper.OnOAuthFlowFinished();

                // The state is deleted only after the exchange, the validation and the finishing
                // hook have run. Any exception before this point leaves the state stored.
                _oauthFlowStateMgr.OAuth2DeleteState(sourceId, commandContext.EngineCallContext);

                // LogInfo vs LogDebug: We want to log by default
                _logger.Info(this,
                    $@"User logged in via {conn.Connector.ConnectorId}. user_id={tokenInfo.user_id}, expires_in_seconds={tokenInfo.expires_in_seconds}.",
                    commandContext.EngineCallContext.ToAdditionalInfo());
                // The JSON carries level 2 and either the encrypted refresh token or, when none
                // was returned, the encrypted access token.
                return JsonUtils.ToJson(OAuthTokenInfo.CreateOAuth2TokenInfo(_paramEncryptor, tokenInfo,
                    msg => _logger.Warn(this, msg, commandContext.EngineCallContext.ToAdditionalInfo())));
            }

            // This is reached when neither OAuth property is present, matching the fallback in
            // GetUrl.
            throw new QwcException($@"The token type for source {connectorId} could not be determined.");
        }
    }
}
