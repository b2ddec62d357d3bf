/*
 * Adapts the communication layer's ICommLog onto the product logger. The constructor maps the
 * CommLogFacility to a log Facility and fetches one logger for the declaring type. Every method
 * then forwards to that logger. The formatting variants always format with the invariant culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using SelneTro.Communication.Log;
using SelneTro.Logging;

namespace SelneTro.Common.Logging
{
	public class CommLogQsImpl : ICommLog
	{
		private readonly IQSLog _log;

		/// <summary>
		/// Mapping is fixed: ServerCommunication goes to REST, SseEventStream to
		/// SSEEventStreamCommunication, Subscription to Misc. Any other value, for example a cast
		/// integer outside the enum, throws InvalidEnumArgumentException before a logger is
		/// requested.
		/// </summary>
		public CommLogQsImpl(CommLogFacility commFacility, Type declaringType, IQSLogManager logManager)
		{
			Facility logFacility;
			switch (commFacility)
			{
				case CommLogFacility.ServerCommunication:
					logFacility = Facility.REST;
					break;
				case CommLogFacility.SseEventStream:
					logFacility = Facility.SSEEventStreamCommunication;
					break;
				case CommLogFacility.Subscription:
					logFacility = Facility.Misc;
					break;
				// The communication layer's own facilities go to the log facilities of the same name.
				case CommLogFacility.Audit:
					logFacility = Facility.Audit;
					break;
				case CommLogFacility.Security:
					logFacility = Facility.Security;
					break;
				case CommLogFacility.System:
					logFacility = Facility.System;
					break;
				default:
					throw new InvalidEnumArgumentException("commFacility", (int)commFacility, typeof(CommLogFacility));
			}

			_log = logManager.GetLogger(logFacility, declaringType);
		}

		public void Debug(string message, Exception ex = null)
		{
			_log.Debug(message, ex);
		}

		public void Info(string message, Exception ex = null)
		{
			_log.Info(message, ex);
		}

		public void Warn(string message, Exception ex = null)
		{
			_log.Warn(message, ex);
		}

		public void Error(string message, Exception ex = null)
		{
			_log.Error(message, ex);
		}

		public void Fatal(string message, Exception ex = null)
		{
			_log.Fatal(message, ex);
		}

		/// <summary>
		/// Invariant culture keeps numbers and dates in the same form no matter the thread's
		/// culture.
		/// </summary>
		public void ErrorFormat(string format, params object[] args)
		{
			_log.ErrorFormat(CultureInfo.InvariantCulture, format, args);
		}

		public void WarnFormat(string format, params object[] args)
		{
			_log.WarnFormat(CultureInfo.InvariantCulture, format, args);
		}

		public void InfoFormat(string format, params object[] args)
		{
			_log.InfoFormat(CultureInfo.InvariantCulture, format, args);
		}

		public void DebugFormat(string format, params object[] args)
		{
			_log.DebugFormat(CultureInfo.InvariantCulture, format, args);
		}

		/// <summary>
		/// Lets callers skip building costly debug text when debug output is off.
		/// </summary>
		public bool IsDebugEnabled => _log.IsDebugEnabled;
	}
}
