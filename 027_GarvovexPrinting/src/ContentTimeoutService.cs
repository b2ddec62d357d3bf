/*
 * Tracks absolute deadlines for content requests and calls a handler for each request whose
 * deadline has passed. Two indexes are kept in step under one lock: request id to deadline and
 * handler, and deadline to the requests due at that instant, sorted earliest first. The
 * constructor starts a background loop that checks every eight seconds. Each check collects the
 * due entries under the lock, removes them from both indexes, and then calls their handlers
 * outside the lock. Dispose requests cancellation, which ends the loop at its next check.
 */
namespace Garvovex.Printing
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    #endregion Using Directives

    /// <summary>
    /// Consumes the timeout responses from the content service.
    /// </summary>
    public class ContentTimeoutService : IContentTimeoutService, IDisposable
    {
        /// <summary>
        /// Because of this polling period, a handler can fire up to about 8000 ms after its
        /// deadline, plus the time one check takes.
        /// </summary>
        public const int DefaultCheckTimeoutPeriodMillis = 8 * 1000;
        private readonly Dictionary<Guid, Tuple<DateTime, IContentTimeoutHandler>> _reqToTimeoutAndHandler = new Dictionary<Guid, Tuple<DateTime, IContentTimeoutHandler>>();
        /// <summary>
        /// Sorting by deadline lets a check read from the front and stop at the first key that is
        /// not yet due.
        /// </summary>
        private readonly SortedDictionary<DateTime, List<IContentRequest>> _timeoutToReqs = new SortedDictionary<DateTime, List<IContentRequest>>();
        private readonly object _syncTimeout = new object();

        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();

        public ContentTimeoutService()
        {
            var cancToken = this._tokenSource.Token;

            // LongRunning hints that this task blocks in Thread.Sleep for long periods, so it
            // should not hold a pool thread.
            Task.Factory.StartNew(
                () =>
                    {
                        while (!cancToken.IsCancellationRequested)
                        {
                            this.CheckExpiredRequest(cancToken);
                            Thread.Sleep(DefaultCheckTimeoutPeriodMillis);
                        }
                    }, 
                TaskCreationOptions.LongRunning);
        }

        public void Dispose()
        {
            this._tokenSource.Cancel();
            this._tokenSource.Dispose();
        }

        public void RegisterTimeout(IContentRequest request, IContentTimeoutHandler responseHandler)
        {
            // A request without an AbsoluteTimeout, or with no handler, is ignored and nothing is
            // registered.
            if ((!request.AbsoluteTimeout.HasValue) || (responseHandler == null))
            {
                return;
            }

            var requestId = request.RequestId;
            var absoluteTimeout = request.AbsoluteTimeout.Value;

            lock (this._syncTimeout)
            {             
                // Drop an earlier registration of the same id so both indexes stay in step.
                this.RemoveTimeout(requestId);
                List<IContentRequest> reqs;
                // Requests with an identical deadline share one list. For example, two requests
                // due at the same instant give one key holding a list of two.
                if (_timeoutToReqs.TryGetValue(absoluteTimeout, out reqs))
                {
                    reqs.Add(request);
                }
                else
                {
                    _timeoutToReqs.Add(absoluteTimeout, new List<IContentRequest>(2) { request });
                }

                // Any earlier entry with the same id was removed above from both indexes.
                this._reqToTimeoutAndHandler[requestId] = new Tuple<DateTime, IContentTimeoutHandler>(absoluteTimeout, responseHandler);
            }
        }

        public void RemoveTimeout(Guid requestId)
        {
            lock (this._syncTimeout)
            {
                Tuple<DateTime, IContentTimeoutHandler> toAndHandler;
                // An unknown id is a no-op. This covers a request that was never registered, was
                // already removed, or has already fired.
                if (!this._reqToTimeoutAndHandler.TryGetValue(requestId, out toAndHandler))
                {
                    return;
                }

                var to = toAndHandler.Item1;
                // This relies on the invariant that every id in the first index has its request
                // listed under its deadline in the second.
                var reqsWithSameTo = this._timeoutToReqs[to];
                // The request is matched by RequestId, not by reference.
                var rIndex = reqsWithSameTo.FindIndex(r => r.RequestId == requestId);
                if (rIndex >= 0)
                {
                    reqsWithSameTo.RemoveAt(rIndex);
                    if (reqsWithSameTo.Count == 0)
                    {
                        this._timeoutToReqs.Remove(to);
                    } 
                }

                this._reqToTimeoutAndHandler.Remove(requestId);
            }
        }

        private void CheckExpiredRequest(CancellationToken cancToken)
        {
            List<Tuple<IContentRequest, IContentTimeoutHandler>> timedOutReqsAndHandlers = new List<Tuple<IContentRequest, IContentTimeoutHandler>>();

            lock (_syncTimeout)
            {
                var checkpoint = DateTime.UtcNow;
                // An example: with deadlines at t=5, t=10 and t=20 and a checkpoint of t=12, the
                // t=5 and t=10 groups are taken. The snapshot is needed because those keys are
                // removed inside the loop, and changing a SortedDictionary while enumerating it
                // throws.
                foreach (var toAndReqsWithSameTo in this._timeoutToReqs.TakeWhile(kv => kv.Key <= checkpoint).ToList()) // ToList needed to get a snapshot
                {
                    // A cancellation throws out of the polling task, which ends the loop.
                    cancToken.ThrowIfCancellationRequested();

                    foreach (var req in toAndReqsWithSameTo.Value)
                    {
                        var reqId = req.RequestId;
                        timedOutReqsAndHandlers.Add(new Tuple<IContentRequest, IContentTimeoutHandler>(req, this._reqToTimeoutAndHandler[reqId].Item2));
                        // The id is removed at once, so a later RemoveTimeout or RegisterTimeout
                        // for it finds no stale entry.
                        this._reqToTimeoutAndHandler.Remove(reqId);
                    }

                    this._timeoutToReqs.Remove(toAndReqsWithSameTo.Key);
                }
            }

            cancToken.ThrowIfCancellationRequested();

            // The handlers run after the lock is released, so other threads can register or remove
            // timeouts while handler code runs.
            foreach (var timeoutAndHandler in timedOutReqsAndHandlers)
            {
                cancToken.ThrowIfCancellationRequested();

                var handler = timeoutAndHandler.Item2;
                var reqHasTimedOut = timeoutAndHandler.Item1;
                try
                {
                    handler.OnTimeout(reqHasTimedOut);
                }
                catch (Exception)
                {
                    // A failing handler must not stop the remaining handlers or the polling loop.
                }
            }
        }
    }
}
