/*
 * Usage tracker and log reader that records nothing: tracked calls are dropped, and reads see no
 * log files and no contents.
 */
using System;
using System.Collections.Generic;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Implementations
{
    public class NullApiUsageTracker : IAPIUsageTracker, ILogReader
    {
        public IEnumerable<LogFile> GetIDs()
        {
            // A new empty list on each call, so a caller that modifies it affects no other caller.
            return new List<LogFile>();
        }

        public string GetContents(string id)
        {
            return null;
        }

        public void Delete(string id)
        {
            
        }

        public void TrackAPICall(DateTime start, TrackingInfo trackingInfo)
        {
        }
    }
}
