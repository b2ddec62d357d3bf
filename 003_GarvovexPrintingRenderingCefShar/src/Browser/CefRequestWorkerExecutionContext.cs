using System;
using System.Threading;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
    /// <summary>
    /// Holds the status, cancellation source and thread of one rendering worker; status reads and
    /// writes share one lock.
    /// </summary>
    class CefRequestWorkerExecutionContext : IDisposable
    {
        public enum RenderStatus
        {
            Initializing,
            Starting,
            Running,
            Waiting,
            Stopped,
            Crashed
        }

        private readonly Object _workerStatusLock = new Object();
        private readonly CancellationTokenSource _workerCancellationTs = new CancellationTokenSource();
        public readonly Guid Id;

        private RenderStatus _status;

        internal Thread WorkerThread;

        public CefRequestWorkerExecutionContext(Guid id)
        {
            Id = id;
        }

        /// <summary>
        ///     Gets the status of the underlying worker thread with reference to the final CEF browser instance for rendering.
        /// </summary>
        /// <value>
        ///     If <c>true</c> the worker has not been stopped.
        /// </value>
        public bool IsAlive
        {
            get
            {
                lock (_workerStatusLock)
                {
                    // Every state except Stopped counts as alive, Crashed included.
                    return _status != RenderStatus.Stopped;
                }
            }
        }

        /// <summary>
        ///     Gets if the worker is free for picking up additional work.
        /// </summary>
        /// <value>
        ///     If <c>true</c> the worker is not busy and alive.
        /// </value>
        public bool IsFree
        {
            get
            {
                lock (_workerStatusLock)
                {
                    // Free means alive and not Running, so Initializing, Starting, Waiting and
                    // Crashed workers all count as free.
                    return (_status != RenderStatus.Running) && (IsAlive);
                }
            }
        }

        /// <summary>
        ///     Gets the cancellation token of the underlying worker thread with reference to the final CEF browser 
        ///     instance for rendering.
        /// </summary>
        public CancellationToken CancToken
        {
            get
            {
                ThrowIfDisposed();
                return _workerCancellationTs.Token;
            }
        }

        public void SetStatus(RenderStatus status)
        {
            lock (_workerStatusLock)
            {
                _status = status;
            }
        }

        /// <summary>
        /// Stops the underlying worker thread for this context.
        /// </summary>
        /// <param name="timeout">Amount of time to join to the worker thread.</param>
        /// <returns><c>True</c> iff the underlying thread joined.</returns>
        public bool StopWorker(TimeSpan timeout)
        {
            ThrowIfDisposed();
            // Cancellation comes first so the worker can see the request; Join then waits only up
            // to the timeout and returns false when the thread is still running.
            _workerCancellationTs.Cancel();
            // WorkerThread must already be set before this call, or it throws.
            return WorkerThread.Join(timeout);
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException($"The worker context has already been disposed.");
            }
        }

        #region IDisposable Support

        private bool _disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // The token source is disposed only on an explicit Dispose; after that, CancToken
                // and StopWorker throw ObjectDisposedException.
                _workerCancellationTs.Dispose();
            }

            _disposed = true;
        }

        ~CefRequestWorkerExecutionContext()
        {
            Dispose(false);
        }
        #endregion
    }
}
