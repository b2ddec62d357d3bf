/*
 * Runs a fixed number of long-running workers that take node requests from one shared blocking
 * queue. Each worker wraps a request, passes it alone to the supplied processor and forwards every
 * response to the tree transformation service. The constructor starts the workers at once, so
 * Enqueue works immediately. Stop, which Dispose and the finalizer also call, closes the queue to
 * new items and cancels; each worker then leaves its loop at the next item or once the queue is
 * drained.
 */
namespace Garvovex.Printing.Sense
{
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

using Garvovex.Printing.Sense.Core;

public class ContentNodeQueue : IDisposable
{
private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

private readonly List<IContentRequest> _currentContentRequestBatch = new List<IContentRequest>();

private readonly Func<IEnumerable<IContentRequest>, IEnumerable<IContentResponse>> _processor;

/// <summary>
/// The queue is shared by all workers and is first-in first-out by default, and each item goes to
/// exactly one worker.
/// </summary>
private readonly BlockingCollection<IContentNodeRequest> _queue = new BlockingCollection<IContentNodeRequest>();

private readonly int _workerCount;

private readonly string _queueName;

private readonly ITreeTransformationService _treeTransformationService;

private CancellationToken _cancellationToken;

/// <summary>
/// Enqueue adds one to this counter and each returned response subtracts one.
/// </summary>
private int _processCount;

public ContentNodeQueue(ITreeTransformationService treeTransformationService, Func<IEnumerable<IContentRequest>, IEnumerable<IContentResponse>> processor, int workerCount, string queueName)
{
_treeTransformationService = treeTransformationService;
_processor = processor;
_workerCount = workerCount;
_queueName = queueName;
Start();
}

public void Enqueue(IContentNodeRequest request)
{
// Once Stop has called CompleteAdding, Add throws InvalidOperationException.
_queue.Add(request);

Interlocked.Increment(ref _processCount);
}

/// <summary>
/// Hands a response that did not come from this queue's workers, such as a timeout, to the tree transformation.
/// </summary>
public void Respond(IContentNodeResponse response)
{
_treeTransformationService.Process(response);
}

public void Dispose()
{
Stop();
}

public void Start()
{
_processCount = 0;

_cancellationToken = _cancellationTokenSource.Token;

// A workerCount of zero or less starts no workers, so enqueued requests are never taken.
for (var i = 0; i < _workerCount; i++)
{
Task.Factory.StartNew(
state =>
{
Consume();
},
_cancellationTokenSource.Token,
TaskCreationOptions.LongRunning);
}
}

public void Stop()
{
_queue.CompleteAdding();

_cancellationTokenSource.Cancel();
}

~ContentNodeQueue()
{
Stop();
}

private static readonly int MaxBatchSize = 20 * Environment.ProcessorCount;

private void Consume()
{
// The loop blocks while the queue is empty and ends once adding is completed and the remaining
// items are taken.
foreach (IContentNodeRequest request in _queue.GetConsumingEnumerable())
{
// Cancellation is checked only between items, so a request already inside the processor runs to
// completion.
if (_cancellationToken.IsCancellationRequested)
{
break;
}

try
{
var contentRequest = new ContentRequest(request);

var contentResponses = _processor(new[] {contentRequest});

foreach (ContentResponse contentResponse in contentResponses)
{
Interlocked.Decrement(ref _processCount);

// The request's transformation id is copied onto the response, so the response carries the id of
// the transformation it belongs to.
contentResponse.Response.TransformationId = contentResponse.Request.TransformationId;

_treeTransformationService.Process(contentResponse.Response);
}
}
catch (Exception ex)
{
// A failing request is reported and the worker moves on to the next one.
Trace.TraceError("{0}: request failed: {1}", _queueName, ex);
}
}
}
}
}
