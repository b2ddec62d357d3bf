/*
 * Holds up to a fixed number of key/value pairs in an array used as a ring and finds them by
 * linear search on the key. Add writes the next slot in turn and overwrites whatever was there.
 * Get returns the value from the first slot whose key equals the given one, or default(T2) when
 * none matches.
 */
using System;
using SelneTro.Logging.Configuration;

namespace SelneTro.Logging.log4net.Layout.Pattern
{
    public class ValueCache<T1, T2>
    {
        #region Private fields

        private readonly int _cacheSize;
        //object to sync on for the cache
        private static readonly object _syncRoot = new object();
        private int _currentIndex;
        private readonly CachedObject<T1,T2>[] _cache;

        #endregion

        #region Constructor

        public ValueCache(int cacheSize)
        {
            if (cacheSize < 0)
            {
                throw new ArgumentException("cacheSize must be > 0.");    
            }
            _cacheSize = cacheSize;
            _cache = new CachedObject<T1,T2>[_cacheSize];
        }
        #endregion
        #region Public methods
        public void Add(T1 key, T2 value)
        {
            lock (_syncRoot)
            {
                // The index moves forward before the write, so with a size of 3 the first three
                // Adds fill slots 1, 2 and 0, and the fourth overwrites slot 1.
                _currentIndex = GetNextIndex();
                _cache[_currentIndex] = new CachedObject<T1, T2>(key, value);
            }
            
        }
      
        public T2 Get(T1 key)
        {
            lock (_syncRoot)
            {
                for (var i = 0; i < _cacheSize; i++)
                {
                    var tempItem = _cache[i];
                    if (tempItem != null)
                    {
                        // Repeated Adds can leave duplicate keys in the ring; the match in the
                        // lowest slot index is returned.
                        if (tempItem.Key.Equals(key))
                        {
                            return tempItem.Value;
                        }
                    }
                }
                return default(T2);
            }
        }

        private int GetNextIndex()
        {
            var tempIndex = _currentIndex + 1;
            return tempIndex < _cacheSize ? tempIndex : 0;
                
        }
        #endregion
    }

    internal class CachedObject<T1, T2>
    {
        public T1 Key { get; private set; }
        public T2 Value { get; private set; }

        public CachedObject(T1 key, T2 value)
        {
            Key = key;
            Value = value;
        }
    }
}
