using System.Threading;

namespace SelneTro.ExtendedFramework
{
    /// <summary>
    /// Provides mechanism to monitor disposing state. The dispose method must call the Disposed sysinternal method.
    /// </summary>
    public class DisposeLock
    {
        /// <summary>
        /// Only these two values are ever stored, so any comparison against DISPOSED covers all
        /// states.
        /// </summary>
        private const int NOT_DISPOSED = 0;
        private const int DISPOSED = 1;

        /// <summary>
        /// Stored as int rather than bool because Interlocked.Exchange has no bool overload;
        /// volatile makes PeekDisposed see writes from other threads.
        /// </summary>
        private volatile int _disposed = NOT_DISPOSED;

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        public bool Disposed
        {
            /* This method CHANGES state of the object. It always swaps to DISPOSED */
            get { return System.Threading.Interlocked.Exchange(ref _disposed, DISPOSED) == DISPOSED; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is disposed. Variable is peeked only, the state won't be changed.
        /// </summary>
        public bool PeekDisposed
        {
            /* This method DOESN'T change state of the object. */
            get { return _disposed == DISPOSED; }
        }
    }
}
