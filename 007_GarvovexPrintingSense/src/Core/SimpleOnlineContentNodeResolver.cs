/*
 * Queues content node requests from any caller and answers them on one background task, taking
 * them in arrival order. Requests that need no filter change collect in a batch. The batch goes to
 * the navigator in one call when the queue runs dry, or before a request changes the filter. A
 * filter change rewinds the navigator to a bookmark of the cleared state, then applies the
 * request's variables and field selections. Responses, batched or empty, are passed to the tree
 * transformation service. Once construction has finished, the batch and the current filter
 * settings are touched only by the consumer task.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Garvovex.Printing.Sense.Core
{
    public class SimpleOnlineContentNodeResolver : IContentNodeResolver
    {
        private readonly IContentNavigator _navigator;
        private readonly ITreeTransformationService _treeTransformationService;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Requests taken from the queue but not yet sent to the navigator; they all share the
        /// filter state that was applied when they were added.
        /// </summary>
        private readonly List<IContentRequest> _currentContentRequestBatch = new List<IContentRequest>();
        private readonly BlockingCollection<IContentNodeRequest> _queue = new BlockingCollection<IContentNodeRequest>();

        private CancellationToken _cancellationToken;
        /// <summary>
        /// Filter last set up on the navigator; null means unknown, so no request matches it and
        /// the next filtered request rebuilds from the bookmark.
        /// </summary>
        private FilterSettings _currentFilterSettings;
        /// <summary>
        /// Bookmark of the navigator with every selection cleared; each filter rebuild starts from
        /// it so earlier selections never carry over.
        /// </summary>
        private Guid _noSelectionsBookmarkId;

        public SimpleOnlineContentNodeResolver(IContentNavigator navigator, ITreeTransformationService treeTransformationService)
        {
            _navigator = navigator;
            _treeTransformationService = treeTransformationService;
            // Start talks to the navigator at once, so the navigator must be usable when the
            // resolver is built.
            Start();
        }

        public void Process(IContentNodeRequest request)
        {
            // BlockingCollection makes this callable from any thread; the request is only queued
            // here and is answered later on the consumer task.
            _queue.Add(request);
        }

        public void Process(IEnumerable<IContentNodeRequest> requests)
        {
            foreach (var request in requests)
            {
                Process(request);
            }
        }

        private void Start()
        {
            _navigator.Filter(new ClearAllSelectionsRequest());
            _noSelectionsBookmarkId = Guid.NewGuid();
            _navigator.Filter(new CreateBookmarkRequest(_noSelectionsBookmarkId));
            // Empty settings match the cleared state just bookmarked, so a request whose filter
            // counts as equivalent to empty needs no filter steps.
            _currentFilterSettings = new FilterSettings();

            _cancellationToken = _cancellationTokenSource.Token;
            // The task holds the resolver only weakly, so a dropped resolver is finalized and the loop stops.
            var owner = new WeakReference<SimpleOnlineContentNodeResolver>(this);
            // Copying the fields to locals keeps the lambda from capturing this, which would keep
            // the resolver reachable and defeat the weak reference.
            var queue = _queue;
            var cancellationToken = _cancellationToken;
            Task.Run(() => ConsumeAndProcess(owner, queue, cancellationToken), cancellationToken);
        }

        private void Stop()
        {
            _cancellationTokenSource.Cancel();
        }

        ~SimpleOnlineContentNodeResolver()
        {
            // Cancelling ends the consumer loop at its next check, at most about one take timeout
            // later.
            Stop();
        }

        private static void ConsumeAndProcess(WeakReference<SimpleOnlineContentNodeResolver> owner, BlockingCollection<IContentNodeRequest> queue, CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                SimpleOnlineContentNodeResolver resolver = null;
                try
                {
                    // The batch is flushed only when nothing waits, so requests arriving together
                    // go to the navigator in one call. Example: three unfiltered requests queued
                    // at once are taken one per pass while the queue still holds items; the fourth
                    // pass finds it empty and sends all three together.
                    if(queue.Count == 0 && owner.TryGetTarget(out resolver))
                    {
                        resolver.ProcessCurrentBatch();
                    }

                    IContentNodeRequest request;
                    // The one second timeout keeps the loop checking for cancellation even when
                    // nothing is queued; the resolver is not held while waiting.
                    resolver = null;
                    queue.TryTake(out request, 1000);
                    // TryTake leaves request null on timeout; if the resolver has already been
                    // collected, the taken request is dropped.
                    if (request != null && owner.TryGetTarget(out resolver))
                    {
                        resolver.ProcessNextRequest(request);
                    }
                }
                catch (Exception ex)
                {
                    // A failure is reported and the loop goes on with the next request; the pending batch
                    // is dropped and, as the navigator's selections are unknown, the next filtered request
                    // rebuilds them from the no-selection bookmark.
                    Trace.TraceError("SimpleOnlineContentNodeResolver: request failed: {0}", ex);
                    resolver._currentContentRequestBatch.Clear();
                    resolver._currentFilterSettings = null;
                }
            }
        }

        private void ProcessNextRequest(IContentNodeRequest request)
        {
            var filtersSequence = FiltersSequence(request);

            // An empty sequence means the navigator already has this request's filter, or the
            // request carries none, so it joins the batch as it is.
            if (filtersSequence.Count == 0)
            {
                _currentContentRequestBatch.Add(new ContentRequest(request));
                return;
            }

            // The batch must go out before selections change, since its requests were collected
            // under the current filter and would otherwise be answered under the new one.
            ProcessCurrentBatch();

            foreach (var filterRequest in filtersSequence)
            {
                var filterResponse = _navigator.Filter(filterRequest);

                // After a failed filter the state goes back to the no-selection bookmark and the
                // settings are reset, so the next request rebuilds its full filter; the request is
                // answered empty and its remaining steps are not applied.
                if (filterResponse is UnappliedFilterResponse)
                {
                    _navigator.Filter(new ApplyBookmarkRequest(_noSelectionsBookmarkId));
                    _currentFilterSettings = new FilterSettings();

                    // Both strategies answer with an empty response under the request's id; a
                    // request with any other strategy gets no answer here.
                    if (request.EmptyStrategy == ContentNodeEmptyStrategy.ReturnDefault)
                    {
                        ReturnContent(new EmptyContentNodeResponse(request.RequestId));
                    }
                    else if (request.EmptyStrategy == ContentNodeEmptyStrategy.ReturnEmpty)
                    {
                        ReturnContent(new EmptyContentNodeResponse(request.RequestId));
                    }
                    return;
                }
            }

            // Only a request whose filter steps all applied is added to the batch.
            _currentContentRequestBatch.Add(new ContentRequest(request));
        }

        private void ProcessCurrentBatch()
        {
            if (_currentContentRequestBatch.Count == 0)
            {
                return;
            }

            var contentResponses = _navigator.Process(_currentContentRequestBatch);

            foreach (var contentResponse in contentResponses)
            {
                // Each response takes the transformation id of the request it answers before it is
                // passed on.
                contentResponse.Response.TransformationId = contentResponse.Request.TransformationId;
                ReturnContent(contentResponse.Response);
            }

            // Cleared only after every response is passed on; if the navigator throws, the catch
            // in the consumer loop clears it instead.
            _currentContentRequestBatch.Clear();
        }

        private void ReturnContent(IContentNodeResponse response)
        {
            _treeTransformationService.Process(response);
        }

        private List<IFilterRequest> FiltersSequence(IContentNodeRequest nextRequest)
        {
            // Requests that are not online requests carry no filter and are batched under whatever
            // selections are applied.
            var request = nextRequest as OnlineContentNodeRequest;

            if (request == null)
            {
                return new List<IFilterRequest>();
            }

            // Example: two queued requests have equivalent filters; the first produces the full
            // sequence, and the second gets an empty one and shares the first's batch.
            if (_currentFilterSettings != null && _currentFilterSettings.IsEquivalentTo(request.Filter))
            {
                return new List<IFilterRequest>();
            }

            // Every rebuild starts from the cleared bookmark so selections of an earlier filter
            // never leak; variables are applied before field selections.
            var filters = new List<IFilterRequest> { new ApplyBookmarkRequest(_noSelectionsBookmarkId) };

            foreach (var selectedVariable in request.Filter.Variables)
            {
                var selectVariable = new ApplyVariableValueRequest
                {
                    VariableId = selectedVariable.Key,
                    Value = selectedVariable.Value
                };
                filters.Add(selectVariable);
            }

            foreach (var selectedField in request.Filter.Fields)
            {
                var selectField = new ApplyFieldSelectionRequest
                {
                    Field = new FieldSelection
                    {
                        FieldId = selectedField.FieldId,
                        Values = selectedField.Values
                    }
                };
                filters.Add(selectField);
            }

            // Recorded before the steps run; ProcessNextRequest resets it to empty settings if any
            // step is not applied.
            _currentFilterSettings = request.Filter;

            return filters;
        }
    }
}
