using System;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// Calls the getter at most once, even from several threads. A null or default result is cached
    /// as well.
    /// </summary>
    public class SimpleCacher<T>
    {
        private readonly object _locker = new object();

        private T _cachedResult;
        private bool _hasRun;

        /// <summary>
        /// Thread-safe assess to the cached or realGetter where T doesn't care about IO.
        /// </summary>
        public T Get(Func<T> realGetter)
        {
            lock (_locker)
            {
                if(!_hasRun)
                {
                    // If the getter throws, _hasRun stays false, so the next call tries again.
                    _cachedResult = realGetter();
                    _hasRun = true;
                }
                return _cachedResult;
            }
        }
    }
}
