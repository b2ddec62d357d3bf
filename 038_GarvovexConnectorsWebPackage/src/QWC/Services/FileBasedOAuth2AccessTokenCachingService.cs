/*
 * Stores OAuth2 access tokens through a serialisation service under a hash of the caller's key.
 * The token's sensitive items are encrypted before saving and decrypted after reading. Both
 * operations catch every exception and log a warning, so a failed read looks like a missing token
 * and a failed save is silent to the caller.
 */
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.QWC.Services
{
    public class FileBasedOAuth2AccessTokenCachingService : IOAuth2AccessTokenCachingService
    {
        private readonly ISerialisationService _serialisationService;
        private readonly IEncryptor _encTokenCache;
        private readonly IQwcLogger _logger;

        public FileBasedOAuth2AccessTokenCachingService(ISerialisationService serialisationService, IEncryptor encTokenCache, IQwcLogger logger)
        {
            _serialisationService = serialisationService;
            _encTokenCache = encTokenCache;
            _logger = logger;
        }

        public CachedOAuth2AccessToken Get(string key)
        {
            string hashedKey = string.Empty;
            try
            {
                hashedKey = Security.Hash(key);
                // When nothing is stored, Value is null and the null-conditional call returns null
                // without decrypting.
                return _serialisationService.GetObject<CachedOAuth2AccessToken>(hashedKey).Value?.DecryptSensitiveItems(_encTokenCache.Decrypt);
            }
            catch (System.Exception ex)
            {
                // If hashing itself threw, hashedKey is still empty in this message.
                _logger.Warn(this, ex, $"Exception while getting cached access token for (hashed) key={hashedKey}");
                return null;
            }
        }

        public void Save(string key, CachedOAuth2AccessToken token)
        {
            string hashedKey = string.Empty;
            try
            {
                hashedKey = Security.Hash(key);

                var encryptedToken = token.EncryptSensitiveItems(_encTokenCache.Encrypt);
                _serialisationService.SaveObject(hashedKey, encryptedToken);
            }
            catch (System.Exception ex)
            {
                _logger.Warn(this, ex, $"Exception while saving cached access token for (hashed) key={hashedKey}");
            }
        }
    }
}
