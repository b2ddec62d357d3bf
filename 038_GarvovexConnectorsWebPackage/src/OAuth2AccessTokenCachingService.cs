/*
 * Caches OAuth2 access tokens with their sensitive items encrypted, under keys made from a prefix
 * and a hash of the caller's key. Save encrypts through the encryptor registered as
 * "TempStateEncryptor" before writing with CACHE_MINUTES, and Get decrypts with the same encryptor
 * after reading, so both depend on that one instance. Neither method lets an exception escape:
 * failures are logged as warnings, and Get then returns null.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Autofac.Features.AttributeFilters;
using GarvovexView.Qvx.QvxLibrary.Services;
using System;

namespace Garvovex.Connectors.WebPackage
{
    public class OAuth2AccessTokenCachingService : IOAuth2AccessTokenCachingService
    {
        /// <summary>
        /// Passed to SaveObject as the lifetime of every saved token.
        /// </summary>
        private const int CACHE_MINUTES = 3600;

        private readonly ICachingService _cachingService;
        private readonly IEncryptor _encTokenCache;
        private readonly IQwcLogger _logger;
        private readonly string _prefix;

        /// <summary>
        /// KeyFilter makes Autofac inject the IEncryptor registered under the key
        /// "TempStateEncryptor" rather than any other IEncryptor registration.
        /// </summary>
        public OAuth2AccessTokenCachingService(string prefix, ICachingService cachingService, [KeyFilter("TempStateEncryptor")]IEncryptor encTokenCache, IQwcLogger logger)
        {
            _cachingService = cachingService;
            _encTokenCache = encTokenCache;
            _logger = logger;
            _prefix = prefix;
            if (_logger.Level <= eLogLevel.trace)
            {
                _logger.Trace(this, string.Format("Created with {0}", cachingService.GetType()));
            }
        }

        /// <summary>
        /// Only the hashed form reaches the cache and the log lines, never the raw key.
        /// </summary>
        private string getSecureKey(string key)
        {
            // probably not strictly neccessary since key is already secure, but keep as is.
            return _prefix + "_" + APIConnectorInterfaces.Helpers.Security.Hash(key);
        }

        public CachedOAuth2AccessToken Get(string key)
        {
            // Set before the try so the catch can log it; it stays empty if building the key
            // itself fails.
            var securedKey = string.Empty;

            try
            {
                securedKey = getSecureKey(key);
                var result = _cachingService.GetObject<CachedOAuth2AccessToken>(securedKey);
                if (result.WasFound)
                {
                    if (_logger.Level <= eLogLevel.trace)
                    {
                        _logger.Trace(this, "GetObject called with hashedKey=" + securedKey + ", result was found");
                    }
                    // A found entry with a null Result also yields null.
                    return result.Result?.DecryptSensitiveItems(_encTokenCache.Decrypt);
                }
                if (_logger.Level <= eLogLevel.trace)
                {
                    _logger.Trace(this, "Get called with hashedKey=" + securedKey + ", result was not found");
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(this, ex, "Exception while getting cached access token, hashedKey=" + securedKey);
            }
            return null;
        }

        public void Save(string key, CachedOAuth2AccessToken token)
        {
            var securedKey = string.Empty;
            try
            {
                securedKey = getSecureKey(key);
                // Encrypted before the write, so a failure here leaves the cache untouched.
                var encryptedToken = token.EncryptSensitiveItems(_encTokenCache.Encrypt);
                _cachingService.SaveObject(securedKey, encryptedToken, CACHE_MINUTES);
                if (_logger.Level <= eLogLevel.trace)
                {
                    _logger.Trace(this, "SaveObject called with, hashedKey=" + securedKey);
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(this, ex, "Exception while saving cached access token, hashedKey=" + securedKey);
            }
        }
    }
}
