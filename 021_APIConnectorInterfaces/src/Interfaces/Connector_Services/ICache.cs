using System;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface ICachedItem
    {
        DateTime CreatedAt { get; }


        string Data { get; }


    }

    /// <summary>
    /// Key-based string cache kept by the host.
    /// </summary>
    public interface ICache
    {
        /// <summary>
        /// Removes every cached item.
        /// </summary>
        void ClearCache();

        /// <param name="searchPattern"></param>
        /// <param name="ifOlderThan">May be null if don't want an age check !</param>
        int ClearCache(string searchPattern,TimeSpan? ifOlderThan);

        /// <summary>
        /// Stores data under key, replacing any earlier value.
        /// </summary>
        void SaveToCache(string key, string data);

        /// <summary>
        /// Deletes if it exists AND is more than provided age old.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="deleteIfOlderThan"></param>
        /// <returns></returns>
        bool DeleteCacheItemIfOlderThan(string key,TimeSpan deleteIfOlderThan);

        /// <summary>
        /// Use GetCachedItem when the age of the item also matters.
        /// </summary>
        string GetFromCache(string key);


        ICachedItem GetCachedItem(string key);

    }
}
