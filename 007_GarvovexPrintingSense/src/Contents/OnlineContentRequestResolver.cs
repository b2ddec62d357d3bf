/*
 * Base for resolvers that answer one content node request against an online navigator. Both the
 * synchronous and asynchronous interface entry points go through InnerExecute. It times the
 * subclass's OnlineExecute and splits the elapsed time into the queue time reported by the
 * subclass and the execution time.
 */
using System.Threading.Tasks;
using System.Diagnostics;
using System.Threading;
using Garvovex.Printing.Sense.Core;

namespace Garvovex.Printing.Sense.Contents
{
	internal abstract class OnlineContentRequestResolver<TContentNodeRequest> : IContentRequestResolver<OnlineContentNavigator> where TContentNodeRequest : IContentNodeRequest
	{
		protected IContentRequest Request { get; private set; }

		protected TContentNodeRequest NodeRequest { get; private set; }

		protected abstract ContentResponse OnlineExecute<TOnlineContentNavigator>(TOnlineContentNavigator contentNavigator) where TOnlineContentNavigator : OnlineContentNavigator<TOnlineContentNavigator>;
		/// <summary>
		/// Default for subclasses with no queue measurement: reports zero queue time and defers to
		/// the one-argument overload.
		/// </summary>
		protected virtual ContentResponse OnlineExecute<TOnlineContentNavigator>(TOnlineContentNavigator contentNavigator, out int queueTime) where TOnlineContentNavigator : OnlineContentNavigator<TOnlineContentNavigator>
		{
			queueTime = 0;
			return OnlineExecute(contentNavigator);
		}

		protected OnlineContentRequestResolver(IContentRequest request, TContentNodeRequest nodeRequest)
		{
			Request = request;
			NodeRequest = nodeRequest;
		}

		private IContentResponse InnerExecute(OnlineContentNavigator contentNavigator)
		{
			var stopWatch = new Stopwatch();
			stopWatch.Start();
			var queueTime = 0;
			var response = OnlineExecute(contentNavigator, out queueTime);
			// Wall time minus queue time; for 900 ms elapsed with 300 ms queued, ExecutionTime is
			// 600 and QueueTime 300.
			response.ExecutionTime = (int)stopWatch.ElapsedMilliseconds - queueTime;
			response.QueueTime = queueTime;
			return response;
		}

		IContentResponse IContentRequestResolver<OnlineContentNavigator>.Execute(OnlineContentNavigator contentNavigator)
		{
			return InnerExecute(contentNavigator);
		}

		/// <summary>
		/// Asynchronous method to navigate online data source into tree content and return as an content response.
		/// </summary>
		/// <param name="contentNavigator"></param>
		/// <returns></returns>
		Task<IContentResponse> IContentRequestResolver<OnlineContentNavigator>.ExecuteAsync(OnlineContentNavigator contentNavigator)
		{
			var result = new TaskCompletionSource<IContentResponse>();
			// Each call starts its own background thread, which does not keep the process alive;
			// the result or any exception from InnerExecute completes the returned task.
			var thread = new Thread(o =>
			{
				try
				{
					result.TrySetResult(InnerExecute(contentNavigator));
				}
				catch (System.Exception ex)
				{
					result.TrySetException(ex);
				}
			}) { IsBackground = true };
			thread.Start(thread);
			return result.Task;
		}
	}
}
