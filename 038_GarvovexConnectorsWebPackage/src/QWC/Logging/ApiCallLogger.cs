/*
 * Writes one Info log entry per tracked API call through a shared ILogger, tagged with this
 * instance's pipe, connector id and engine call context. The "API" source, connector id,
 * timestamp, elapsed milliseconds and any tracking items are merged into that entry's additional
 * info. The three LogFile members return empty results because calls go straight to the log.
 */
using System;
using System.Collections.Generic;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
	public class ApiCallLogger : IAPIUsageTracker
	{
		private readonly ILogger _logger;
		private readonly string _pipeName;
		private readonly string _connectorId;
		private readonly EngineCallContext _engineCallContext;
		private readonly string _source = "API";

		public ApiCallLogger(ILogger logger, string pipeName, string connectorId, EngineCallContext engineCallContext)
		{
			_logger = logger;
			_pipeName = pipeName;
			_connectorId = connectorId;
			_engineCallContext = engineCallContext;
		}

		public void TrackAPICall(DateTime start, TrackingInfo trackingInfo)
		{
			// Elapsed time is local now minus start, so start should also be local time. The cast
			// truncates, so 1234.7 ms is logged as 1234.
			var timestamp = DateTime.Now;
			var timestampAsString = timestamp.EXT_ToStringInvariant(APIConnectorInterfaces.CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS);
			var timespanInMs = (int)(timestamp - start).TotalMilliseconds;
			var msg = $"{_connectorId} API call";
			_logger.Log(typeof(ApiCallLogger), LoggingLevel.Info, msg, null, GetAdditionalInfo(_pipeName, _source, _engineCallContext, _connectorId, timestampAsString, timespanInMs, trackingInfo));
		}
		
		// The calls go to the log, so there are no stored log files to list, read or delete.
		public IEnumerable<LogFile> GetIDs()
		{
			return new List<LogFile>();
		}

		public string GetContents(string id)
		{
			return null;
		}

		public void Delete(string id)
		{
		}

		/// <summary>
		/// AddIfNotPresent keeps the first value per key. Keys from AdditionalInfoHelper therefore
		/// win over ConnectorId, ApiTimeStamp and ApiTimeSpanInMs, and tracking items cannot
		/// replace any earlier key.
		/// </summary>
		private static IDictionary<string, string> GetAdditionalInfo(
			string pipeName, 
			string source, 
			EngineCallContext engineCallContext, 
			string connectorId, 
			string timestamp, 
			int timespanInMs,
            TrackingInfo trackingInfo)
		{
			var additionalInfo = AdditionalInfoHelper.GetAdditionalInfo(pipeName, source, engineCallContext);
			additionalInfo.AddIfNotPresent("ConnectorId", connectorId);
			additionalInfo.AddIfNotPresent("ApiTimeStamp", timestamp);
			additionalInfo.AddIfNotPresent("ApiTimeSpanInMs", timespanInMs.ToString());

			// A null trackingInfo just adds no extra keys.
			if (trackingInfo != null)
			{
				foreach (var item in trackingInfo.Items)
				{
					additionalInfo.AddIfNotPresent(item.Key, item.Value);
				}
			}

			return additionalInfo;
		}
	}
}
