/*
 * An ICache that stores nothing: saves are ignored, reads return null, and the clear and delete
 * calls report 0 or false. The private constructor makes Default the only instance, for code that
 * needs an ICache but no caching.
 */
using System;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces
{
    public class NotACache : ICache
    {
        private NotACache()
        {
            
        }
        
        public static readonly NotACache Default = new NotACache();
        
        public void ClearCache()
        {
            // Do nothing
        }

        public int ClearCache(string searchPattern, TimeSpan? ifOlderThan)
        {
            // Do nothing
            return 0;
        }

        public void SaveToCache(string key, string data)
        {
            // Do nothing
        }

        public bool DeleteCacheItemIfOlderThan(string key, TimeSpan deleteIfOlderThan)
        {
            // Do nothing
            return false;
        }

        /// <summary>
        /// Returning null here makes every lookup a miss.
        /// </summary>
        public string GetFromCache(string key)
        {
            return null;
        }

        public ICachedItem GetCachedItem(string key)
        {
            return null;
        }
    }
}
