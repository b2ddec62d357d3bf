/*
 * A no-op cache shared through the single Default instance. Saves are discarded, reads return
 * null, ClearCache reports 0 items and DeleteCacheItemIfOlderThan reports false.
 */
using System;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.QWC.Services
{
    public class PlaceholderCache : ICache
    {
        /// <summary>
        /// The only instance, since the constructor is private. The connector factory hands it out
        /// as the user-specific cache.
        /// </summary>
        public static readonly ICache Default = new PlaceholderCache();

        private PlaceholderCache()
        {
            // Private constructor to prevent direct instantiation
        }

        public void ClearCache()
        { }

        public int ClearCache(string searchPattern, TimeSpan? ifOlderThan)
        { return 0; }

        public void SaveToCache(string key, string data)
        { }

        public bool DeleteCacheItemIfOlderThan(string key, TimeSpan deleteIfOlderThan)
        { return false; }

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
