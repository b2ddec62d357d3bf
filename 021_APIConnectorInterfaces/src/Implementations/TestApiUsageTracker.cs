/*
 * Usage tracker for tests that writes each tracked API call as a tab-separated line and keeps both
 * the line and its tracking info for later assertions. The log-reader members only write a note
 * and return empty results. Clear resets both recorded lists.
 */
using System;
using System.Collections.Generic;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Implementations
{
    public class TestApiUsageTracker : IAPIUsageTracker, ILogReader
    {
        private readonly string _userId;
        private readonly string _providerName;
        private readonly Action<string> _writeLine;
        /// <summary>
        /// Lines as built by TrackAPICall, without the timestamp and class prefix that _writeLine
        /// adds.
        /// </summary>
        public readonly IList<string> Logs = new List<string>();
        /// <summary>
        /// The TrackingInfo from each call in order, null entries included, so its indexes line up
        /// with Logs.
        /// </summary>
        public readonly List<TrackingInfo> History = new List<TrackingInfo>();

        public TestApiUsageTracker(string userId, string providerName, Action<string> log)
        {
            if (log == null)
            {
                log = Console.WriteLine;
            }

            // Wraps the sink so every line starts with the current UTC time and
            // "TestApiUsageTracker: ".
            _writeLine = (str) => log(DateTime.UtcNow.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS) + " TestApiUsageTracker: " + str);
            _userId = userId;
            _providerName = providerName;
        }

        public TestApiUsageTracker() : this("NotSet", "NotSet", null)
        {
        }

        public void TrackAPICall(DateTime start, TrackingInfo trackingInfo)
        {
            string log = null;

            DateTime now = DateTime.UtcNow;
            // start is converted to UTC before subtracting; ToUniversalTime treats a DateTime of
            // unspecified kind as local time.
            double ms = (now - start.ToUniversalTime()).TotalMilliseconds;
            // Fields are time, whole milliseconds, user id and provider name. The milliseconds are
            // truncated, so 250.7 becomes 250, and the parameterless constructor supplies NotSet
            // for both names.
            log = now.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING) + "\t" +
                  ((int)ms).ToString() + "\t" +
                  _userId + "\t" +
                  _providerName;

            if (trackingInfo != null)
            {
                // Each string from trackingInfo is appended as one more tab-separated field.
                foreach (string info in trackingInfo)
                {
                    log += "\t" + info;
                }
            }

            _writeLine(log);
            History.Add(trackingInfo);
            Logs.Add(log);
        }

        public void Clear()
        {
            History.Clear();
            Logs.Clear();
        }

        public IEnumerable<LogFile> GetIDs()
        {
            _writeLine("GetIDs() called - returning empty list.");
            return new List<LogFile>();
        }

        public string GetContents(string id)
        {
            _writeLine("GetContents(" + id + ") called - returning null.");
            return null;
        }

        public void Delete(string id)
        {
            _writeLine("Delete(" + id + ") called");
        }
    }
}
