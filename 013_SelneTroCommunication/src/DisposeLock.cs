/*
 * Provides a one-shot dispose flag shared across threads. The first read of Disposed claims it
 * atomically, and later reads report it as already taken.
 */
using System.Threading;

namespace SelneTro.Communication
{
    internal class DisposeLock
    {
        private const int NOT_DISPOSED = 0, DISPOSED = 1;

        private volatile int _disposed;

        public bool Disposed
        {
            get
            {
                // Sets the flag and returns the old value, so only one caller sees false. For
                // example, the first read gives false and every later read gives true.
                int previousValue = Interlocked.Exchange(ref _disposed, DISPOSED);
                return previousValue == DISPOSED;
            }
        }

        public bool PeekDisposed
        {
            get
            {
                return _disposed == DISPOSED;
            }
        }
    }
}
