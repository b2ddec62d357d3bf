/*
 * Wraps another ICache and encrypts each stored value with Windows DPAPI (ProtectedData) in the
 * current-user scope: text is UTF-8 encoded, protected, Base64 encoded and handed to the wrapped
 * cache, and reads reverse those steps. Keys, clearing and deletion pass straight through. Every
 * call into the wrapped cache is serialized on one lock per wrapper, and save or read failures are
 * logged as warnings rather than thrown, reads then returning null.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
    /// <summary> 
    /// Needed by APIs where you are sure you can trust the localhost but you need
    /// a way to cache data between runs, user input data being a perfect example.
    /// This can wrap any of the other ICache implementations. </summary>
    public sealed class EncryptedCacheWrapper : ICache
    {
        #region Private static variables

        /// <summary>
        /// Passed to both Protect and Unprotect; values can be read back only with the same bytes
        /// and under the Windows user that wrote them.
        /// </summary>
        private static readonly byte[] Entropy = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
        #endregion

        #region Private variables

        private readonly ICache _wrappedCache;
        private readonly IQwcLogger _logger;
        /// <summary>
        /// The lock belongs to this wrapper instance, so it orders calls made through this wrapper
        /// only, not other users of the wrapped cache.
        /// </summary>
        private readonly object _lock = new object();
        #endregion

        #region Constructor

        public EncryptedCacheWrapper(ICache wrappedCache, IQwcLogger logger)
        {
            _wrappedCache = wrappedCache;
            _logger = logger;
        }
        #endregion

        #region Public methods

        public void ClearCache()
        {
            lock (_lock)
            {
                _wrappedCache.ClearCache();
            }
        }

        public int ClearCache(string searchPattern, TimeSpan? ifOlderThan)
        {
            lock (_lock)
            {
                return _wrappedCache.ClearCache(searchPattern, ifOlderThan);
            }
        }

        public void SaveToCache(string key,
                                string data)
        {
            // An empty key throws before any locking, while null data returns silently, leaving
            // any existing entry untouched.
            if (String.IsNullOrEmpty(key))
            {
                throw new ArgumentException("key cannot be null or empty");
            }
            if (data == null)
            {
                return;
            }
            lock (_lock)
            {
                try
                {
                    // The wrapped cache only ever sees Base64 ciphertext; an encryption or storage
                    // failure is logged with the key and not rethrown.
                    var protectedStr = Convert.ToBase64String(Protect(Encoding.UTF8.GetBytes(data)));
                    _wrappedCache.SaveToCache(key, protectedStr);
                }
                catch (Exception exc)
                {
                    _logger.Warn(this, exc, "Failure saving to cache (key=" + key + ")");
                }
            }
        }

        public bool DeleteCacheItemIfOlderThan(string key, TimeSpan deleteIfOlderThan)
        {
            lock (_lock)
            {
                return _wrappedCache.DeleteCacheItemIfOlderThan(key, deleteIfOlderThan);
            }
        }

        public string GetFromCache(string key)
        {
            // Unlike SaveToCache, an empty key only logs a warning and the lookup still goes to
            // the wrapped cache.
            if (String.IsNullOrEmpty(key))
            {
                _logger.Warn(this, "GetFromCache key null or empty");
            }
            lock (_lock)
            {
                try
                {
                    var val = _wrappedCache.GetFromCache(key);
                    if (val == null)
                    {
                        return null;
                    }
                    // Stored text that is not valid Base64 or cannot be decrypted, for example
                    // because another Windows user wrote it, is logged and reported as null, the
                    // same as a miss.
                    return Encoding.UTF8.GetString(Unprotect(Convert.FromBase64String(val)));
                }
                catch (Exception exc)
                {
                    _logger.Warn(this, exc, "Failure getting from cache (key=" + key + ")");
                    return null;
                }
            }
        }

        public ICachedItem GetCachedItem(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                _logger.Warn(this, "GetCachedItem key null or empty");
            }
            lock (_lock)
            {
                try
                {
                    var item = _wrappedCache.GetCachedItem(key);
                    if (item == null || item.Data == null)
                    {
                        return null;
                    }
                    // The creation time is kept from the stored item so age checks see when it was
                    // written; only the data is decrypted into the new CachedItem.
                    var age = item.CreatedAt;
                    var val = Encoding.UTF8.GetString(Unprotect(Convert.FromBase64String(item.Data)));
                    return new CachedItem(age, val);
                }
                catch (Exception exc)
                {
                    _logger.Warn(this, exc, "Failure getting item from cache (key=" + key + ")");
                    return null;
                }
            }
        }
        #endregion

        #region Private methods

        private static byte[] Protect(byte[] data)
        {
            // CurrentUser scope ties the ciphertext to the Windows account running the process.
            return ProtectedData.Protect(data, Entropy, DataProtectionScope.CurrentUser);
        }

        private static byte[] Unprotect(byte[] data)
        {
            return ProtectedData.Unprotect(data, Entropy, DataProtectionScope.CurrentUser);
        }
        #endregion
    }
}
