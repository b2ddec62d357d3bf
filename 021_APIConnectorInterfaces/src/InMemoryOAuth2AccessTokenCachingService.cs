using System.Collections.Generic;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// Replacement tool which caches in memory.
    /// </summary>
    /// <remarks>
    /// BE WARNED the access tokens are not carried over 
    /// between requests since this is part of an interface
    /// </remarks>
    public class InMemoryOAuth2AccessTokenCachingService : IOAuth2AccessTokenCachingService
    {
        /// <summary>
        /// One instance keeps tokens only for its own lifetime, shared by all keys.
        /// </summary>
        private readonly Dictionary<string, CachedOAuth2AccessToken> _dictionary = new Dictionary<string, CachedOAuth2AccessToken>();
        private readonly object _lock = new object();
        
        public CachedOAuth2AccessToken Get(string key)
        {
            lock (_lock)
            {
                // A null or empty key returns null instead of throwing from the dictionary.
                if (string.IsNullOrEmpty(key))
                {
                    return null;
                }

                if (!_dictionary.ContainsKey(key))
                {
                    return null;
                }

                return _dictionary[key];
            }
        }


        public void Save(string key, CachedOAuth2AccessToken token)
        {
            lock (_lock)
            {
                // Overwrites any existing token; a null key throws here.
                _dictionary[key] = token;
            }
        }
    }
}
