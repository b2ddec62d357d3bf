/*
 * Drives reports step by step towards a resolved content tree. Each step builds a TcTransformation
 * from the template tree and the stored content tree. The step either dispatches the node requests
 * it produces, with timeouts registered, or completes the report once the tree is resolved.
 * Content node responses find their report through TransformationId, and all steps for one report
 * run under a lock on that request object. Stopping, failing or completing removes the report from
 * the map, and after that its responses are dropped.
 */
using System;
using System.Collections.Concurrent;
using log4net;
using Garvovex.Printing.Trees;

namespace Garvovex.Printing
{
	public abstract class TreeTransformationService : ITreeTransformationService, IContentTimeoutHandler
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(TreeTransformationService));

		private readonly IContentResolver _contentNodeResolverDispatcher;
		private readonly IContentTimeoutService _timeoutService;
		/// <summary>
		/// Holds active reports keyed by RequestId. Accepts, response processing and Stop all
		/// depend on whether a report is present here.
		/// </summary>
		private readonly ConcurrentDictionary<Guid, IReportRequest> _reportMap = new ConcurrentDictionary<Guid, IReportRequest>();

		public TreeTransformationService(IContentResolver contentNodeResolverDispatcher, IContentTimeoutService timeoutService)
		{
			_contentNodeResolverDispatcher = contentNodeResolverDispatcher;
			_timeoutService = timeoutService;
		}

		/// <summary>
		/// Processes a report. The original request will be sent as a <see cref="IReportProductionRequest"/> to the <see cref="ICompositionService"/>
		/// </summary>
		/// <param name="reportRequest"></param>
		public virtual void Process(IReportRequest reportRequest)
		{
			var id = reportRequest.RequestId;
			// If the request id is already in the map, the request is ignored, so a duplicate
			// submission never starts a second transformation.
			if (_reportMap.TryAdd(id, reportRequest))
			{
				// Synchronized to ensure report transformations have the same data reference
				lock (reportRequest)
				{
					Process(reportRequest, null);
				}
			}
		}

		/// <summary>
		/// Only returns true if the <see cref="IContentNodeResponse.TransformationId"/> has not already been timed out or stopped
		/// </summary>
		/// <param name="contentNodeResponse"></param>
		/// <returns></returns>
		public bool Accepts(IContentNodeResponse contentNodeResponse)
		{
			var id = contentNodeResponse.TransformationId;
			// Returns false for an empty id, and for a report that was stopped, failed or
			// completed.
			return id != Guid.Empty && _reportMap.ContainsKey(id);
		}

		public void Process(IContentNodeResponse contentNodeResponse)
		{
			var id = contentNodeResponse.TransformationId;
			if (!_reportMap.TryGetValue(id, out var reportRequest)) return;
			
			// Synchronized to ensure report transformations have the same data reference
			lock (reportRequest)
			{
				if (_reportMap.TryGetValue(id, out reportRequest))//second chance - maybe the transformation got removed while waiting to match a lock on the report request
				{
					Process(reportRequest, contentNodeResponse);
				}
			}
		}

		public bool Stop(Guid requestId)
		{
			return _reportMap.TryRemove(requestId, out _);
		}

		private void Process(IReportRequest reportRequest, IContentNodeResponse contentNodeResponse)
		{
			// The transformation is rebuilt on every step from the request's stored state, so the
			// content tree written back below is what carries progress from one step to the next.
			var config = new TcTransformationConfig(reportRequest.ExecutionId, reportRequest.EmptyStrategy, reportRequest.DefaultEmptyContentText)
			{
				ConnectionStrings = reportRequest.ConnectionStrings,
				DocumentReloadTimestamps = reportRequest.DocumentReloadTimestamps,
				Filter = reportRequest.Filter,
				OutputSettings = reportRequest.OutputSettings,
				VariableMap = reportRequest.Params,
				MaxRequestDuration = reportRequest.MaxRequestDuration
			};

			var transformation = new TcTransformation(reportRequest.Template.Tree, reportRequest.ContentTree, config);

			// First call begin if Content Node is null, otherwise apply content to existing tree
			System.Collections.Generic.List<IContentNodeRequest> nodeRequests;
			if (contentNodeResponse == null)
			{
				try
				{
					nodeRequests = transformation.Begin();
				}
				catch (Exception exception)
				{
					Log.Error($"Transformation {reportRequest.TransformationId} failed at root", exception);
					// The report is removed before the failure is reported, so any responses still
					// in flight for it are rejected.
					_reportMap.TryRemove(reportRequest.RequestId, out _);
					OnTransformationFailure(reportRequest, exception);
					return;
				}
			}
			else
			{
				// The response has arrived, so its pending timeout is cancelled even if applying
				// the response fails.
				_timeoutService.RemoveTimeout(contentNodeResponse.RequestId);
				try
				{
					nodeRequests = transformation.ApplyResponse(contentNodeResponse);
				}
				catch (Exception exception)
				{
					Log.Error($"Transformation {contentNodeResponse.TransformationId} failed because apply of content response {contentNodeResponse.RequestId} failed", exception);
					_reportMap.TryRemove(reportRequest.RequestId, out _);
					OnTransformationFailure(reportRequest, exception);
					return;
				}
			}

			// Stores the updated tree on the shared request for the next step and for composition.
			reportRequest.ContentTree = transformation.ContentTree;

			// Submit new requests or compose report output
            if (nodeRequests.Count > 0)
            {
				foreach (var request in nodeRequests)
				{
					request.TransformationId = reportRequest.RequestId;
					// Raises a node request to at least the report's priority. With a report at 7,
					// a request at 5 becomes 7 and a request at 9 stays at 9.
					if (request.Priority < reportRequest.Priority) request.Priority = reportRequest.Priority;
					request.MaxRequestDuration = transformation.Config.MaxRequestDuration;
					// An unset deadline becomes the current UTC time plus the configured duration,
					// for example 30 seconds ahead. A deadline that is already set is kept.
					if (!request.AbsoluteTimeout.HasValue) request.AbsoluteTimeout = DateTime.UtcNow.Add(transformation.Config.MaxRequestDuration);
					_timeoutService.RegisterTimeout(request, this);
				}
				// Timeouts are registered before the batch is dispatched, so the RemoveTimeout
				// call for a fast response finds an entry to cancel.
				_contentNodeResolverDispatcher.Process(nodeRequests);
			}
			else if (transformation.IsResolved)
			{
				// With no new requests and a resolved tree, the report is finished. With no new
				// requests and an unresolved tree, nothing happens and the report stays
				// registered.
				_reportMap.TryRemove(reportRequest.RequestId, out _);
				OnTransformationCompleted(reportRequest);
			}
		}

		public void OnTimeout(IContentRequest request)
		{
			// Only content node requests are answered; any other request is ignored. A timeout is
			// turned into a substitute response and handed to the resolver.
			if (!(request is IContentNodeRequest nodeRequest)) return;
			_contentNodeResolverDispatcher.ProcessResponse(new TimeoutContentNodeResponse(nodeRequest));
		}

		public abstract void OnTransformationCompleted(IReportRequest reportRequest);
		public abstract void OnTransformationFailure(IReportRequest reportRequest, Exception exception);
	}

	public class TreeTransformationServiceImpl : TreeTransformationService
	{
		private readonly ICompositionService _compositionService;

		public TreeTransformationServiceImpl(IContentResolver contentNodeResolverDispatcher, ICompositionService compositionService, IContentTimeoutService timeoutService) : base(contentNodeResolverDispatcher, timeoutService)
		{
			_compositionService = compositionService;
		}

		public override void OnTransformationCompleted(IReportRequest reportRequest)
		{
			// Hands the report request, carrying its final content tree, to the composition
			// service.
			_compositionService.Compose(reportRequest);
		}

		public override void OnTransformationFailure(IReportRequest reportRequest, Exception exception)
		{
		}
	}
}
