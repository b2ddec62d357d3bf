/*
 * Queued unit of work: a function that runs against a CefTab and returns a Size, an optional
 * cancellation token, the completion source that receives the outcome, and an assignable execution
 * context.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
  internal class WorkItem
  {
    public readonly Func<CefTab, System.Drawing.Size> Action;
    public readonly CancellationToken? CancelToken;

    public readonly TaskCompletionSource<object> TaskSource;

    public CefRequestWorkerExecutionContext ExecutionContext;

    public WorkItem(TaskCompletionSource<object> taskSource, Func<CefTab, System.Drawing.Size> action,
      CancellationToken? cancelToken)
    {
      TaskSource = taskSource;
      Action = action;
      CancelToken = cancelToken;
    }
  }
}
