/*
 * The base for resolvers that always run against an offline content navigator. Both the
 * synchronous and the asynchronous interface calls go to InnerExecute. InnerExecute times the
 * subclass's OfflineExecute and records queue and execution times on the response. Online
 * execution is sealed so that it routes into the same offline methods.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Printing.Sense.Core;

namespace Garvovex.Printing.Sense.Contents
{
    abstract class OfflineContentRequestResolver<TContentNodeRequest> : BaseContentRequestResolver<TContentNodeRequest>, IContentRequestResolver<OfflineContentNavigator> where TContentNodeRequest : IContentNodeRequest
    {
        protected OfflineContentRequestResolver(IContentRequest request, TContentNodeRequest nodeRequest) : base(request, nodeRequest)
        {
        }

        protected abstract ContentResponse OfflineExecute<TOfflineContentNavigator>(TOfflineContentNavigator contentNavigator) where TOfflineContentNavigator : OfflineContentNavigator<TOfflineContentNavigator>;

        /// <summary>
        /// Subclasses that wait in a queue override this overload to report that wait; the default
        /// reports no wait and calls the untimed overload.
        /// </summary>
        protected virtual ContentResponse OfflineExecute<TOfflineContentNavigator>(TOfflineContentNavigator contentNavigator, out int queueTime) where TOfflineContentNavigator : OfflineContentNavigator<TOfflineContentNavigator>
        {
            queueTime = 0;
            return OfflineExecute(contentNavigator);
        }

        IContentResponse InnerExecute(OfflineContentNavigator contentNavigator)
        {
            Stopwatch stopwatch = new Stopwatch();

            // Create the response
            stopwatch.Start();
            var response = OfflineExecute(contentNavigator, out var queueTime);
            // Execution time excludes queue time. For example, 900 ms elapsed with 300 ms queued
            // records 600 ms of execution and 300 ms of queue.
            response.ExecutionTime = (int)stopwatch.ElapsedMilliseconds - queueTime;
            response.QueueTime = queueTime;
            return response;
        }

        protected sealed override ContentResponse OnlineExecute<TOnlineContentNavigator>(TOnlineContentNavigator contentNavigator)
        {
            // HUB gets always an offline connection
            return OfflineExecute(contentNavigator);
        }

        protected sealed override ContentResponse OnlineExecute<TOnlineContentNavigator>(TOnlineContentNavigator contentNavigator, out int queueTime)
        {
            // HUB gets always an offline connection
            return OfflineExecute(contentNavigator, out queueTime);
        }

        IContentResponse IContentRequestResolver<OfflineContentNavigator>.Execute(OfflineContentNavigator contentNavigator)
        {
            return InnerExecute(contentNavigator);
        }

        Task<IContentResponse> IContentRequestResolver<OfflineContentNavigator>.ExecuteAsync(OfflineContentNavigator contentNavigator)
        {
            var completionSource = new TaskCompletionSource<IContentResponse>();
            // Each call starts its own background thread, which does not block the caller and does
            // not keep the process alive. The result, or any exception, reaches the returned task
            // through the completion source.
            var worker = new Thread((thread) =>
            {
                try
                {
                    completionSource.TrySetResult(InnerExecute(contentNavigator));
                }
                catch (Exception e)
                {
                    completionSource.TrySetException(e);
                }
            });
            worker.IsBackground = true;
            worker.Start(worker);
            return completionSource.Task;
        }
    }
}
