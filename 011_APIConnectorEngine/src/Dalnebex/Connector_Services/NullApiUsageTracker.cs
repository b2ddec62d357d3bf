/*
 * Stands in for a usage tracker and log reader that records nothing: it lists no log files,
 * returns empty contents, and ignores deletes and tracked calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
	public class NullApiUsageTracker : IAPIUsageTracker, ILogReader
	{
		public IEnumerable<LogFile> GetIDs() => Enumerable.Empty<LogFile>();
		public string GetContents(string id) => string.Empty;
		public void Delete(string id) { }
		public void TrackAPICall(DateTime start, TrackingInfo trackingInfo)
		{

		}
	}
}
