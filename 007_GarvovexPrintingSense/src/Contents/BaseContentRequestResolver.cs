/*
 * Runs one content node request against an online content navigator and records how long it took.
 * The synchronous Execute and the asynchronous ExecuteAsync both call InnerExecute. InnerExecute
 * times the subclass's OnlineExecute and splits the elapsed time into queue time and execution
 * time. Subclasses either implement the abstract OnlineExecute, or override the overload with the
 * out parameter when they can report how long the work waited. ExecuteAsync runs the work on its
 * own background thread and passes the result or the exception back through a
 * TaskCompletionSource.
 */
using Garvovex.Printing.Sense.Core;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Garvovex.Printing.Sense.Contents
{
    internal abstract class BaseContentRequestResolver<TContentNodeRequest>
        : IContentRequestResolver<OnlineContentNavigator>
        where TContentNodeRequest : IContentNodeRequest
    {
        protected BaseContentRequestResolver(IContentRequest request, TContentNodeRequest nodeRequest)
        {
            Request = request;
            NodeRequest = nodeRequest;
        }

        protected IContentRequest Request { get; private set; }
        protected TContentNodeRequest NodeRequest { get; private set; }

        /// <summary>
        /// The default reports no queue time and delegates to the abstract overload, so the whole
        /// elapsed time counts as execution.
        /// </summary>
        protected virtual ContentResponse OnlineExecute<TOnlineContentNavigator>(
            TOnlineContentNavigator contentNavigator, out int queueTime)
            where TOnlineContentNavigator : OnlineContentNavigator<TOnlineContentNavigator>
        {
            queueTime = 0;
            return OnlineExecute(contentNavigator);
        }

        protected abstract ContentResponse OnlineExecute<TOnlineContentNavigator>(
            TOnlineContentNavigator contentNavigator)
            where TOnlineContentNavigator : OnlineContentNavigator<TOnlineContentNavigator>;

        IContentResponse InnerExecute(OnlineContentNavigator contentNavigator)
        {
            var st = new Stopwatch();
            st.Start();
            int queueTime;
            var rc = OnlineExecute(contentNavigator, out queueTime);
            // Queue time is taken out of the measured span. For example, 900 ms elapsed with 300
            // ms queued gives ExecutionTime 600 and QueueTime 300.
            rc.ExecutionTime = (int)st.ElapsedMilliseconds - queueTime;
            rc.QueueTime = queueTime;
            return rc;
        }

        IContentResponse IContentRequestResolver<OnlineContentNavigator>.Execute(OnlineContentNavigator contentNavigator)
        {
            return InnerExecute(contentNavigator);
        }

        Task<IContentResponse> IContentRequestResolver<OnlineContentNavigator>.ExecuteAsync(OnlineContentNavigator contentNavigator)
        {
            var tcs = new TaskCompletionSource<IContentResponse>();
            // A background thread does not keep the process alive, so a render still in progress
            // cannot block shutdown.
            var workerThread = new Thread((thread) =>
            {
                try
                {
                    // Both paths go through TrySet, so the returned task ends either with
                    // InnerExecute's response or with any exception it throws, including
                    // exceptions from the subclass.
                    tcs.TrySetResult(InnerExecute(contentNavigator));
                }
                catch(Exception ex)
                {
                    tcs.TrySetException(ex);
                }
            }) { IsBackground = true };

            workerThread.Start(workerThread);
            return tcs.Task;
        }
    }
}
