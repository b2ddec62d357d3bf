using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using SelneTro.Common.Communication.Server;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;
using SelneTro.Logging.Utility;

namespace SelneTro.Common.Logging
{
	/// <summary>
	/// An object that provides context for logging of endpoint messages.
	/// </summary>
	internal class EndpointLogger : IDisposable
	{
		/// <summary>
		/// Base worker thread count; the activity-warning threshold uses it as a divisor, so it
		/// must not be zero or the modulo check throws.
		/// </summary>
		private readonly int _workerThreadsCount;
		private readonly IQSLog _systemLog;
		private readonly IQSLog _performanceLog;
		private readonly string _connectionName;

		private bool _disposed;
		/// <summary>
		/// Keyed by request id and shared with every RequestTracker; every read or write must hold
		/// a lock on this dictionary.
		/// </summary>
		private readonly Dictionary<Guid, RequestTracker> _ongoingRequests = new Dictionary<Guid, RequestTracker>();
		/// <summary>
		/// Not started in the constructor, so its Elapsed stays zero until the first warning
		/// restarts it.
		/// </summary>
		private readonly Stopwatch _timeSinceLastLogReporting = new Stopwatch();
		/// <summary>
		/// Starts at zero, so the first qualifying thread count always counts as a change.
		/// </summary>
		private int _previousReportedThreadCount;

		/// <summary>
		/// Creates a new instance of the <see cref="EndpointLogger"/> class.
		/// </summary>
		/// <param name="baseWorkerThreadCount">The base number of worker threads active in the endpoint.</param>
		/// <param name="systemLog">The system logger.</param>
		/// <param name="performanceLog">The performance logger.</param>
		/// <param name="connectionName">The name of the connection/port the endpoint handler manages.</param>
		internal EndpointLogger(int baseWorkerThreadCount, IQSLog systemLog, IQSLog performanceLog, string connectionName)
		{
			_workerThreadsCount = baseWorkerThreadCount;
			_systemLog = systemLog;
			_performanceLog = performanceLog;
			_connectionName = connectionName;
		}

		/// <summary>
		/// Gets an <see cref="IDisposable"/> that will track information about the thread activity for endpoint processing.
		/// </summary>
		/// <param name="item">The <see cref="IHttpConnectionQueueItem"/> being processed within the thread.</param>
		/// <param name="activeThreads">The number of currently active endpoint worker threads.</param>
		/// <returns>An <see cref="IDisposable"/> that will track information about the thread activity for endpoint processing.</returns>
		internal IDisposable GetRequestTracker(IHttpConnectionQueueItem item, int activeThreads)
		{
			// The tracker adds itself to the ongoing set before the threshold check, so a snapshot
			// taken now includes this request.
			var tracker = new RequestTracker(item, _ongoingRequests, _performanceLog);

			try
			{
				// Any failure here is swallowed so that logging the ongoing activity never blocks
				// the request from being processed.
				if (ShouldLogActiveRequests(activeThreads))
				{
					LogActiveRequests(activeThreads);
				}
			}
			catch
			{
				// An error while logging the ongoing activity must not stop the caller from processing its own request.
			}

			return tracker;
		}

		/// <summary>
		/// Gets a trigger indicating whether a log message should be emitted containing information about currently active requests.
		/// </summary>
		/// <param name="activeThreads">The number of currently active endpoint worker threads.</param>
		/// <returns>true, if a log message should be emitted containing information about currently active requests; otherwise false.</returns>
		private bool ShouldLogActiveRequests(int activeThreads)
		{
			// Locking on the stopwatch makes the check and the update of the last-reported state
			// one atomic step across worker threads.
			lock (_timeSinceLastLogReporting)
			{
				// Logs only at whole multiples of the base count, at five times it or more. With a
				// base of 4, the counts 20, 24 and 28 qualify, while 22 does not.
				bool isMultipleOfNumberOfBaseWorkerThreads = activeThreads % _workerThreadsCount == 0;
				bool isAtLeastFiveTimesTheNumberOfBaseWorkerThreads = activeThreads >= _workerThreadsCount * 5;

				// Lets the same thread count be reported again once five minutes have passed since
				// the last report.
				bool enoughTimeHasPassed = _timeSinceLastLogReporting.Elapsed >= TimeSpan.FromMinutes(5.0);

				bool numberOfActiveThreadsHasChanged = activeThreads != _previousReportedThreadCount;

				// A steady count that stays above the threshold is reported at most once every
				// five minutes, while a change to another qualifying count is reported at once.
				bool shouldLog =
					isMultipleOfNumberOfBaseWorkerThreads &&
					isAtLeastFiveTimesTheNumberOfBaseWorkerThreads &&
					(enoughTimeHasPassed || numberOfActiveThreadsHasChanged);

				if (shouldLog)
				{
					_timeSinceLastLogReporting.Restart();
					_previousReportedThreadCount = activeThreads;
				}

				return shouldLog;
			}
		}

		/// <summary>
		/// Emits log messages containing information about the currently active requests.
		/// </summary>
		/// <param name="activeThreads">The number of currently active endpoint worker threads.</param>
		private void LogActiveRequests(int activeThreads)
		{
			IList<RequestTracker> ongoingRequests;

			// Copies the trackers under the lock, then writes the log entries outside it, so the
			// shared set stays locked only briefly.
			lock (_ongoingRequests)
			{
				ongoingRequests = _ongoingRequests.Values.ToList();
			}

			// A fresh id ties the warning line to each per-request line of the same snapshot.
			string identificationTag = $"ActivitySnapshotID: {Guid.NewGuid()}";
			_systemLog.Warn(Format.AsInvariant($"Ongoing thread activity logging threshold reached for connection handler '{_connectionName}'. Number of active threads: {activeThreads} {identificationTag}"));

			ongoingRequests.ForEach(r => _systemLog.Info(Format.AsInvariant($"{r.OngoingMessage} {identificationTag}")));
		}

		/// <summary>
		/// Emits a log message stating that activity has occurred while trying to dispose the logger.
		/// </summary>
		private void LogActiveRequestsDuringDispose()
		{
			// Does not lock itself because its only caller already holds the lock on
			// _ongoingRequests.
			IList<RequestTracker> ongoingRequests = _ongoingRequests.Values.ToList();

			string identificationTag = $"ActivitySnapshotID: {Guid.NewGuid()}";
			_systemLog.Warn(Format.AsInvariant($"Ongoing thread activity while disposing EndpointLogger for connection handler '{_connectionName}'. {identificationTag}"));

			ongoingRequests.ForEach(r => _systemLog.Info(Format.AsInvariant($"{r.OngoingMessage} {identificationTag}")));
		}

		#region IDisposable
		/// <summary>
		/// Releases resources used by the instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases resources used by the instance.  Invoked from Dispose.
		/// </summary>
		/// <param name="disposing"><c>true</c> if the instance is disposing.</param>
		private void Dispose(bool disposing)
		{
			// Repeated calls do nothing after the first.
			if (_disposed) { return; }

			if (disposing)
			{
				// Was the logger disposed while some endpoint activity was still active.
				lock (_ongoingRequests)
				{
					// Requests still being tracked at disposal are logged as a warning, and they
					// remain in the set.
					if (_ongoingRequests.Any())
					{
						LogActiveRequestsDuringDispose();
					}
				}
			}

			_disposed = true;
		}
		#endregion

		/// <summary>
		/// An object that provides properties and actions for a request being processed.
		/// </summary>
		private class RequestTracker : IDisposable
		{
			/// <summary>
			/// The format mask for a <see cref="TimeSpan"/>.
			/// </summary>
			private const string TIMESPAN_FORMAT = @"hh\:mm\:ss\.fffffff";

			private readonly Dictionary<Guid, RequestTracker> _ongoingRequests;
			private readonly IQSLog _performanceLog;
			private readonly Guid _guid;
			private readonly IHttpConnectionQueueItem _item;
			private readonly Stopwatch _stopwatch;
			private bool _disposed;

			/// <summary>
			/// Gets the log message for this instance when it was emitted as an ongoing task.
			/// </summary>
			public string OngoingMessage { get; }

			/// <summary>
			/// Creates a new instance of the <see cref="RequestTracker"/> class.
			/// </summary>
			/// <param name="item">The <see cref="IHttpConnectionQueueItem"/> being processed within the thread.</param>
			/// <param name="ongoingRequests">The collection that the instance will be the added to.</param>
			/// <param name="performanceLog">The performance logger to report the request's processing time on disposal.</param>
			public RequestTracker(IHttpConnectionQueueItem item, Dictionary<Guid, RequestTracker> ongoingRequests, IQSLog performanceLog)
			{
				_ongoingRequests = ongoingRequests;
				_performanceLog = performanceLog;
				// When the recorded request has no id, a random one is used. Request itself is
				// dereferenced here without a null check.
				_guid = item.Request.Recording?.Request?.Id ?? Guid.NewGuid();
				_item = item;

				string timeInHandlerText = string.Empty;
				if (item.Request?.Recording?.Request != null)
				{
					// Arrival time minus now, so for a request that has already arrived the span
					// is negative.
					timeInHandlerText = (item.Request.Recording.Request.ArrivalTime - DateTime.UtcNow).ToString(TIMESPAN_FORMAT, CultureInfo.InvariantCulture);
				}

				string requestInfo = Format.AsInvariant($"request {_item.Request.RawUrl} ({_guid},{_item.Request.HttpMethod},{_item.Request.UserHeader},{timeInHandlerText})");
				var converter = new TimestampConverter();
				// Stores the message now so that snapshot logging needs no further work on the
				// request.
				OngoingMessage = Format.AsInvariant($"Ongoing {requestInfo} running since {converter.Convert(DateTime.Now)}");
				lock (_ongoingRequests)
				{
					// Throws if a tracker with the same id is already in the set, which happens
					// when two requests share a recorded id.
					_ongoingRequests.Add(_guid, this);
				}

				_performanceLog.Debug("Handling " + requestInfo);
				// Started last so the timing leaves out this tracker's own setup and logging.
				_stopwatch = Stopwatch.StartNew();
			}

			#region IDisposable
			/// <summary>
			/// Releases resources used by the instance.
			/// </summary>
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Releases resources used by the instance.  Invoked from Dispose.
			/// </summary>
			/// <param name="disposing"><c>true</c> if the instance is disposing.</param>
			private void Dispose(bool disposing)
			{
				if (_disposed) { return; }

				if (disposing)
				{
					_stopwatch.Stop();

					// The value -1 means no recording exists, while 0 means a recording exists but
					// has no status code.
					int statusCode = -1;
					long bodyLength = -1;
					if (_item.Request?.Recording?.Request != null)
					{
						statusCode = _item.Request.Recording.Response.StatusCode != null ? (int)_item.Request.Recording.Response.StatusCode : 0;
						bodyLength = _item.Request.Recording.Response.BodyLength.GetValueOrDefault();
					}

					// Passed as a delegate so the message is only built when debug logging is on.
					// The elapsed time is read after the stopwatch has stopped.
					_performanceLog.Debug(() =>
						Format.AsInvariant($"Handled request {_item.Request.RawUrl} ({_guid},{_item.Request.HttpMethod},{_item.Request.UserHeader},{_stopwatch.Elapsed},{_item.Request.State},{statusCode},{bodyLength})")
						+ (_item.NoOfRequestDuplicates > 0 ? Format.AsInvariant($" with {_item.NoOfRequestDuplicates} duplication(s)") : string.Empty));

					// Removal comes after the final log line, so the request still shows as
					// ongoing until it is fully reported.
					lock (_ongoingRequests)
					{
						_ongoingRequests.Remove(_guid);
					}
				}

				_disposed = true;
			}
			#endregion
		}
	}
}
