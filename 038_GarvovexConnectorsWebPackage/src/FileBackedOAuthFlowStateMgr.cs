/*
 * Stores the same short-lived OAuth flow data as the cache-backed manager, but in fixed-name files
 * inside a directory that IPathService derives from the source id and the checked user id; the
 * tenant id is not part of that location. Each file is a string dictionary written through
 * ObjectSerializer, and each secret is encrypted on its own with the "TempStateEncryptor"
 * encryptor. Nothing expires: a file stays until a delete method removes it through DeleteFile.
 * DeleteFile logs a failed deletion as a warning instead of throwing.
 */
using Autofac.Features.AttributeFilters;
using GarvovexView.Qvx.QvxLibrary;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.SDK.Common.Utilities;
using Garvovex.Connectors.WebPackage.Services;
using System;
using System.Collections.Generic;
using System.IO;
namespace Garvovex.Connectors.WebPackage
{
    public class FileBackedOAuthFlowStateMgr : IOAuthFlowStateMgr
    {
        private readonly IPathService  _pathService;
        private readonly IEncryptor _encOAuthCaching;
        private readonly IQwcLogger _logger;

        public FileBackedOAuthFlowStateMgr([KeyFilter("TempStateEncryptor")] IEncryptor encOAuthCaching,
            IPathService pathService,
            IQwcLogger logger)
        {
            _encOAuthCaching = encOAuthCaching;
            _pathService = pathService;
            _logger = logger;
        }

        /// <summary>
        /// Save, load and delete all use this name. Changing it leaves files written under the old
        /// name unread and undeleted.
        /// </summary>
        public static readonly string TokenInfoFileName = "OAuth1TokenInfo.tmp";

        public void OAuth1SaveTokenInfo(string sourceId, EngineCallContext engineCallContext, 
            TokenAndTokenSecret tokenAndTokenSecret)
        {
            var dir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), true);
            var tempFile = Path.Combine(dir, TokenInfoFileName);
            var tmpFileContents = new Dictionary<string, string>();
            // Token and secret are encrypted as two separate values, not as one JSON text as in
            // the cache-backed manager. Data written by one manager can't be read by the other.
            tmpFileContents["tokenEncryptedTmp"] = _encOAuthCaching.Encrypt(tokenAndTokenSecret.Token);
            tmpFileContents["tokenSecretEncryptedTmp"] = _encOAuthCaching.Encrypt(tokenAndTokenSecret.TokenSecret);
            ObjectSerializer.Serialize(tempFile, tmpFileContents);
            if (_logger.Level <= eLogLevel.TRACE)
                _logger.Trace(this, $"Saved OAuth1 token info to '{tempFile}'", engineCallContext.ToAdditionalInfo());
        }

        public TokenAndTokenSecret OAuth1LoadTokenInfo(string sourceId, EngineCallContext engineCallContext)
        {
            var dir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), true);
            var tempFile = Path.Combine(dir, TokenInfoFileName);
            // An absent file falls through to the warning and a null return. That matches a cache
            // miss in the cache-backed manager.
            if (File.Exists(tempFile))
            {
                var tmpFileContents = ObjectSerializer.Deserialize<Dictionary<string, string>>(tempFile);
                var tokenAndTokenSecret = new TokenAndTokenSecret();
                // The indexer throws KeyNotFoundException if the file was written without either
                // key, so only files from OAuth1SaveTokenInfo load.
                tokenAndTokenSecret.Token = _encOAuthCaching.Decrypt(tmpFileContents["tokenEncryptedTmp"]);
                tokenAndTokenSecret.TokenSecret = _encOAuthCaching.Decrypt(tmpFileContents["tokenSecretEncryptedTmp"]);
                if (_logger.Level <= eLogLevel.TRACE)
                    _logger.Trace(this, $"Loaded OAuth1 token info from '{tempFile}'", engineCallContext.ToAdditionalInfo());
                return tokenAndTokenSecret;
            }
            else
            {
                _logger.Warn(this, $"Could not load OAuth1 token info from '{tempFile}'", engineCallContext.ToAdditionalInfo());
            }
            return null;
        }

        public void OAuth1DeleteTokenInfo(string sourceId, EngineCallContext engineCallContext)
        {
            var dir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), true);
            DeleteFile(dir, engineCallContext, TokenInfoFileName);
        }

        public static readonly string StateFileName = "OAuth2State.tmp";

        public void OAuth2SaveState(string sourceId, EngineCallContext engineCallContext, string state)
        {
            var dir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), true);
            var tempFile = Path.Combine(dir, StateFileName); 
            var tmpFileContents = new Dictionary<string, string>();
            // Only the state value is encrypted; the timestamp next to it stays plain text.
            tmpFileContents["state"] = _encOAuthCaching.Encrypt(state);
            // The recorded value is the local time of saving. StoredState.Create receives it as a
            // string.
            tmpFileContents["expiryDateTime"] = DateTime.Now.EXT_ToStringInvariant(CONSTS.FormatStrings.UNAMBIGUOUS_DATE_TIME_FORMAT_STRING);
            ObjectSerializer.Serialize(tempFile, tmpFileContents);
            if (_logger.Level <= eLogLevel.TRACE)
                _logger.Trace(this, $"Saved OAuth2 state to '{tempFile}'", engineCallContext.ToAdditionalInfo());
        }

        public StoredState OAuth2LoadState(string sourceId, EngineCallContext engineCallContext)
        {
            var dir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), true);
            var tempFile = Path.Combine(dir, StateFileName);
            if (File.Exists(tempFile))
            {
                var tmpFileContents = ObjectSerializer.Deserialize<Dictionary<string, string>>(tempFile);
                var state = _encOAuthCaching.Decrypt(tmpFileContents["state"]);
                var expiryDateTime = tmpFileContents["expiryDateTime"];
                if (_logger.Level <= eLogLevel.TRACE)
                    _logger.Trace(this, $"Loaded OAuth2 state from '{tempFile}'", engineCallContext.ToAdditionalInfo());
                
                // The logging callback lets StoredState.Create report warnings together with this
                // request's context.
                Action<Exception, string> wl = (ex, msg) => _logger.Warn(this, ex, msg, engineCallContext.ToAdditionalInfo());
                return StoredState.Create(state, expiryDateTime, wl);
            }
            else
            {
                _logger.Warn(this, $"Could not load OAuth2 state from '{tempFile}'", engineCallContext.ToAdditionalInfo());
                // A missing file yields StoredState.Empty rather than null, so callers can treat
                // every result the same way.
                return StoredState.Empty;
            }
        }

        public void OAuth2DeleteState(string sourceId, EngineCallContext engineCallContext)
        {
            var dir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), true);
            DeleteFile(dir, engineCallContext, StateFileName);
        }

        public static readonly string StatePkceCodeVerifierFileName = "OAuthPkceState.tmp";

        public void OAuth2SavePkceCodeVerifier(string sourceId, EngineCallContext engineCallContext, string pkceCodeVerifier)
        {
            var dir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), true);
            var tempFile = Path.Combine(dir, StatePkceCodeVerifierFileName);
            var tmpFileContents = new Dictionary<string, string>();
            tmpFileContents["code_verifier"] = _encOAuthCaching.Encrypt(pkceCodeVerifier);
            ObjectSerializer.Serialize(tempFile, tmpFileContents);
            _logger.Trace(this, $"Saved PKCE code_verifier to '{tempFile}'", engineCallContext.ToAdditionalInfo());
        }

        public string OAuth2LoadPkceVerifier(string sourceId, EngineCallContext engineCallContext)
        {
            var dir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), true);
            var tempFile = Path.Combine(dir, StatePkceCodeVerifierFileName);
            if (File.Exists(tempFile))
            {
                var tmpFileContents = ObjectSerializer.Deserialize<Dictionary<string, string>>(tempFile);
                // The key is checked before decrypting, so a malformed file raises QwcException
                // and not KeyNotFoundException. A missing file returns null instead.
                if (!tmpFileContents.ContainsKey("code_verifier"))
                {
                    throw new QwcException("code_verifier not found");
                }
                var pkceCodeVerifier = _encOAuthCaching.Decrypt(tmpFileContents["code_verifier"]);
                _logger.Trace(this, $"Loaded PKCE verifier from '{tempFile}'", engineCallContext.ToAdditionalInfo());
                return pkceCodeVerifier;
            }
            else
            {
                _logger.Warn(this, $"Could not load PKCE verifier from '{tempFile}'", engineCallContext.ToAdditionalInfo());
                return null; // For older sources...
            }
        }

        public void OAuth2DeletePkceVerifier(string sourceId, EngineCallContext engineCallContext)
        {
            var dir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), true);
            DeleteFile(dir, engineCallContext, StatePkceCodeVerifierFileName);
        }

        /// <summary>
        /// Builds the path the same way as the save methods, so a file can be deleted by name
        /// alone.
        /// </summary>
        private void DeleteFile(string dir, EngineCallContext engineCallContext, string name)
        {
            var tempFile = Path.Combine(dir, name);
            // A missing file is a silent no-op and logs no warning, so a delete can be repeated
            // without harm.
            if (File.Exists(tempFile))
            {
                try
                {
                    File.Delete(tempFile);
                    // The trace line is written only after File.Delete succeeds. A failure skips
                    // it and reaches the catch.
                    if (_logger.Level <= eLogLevel.TRACE)
                        _logger.Trace(this, $"Deleted '{tempFile}'", engineCallContext.ToAdditionalInfo());
                }
                catch (Exception ex)
                {
                    _logger.Warn(this, $"Could not delete '{tempFile}' ({ex.Message})", engineCallContext.ToAdditionalInfo());
                    // Ignore (e.g. different process reading would result in a locked file: Request 1 Started => Load OAuth1..., Request 2 Started => Save (due to options) OAuth1..., Request 1 Continued => Delete OAuth1...)
                }
            }
        }
    }
}
