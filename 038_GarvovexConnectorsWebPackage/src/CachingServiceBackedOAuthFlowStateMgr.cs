/*
 * Keeps short-lived OAuth flow data in an injected caching service: the OAuth1 token and secret,
 * the OAuth2 state with a timestamp, and the PKCE code verifier. Each kind has its own key builder
 * that joins source id, tenant id, the checked user id and a fixed suffix, so save, load and
 * delete for one kind always address the same entry. A save serializes to JSON, encrypts the whole
 * text with the encryptor registered under "TempStateEncryptor" and stores it with a lifetime of
 * 600. A load reverses those steps, or returns null or StoredState.Empty when the entry is missing
 * or empty.
 */
using Autofac.Features.AttributeFilters;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Services;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.Services;
using System;
using System.Collections.Generic;
namespace Garvovex.Connectors.WebPackage
{
    public class CachingServiceBackedOAuthFlowStateMgr : IOAuthFlowStateMgr
    {
        private readonly ICachingService _cachingService;
        private readonly IEncryptor _encOauthFlow;
        private readonly string _cachingServiceType;
        private readonly IQwcLogger _logger;
        public CachingServiceBackedOAuthFlowStateMgr([KeyFilter("TempStateEncryptor")] IEncryptor encOauthFlow,
            ICachingService cachingService, 
            IQwcLogger logger)
        {
            _encOauthFlow = encOauthFlow;
            _cachingService = cachingService;
            // The runtime type name is read once here and only used to say in log messages which
            // cache implementation held an entry.
            _cachingServiceType = _cachingService.GetType().Name;
            _logger = logger;
        }

        /// <summary>
        /// The key carries tenant and user so one user's token never overwrites another's. For
        /// example, sourceId "src", tenant "t1" and a user id that UserIdChecker.Check returns as
        /// "u1" give "src_t1_u1_TokenInfo".
        /// </summary>
        private string BuildOAuth1TokenInfoKey(string sourceId, EngineCallContext engineCallContext)
        {
            QwcIntegratedHelpers.CheckTenantId(engineCallContext.TenantId, _logger, nameof(BuildOAuth1TokenInfoKey));
            return sourceId + "_" + engineCallContext.TenantId + "_" + UserIdChecker.Check(engineCallContext.UserId) + "_TokenInfo";
        }

        public void OAuth1SaveTokenInfo(string sourceId, EngineCallContext engineCallContext, 
            TokenAndTokenSecret tokenAndTokenSecret)
        {
            var tokenAndSecretAsJson = tokenAndTokenSecret.ToJson();
            // The whole JSON text is encrypted as one value, so the cache never holds the token or
            // the secret in readable form.
            var contents = _encOauthFlow.Encrypt(tokenAndSecretAsJson);
            var key = BuildOAuth1TokenInfoKey(sourceId, engineCallContext);
            // 600 is the entry's lifetime, in whatever unit the caching service uses. After that a
            // load finds nothing and returns null.
            _cachingService.SaveValue(key, contents, 600);
            // Checking the level first skips building the message and the AdditionalInfo when
            // trace logging is off.
            if (_logger.Level <= eLogLevel.TRACE)
                _logger.Trace(this, $"Saved OAuth1 token info to '{key}' in {_cachingServiceType}", engineCallContext.ToAdditionalInfo());
        }

        public TokenAndTokenSecret OAuth1LoadTokenInfo(string sourceId, EngineCallContext engineCallContext)
        {
            var key = BuildOAuth1TokenInfoKey(sourceId, engineCallContext);
            var contents = _cachingService.GetValue(key);
            // A missing entry and an empty entry are treated the same way. Expiry is an expected
            // cause, so the method only warns and does not throw.
            if (string.IsNullOrEmpty(contents))
            {
                _logger.Warn(this, $"No OAuth1 token found at '{key}' in {_cachingServiceType}", engineCallContext.ToAdditionalInfo());
                return null;
            }
            
            var tokenAndSecretAsJson = _encOauthFlow.Decrypt(contents);
            // The decrypted text must be the JSON written by OAuth1SaveTokenInfo, so a change to
            // one format needs the same change in the other.
            var tokenAndTokenSecret = tokenAndSecretAsJson.ParseJson<TokenAndTokenSecret>();
            if (_logger.Level <= eLogLevel.TRACE)
                _logger.Trace(this, $"Loaded OAuth1 token info from '{key}' in {_cachingServiceType}", engineCallContext.ToAdditionalInfo());
            return tokenAndTokenSecret;
        }

        // Ideally we shouldn't delete the OAuth token, but OAuth1 authentication always requires it from the client, so deleting aligns with existing behaviour
        public void OAuth1DeleteTokenInfo(string sourceId, EngineCallContext engineCallContext)
        {
            var key = BuildOAuth1TokenInfoKey(sourceId, engineCallContext);
            _cachingService.Remove(key);
        }

        /// <summary>
        /// This builder uses the "_State" suffix, so OAuth2 state never collides with the token or
        /// verifier entries for the same source, tenant and user.
        /// </summary>
        private string BuildOAuth2StateKey(string sourceId, EngineCallContext engineCallContext)
        {
            QwcIntegratedHelpers.CheckTenantId(engineCallContext.TenantId, _logger, nameof(BuildOAuth2StateKey));
            return sourceId + "_" + engineCallContext.TenantId + "_" + UserIdChecker.Check(engineCallContext.UserId) + "_State";
        }

        public void OAuth2SaveState(string sourceId, EngineCallContext engineCallContext, string state)
        {
            var key = BuildOAuth2StateKey(sourceId, engineCallContext);
            // "expiryDateTime" holds the local time of saving, in the invariant unambiguous
            // format. StoredState.Create later receives it as a string and does not get a
            // DateTime.
            var stateAndExpiryAsJson = new Dictionary<string, string>
            {
                ["state"] = state,
                ["expiryDateTime"] = DateTime.Now.EXT_ToStringInvariant(CONSTS.FormatStrings.UNAMBIGUOUS_DATE_TIME_FORMAT_STRING)
            }.ToJson();
            var contents = _encOauthFlow.Encrypt(stateAndExpiryAsJson);
            _cachingService.SaveValue(key, contents, 600);
            if (_logger.Level <= eLogLevel.TRACE)
                _logger.Trace(this, $"Saved OAuth2 state to '{key}' in {_cachingServiceType}", engineCallContext.ToAdditionalInfo());
        }

        public StoredState OAuth2LoadState(string sourceId, EngineCallContext engineCallContext)
        {
            var key = BuildOAuth2StateKey(sourceId, engineCallContext);
            var contents = _cachingService.GetValue(key);
            if (string.IsNullOrEmpty(contents))
            {
                _logger.Warn(this, $"No OAuth2 state found at '{key}' in {_cachingServiceType}", engineCallContext.ToAdditionalInfo());
                return StoredState.Empty; // cached items expire, so this is expected to sometimes happen
            }

            var stateAndExpiryDictAsContents = _encOauthFlow.Decrypt(contents);
            var stateAndExpiryAsDictionary = stateAndExpiryDictAsContents.ParseJson<Dictionary<string, string>>();
            // The Dictionary indexer throws KeyNotFoundException if the decrypted JSON lacks
            // either key, so only entries written by OAuth2SaveState load cleanly.
            var state = stateAndExpiryAsDictionary["state"];
            var expiryDateTime = stateAndExpiryAsDictionary["expiryDateTime"];
            if (_logger.Level <= eLogLevel.TRACE)
                _logger.Trace(this, $"Loaded OAuth2 state from '{key}' in {_cachingServiceType}", engineCallContext.ToAdditionalInfo());

            // The callback is handed to StoredState.Create so that any warning it reports is
            // logged with this call's context attached.
            Action<Exception, string> wl = (ex, msg) => _logger.Warn(this, ex, msg, engineCallContext.ToAdditionalInfo());
            return StoredState.Create(state, expiryDateTime, wl);
        }

        public void OAuth2DeleteState(string sourceId, EngineCallContext engineCallContext)
        {
            var key = BuildOAuth2StateKey(sourceId, engineCallContext);
            _cachingService.Remove(key);
        }

        private string BuildOAuth2PkceCodeVerifierKey(string sourceId, EngineCallContext engineCallContext)
        {
            QwcIntegratedHelpers.CheckTenantId(engineCallContext.TenantId, _logger, nameof(BuildOAuth2PkceCodeVerifierKey));
            // The "_pkce_code_verifier" suffix keeps the verifier separate from the state entry,
            // so each can be deleted on its own.
            return sourceId + "_" + engineCallContext.TenantId + "_" + UserIdChecker.Check(engineCallContext.UserId) + "_pkce_code_verifier";
        }

        public void OAuth2SavePkceCodeVerifier(string sourceId, EngineCallContext engineCallContext, string pkceCodeVerifier)
        {
            var key = BuildOAuth2PkceCodeVerifierKey(sourceId, engineCallContext);
            // The verifier is wrapped in a one-key JSON object. The load method then checks for
            // that key, which tells a malformed entry apart from a missing one.
            var contentsAsJson = new Dictionary<string, string>
            {
                ["code_verifier"]= pkceCodeVerifier
            }.ToJson();
            var contents = _encOauthFlow.Encrypt(contentsAsJson);
            _cachingService.SaveValue(key, contents, 600);
            _logger.Trace(this, $"Saved PKCE code_verifier to '{key}' in {_cachingServiceType}", engineCallContext.ToAdditionalInfo());
        }

        public string OAuth2LoadPkceVerifier(string sourceId, EngineCallContext engineCallContext)
        {
            var key = BuildOAuth2PkceCodeVerifierKey(sourceId, engineCallContext);
            var contents = _cachingService.GetValue(key);
            if (string.IsNullOrEmpty(contents))
            {
                _logger.Warn(this, $"No PKCE verifier found at '{key}' in {_cachingServiceType}", engineCallContext.ToAdditionalInfo());
                return null; // For older sources...
            }

            var contentsDictAsContents = _encOauthFlow.Decrypt(contents);
            var contentsAsDictionary = contentsDictAsContents.ParseJson<Dictionary<string, string>>();
            // Here the entry exists but has the wrong shape. That case throws, whereas a missing
            // entry returns null.
            if (!contentsAsDictionary.ContainsKey("code_verifier"))
            {
                throw new QwcException("code_verifier not found");
            }
            var pkceCodeVerifier = contentsAsDictionary["code_verifier"];
            _logger.Trace(this, $"Loaded PKCE verifier from '{key}' in {_cachingServiceType}", engineCallContext.ToAdditionalInfo());
            return pkceCodeVerifier;
        }

        public void OAuth2DeletePkceVerifier(string sourceId, EngineCallContext engineCallContext)
        {
            var key = BuildOAuth2PkceCodeVerifierKey(sourceId, engineCallContext);
            _cachingService.Remove(key);
        }
    }
}
