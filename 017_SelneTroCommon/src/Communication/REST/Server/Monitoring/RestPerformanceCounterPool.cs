/*
 * Counts completed REST calls in performance counters: one item counter for each selected HTTP
 * status code and one for each of four HTTP methods, all built in the constructor and keyed by
 * generated names. CreatePerformanceCounters registers the category with these counters and
 * initialises each one. UpdateHttpStatusCodeCounters then increments the matching status and
 * method counters for a call, and RemovePerformanceCounters deletes the category. Any exception
 * during setup or update sets a shared flag that turns all later updates into no-ops, so a broken
 * counter setup is logged once and never stops request handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using SelneTro.Common.Monitoring;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.REST.Server.Monitoring
{
	public class RestPerformanceCounterPool:AbstractPerformanceCounterPool, IRestPerformanceCounterPool
	{
		private const string CATEGORY_NAME = "Garvovex Sense Repository Service - REST API";
		private const string CATEGORY_HELP = "Performance Counters for monitoring rest calls.";
		/// <summary>
		/// Keys come from the two name builders below, so update lookups must rebuild exactly the
		/// same strings; a status code or method with no entry here is simply not counted.
		/// </summary>
		private readonly Dictionary<string, IPerformanceCounter> _counters;
		/// <summary>
		/// No shown code clears this flag, so once set, updates stay off for the rest of this
		/// instance's life.
		/// </summary>
		private bool _disableCounters;

		public RestPerformanceCounterPool(Func<IQSLogManager> logManagerProvider) : base(logManagerProvider)
		{
			_counters = new Dictionary<string, IPerformanceCounter>();

			// Dictionary.Add throws on a duplicate key, so each status code and method may be
			// registered only once; for example, OK becomes "# of httpstatus 200 (OK)".
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.OK);
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.Created);

			// Exception responses
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.BadRequest);
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.Conflict);
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.Forbidden);
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.ServiceUnavailable);
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.InternalServerError);
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.UnsupportedMediaType);
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.Unauthorized);
			CreateHttpStatusCodeCountersFromCode(_counters, HttpStatusCode.NotAcceptable);

			// The default dictionary comparer is case-sensitive, so an update with "get" or
			// "PATCH" finds no method counter.
			CreateMethodCountersFromMethodName(_counters, "GET");
			CreateMethodCountersFromMethodName(_counters, "POST");
			CreateMethodCountersFromMethodName(_counters, "PUT");
			CreateMethodCountersFromMethodName(_counters, "DELETE");
		}

		public void UpdateHttpStatusCodeCounters(string method, HttpStatusCode statusCode, long elapsedMilliseconds)
		{
			// Dont keep logging if counters not working
			if (_disableCounters) return;

			try
			{
				// A status outside the registered set, such as 404, gives a name with no entry and
				// is skipped rather than added.
				var counterName = GetItemCountNameFromHttpStatusCode(statusCode);
				if (_counters.ContainsKey(counterName))
					_counters[counterName].IncrementBy(1);

				// A null method concatenates as empty, giving "# of http  calls", which has no
				// entry.
				var methodCounterName = GetMethodCountNameFromMethodName(method);
				if (_counters.ContainsKey(methodCounterName))
					_counters[methodCounterName].IncrementBy(1);
			}
			catch (Exception ex)
			{
				// Supress performancecounter-errors (to avoid the service from going down for any reason)
				_disableCounters = true;
				Log.Warn("Could not update performance counters. Suppressing additional messages", ex);
			}
		}

		public void CreatePerformanceCounters()
		{
			try
			{
				// The counters are handed to the base setup before Init; if setup throws, none are
				// initialised and updates are disabled.
				CategoryAndCountersSetup(CATEGORY_NAME, CATEGORY_HELP, _counters.Values.ToList());
				foreach (var counter in _counters.Values)
					counter.Init();

			}
			catch (Exception ex)
			{
				// Supress performancecounter-errors (to avoid the service from going down for any reason)
				_disableCounters = true;
				Log.Warn("Could not setup performance counters", ex);
			}
		}

		/// <summary>
		/// A failure here is only logged and leaves the disable flag unchanged.
		/// </summary>
		public void RemovePerformanceCounters()
		{
			try
			{
				DeleteCategory(CATEGORY_NAME);
			}
			catch (Exception ex)
			{
				Log.Warn("Could not delete performance counters", ex);
			}
		}

        #region private methods

        private void CreateHttpStatusCodeCountersFromCode(Dictionary<string, IPerformanceCounter> counters, HttpStatusCode httpStatusCode)
        {
            var counterName = GetItemCountNameFromHttpStatusCode(httpStatusCode);
            counters.Add(counterName, new NumberOfItemsPerformanceCounter(CATEGORY_NAME, counterName));
        }

        /// <summary>
        /// Combines the numeric value and enum name, e.g. Created gives "# of httpstatus 201
        /// (Created)".
        /// </summary>
        private string GetItemCountNameFromHttpStatusCode(HttpStatusCode httpStatusCode)
        {
            // performance counter names have a limit of 80 chars.
            return $"# of httpstatus {(int)httpStatusCode} ({httpStatusCode.ToString()})".AsInvariant();
        }

        private void CreateMethodCountersFromMethodName(Dictionary<string, IPerformanceCounter> counters, string methodName)
        {
            var counterName = GetMethodCountNameFromMethodName(methodName);
            counters.Add(counterName, new NumberOfItemsPerformanceCounter(CATEGORY_NAME, counterName));
        }

        private string GetMethodCountNameFromMethodName(string method)
        {
            // performance counter names have a limit of 80 chars.
            return "# of http " + method + " calls";
        }

        #endregion
    }
}
