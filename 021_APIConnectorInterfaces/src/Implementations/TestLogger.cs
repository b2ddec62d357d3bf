/*
 * In-memory logger for tests that records each accepted entry in one shared list and writes a
 * timestamped summary line to a sink, which is the console by default. Trace, Info, Warn and Error
 * drop an entry when the configured Level ranks above their own level in enum order. LogToTestOnly
 * always records, and its entries use the TestOnlyLogItem subtype. History, TestOnlyHistory and
 * HistoryAll return separate filtered or full copies of the list. The latest error HTML is kept in
 * a single field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Implementations
{
    public class TestLogger : IQwcLogger
    {
        private readonly Action<string> _writeLine;
        private readonly IList<Log> _history = new List<Log>();
        private string _latest;

        /// <summary>
        /// Each logging method compares its own level with this value and returns without recording
        /// or writing when this value ranks higher in enum order.
        /// </summary>
        public eLogLevel Level { get; set; } = eLogLevel.Trace;

        public IList<Log> History
        {
            get
            {
                // Builds a new list on each read, so a list already taken does not change with
                // later log calls; test-only entries are left out.
                return _history.Where(a => !(a is TestOnlyLogItem)).ToList();
            }
        }

        public IList<Log> TestOnlyHistory
        {
            get
            {
                // Only the entries added by LogToTestOnly, in the order they were logged.
                return _history.Where(a => (a is TestOnlyLogItem)).ToList();
            }
        }

        public void ClearHistory()
        {
            // Removes normal and test-only entries alike.
            _history.Clear();
        }

        public IList<Log> HistoryAll
        {
            get
            {
                // A copy of the whole list, test-only entries included, in logging order.
                return new List<Log>(_history);
            }
        }

        public TestLogger() : this(null)
        {
        }

        public TestLogger(Action<string> log)
        {
            if (log == null)
            {
                log = Console.WriteLine;
            }

            // Every sink line is prefixed with the current UTC time, formatted to milliseconds,
            // and "TestLogger: ".
            _writeLine = (str) => log(DateTime.UtcNow.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS) + " TestLogger: " + str);
        }

        public void LogToTestOnly(object sender, string msg)
        {
            // Skips the Level check. The stored message gets a "TEST_ONLY: " prefix, while the
            // sink line is "TEST_ONLY:" followed by the sender and message.
            TestOnlyLogItem toLog = new TestOnlyLogItem()
            {
                Sender = sender,
                Msg = "TEST_ONLY: " + msg,
                Level = eLogLevel.Trace
            };
            _history.Add(toLog);
            _writeLine($"TEST_ONLY:{sender}-{msg}");
        }

        /// <summary>
        /// Marker subtype that lets the history properties tell test-only entries apart.
        /// </summary>
        public class TestOnlyLogItem : Log
        {
        }

        public void Trace(object sender, string msg, AdditionalInfo additionalInfo)
        {
            // A filtered call returns here, before the entry reaches any history list or the sink.
            if (Level > eLogLevel.Trace)
            {
                return;
            }

            Log toLog = new Log()
            {
                Sender = sender,
                Msg = msg,
                AdditionalInfo = additionalInfo,
                Level = eLogLevel.Trace
            };
            _history.Add(toLog);
            // The sink receives a multi-line summary whose parts are separated by
            // Environment.NewLine.
            _writeLine(toLog.GetSummary(Environment.NewLine));
        }

        public void Warn(object sender, Exception excp, string msg, AdditionalInfo additionalInfo)
        {
            // Both Warn overloads apply the same check; this one also stores the exception so that
            // GetSummary can include it.
            if (Level > eLogLevel.Warn)
            {
                return;
            }

            Log toLog = new Log()
            {
                Exception = excp,
                Sender = sender,
                Msg = msg,
                AdditionalInfo = additionalInfo,
                Level = eLogLevel.Warn
            };
            _history.Add(toLog);
            _writeLine(toLog.GetSummary(Environment.NewLine));
        }

        public void Warn(object sender, string msg, AdditionalInfo additionalInfo)
        {
            if (Level > eLogLevel.Warn)
            {
                return;
            }

            Log toLog = new Log()
            {
                Sender = sender,
                Msg = msg,
                AdditionalInfo = additionalInfo,
                Level = eLogLevel.Warn
            };
            _history.Add(toLog);
            _writeLine(toLog.GetSummary(Environment.NewLine));
        }

        public void Info(object sender, string msg, AdditionalInfo additionalInfo)
        {
            if (Level > eLogLevel.Info)
            {
                return;
            }

            Log toLog = new Log()
            {
                Sender = sender,
                Msg = msg,
                AdditionalInfo = additionalInfo,
                Level = eLogLevel.Info
            };
            _history.Add(toLog);
            _writeLine(toLog.GetSummary(Environment.NewLine));
        }

        public void Error(object sender, Exception excp, string msg, AdditionalInfo additionalInfo)
        {
            if (Level > eLogLevel.Error)
            {
                return;
            }

            Log toLog = new Log()
            {
                Exception = excp,
                Sender = sender,
                Msg = msg,
                AdditionalInfo = additionalInfo,
                Level = eLogLevel.Error
            };
            _history.Add(toLog);
            _writeLine(toLog.GetSummary(Environment.NewLine));
        }

        public void SaveLatestErrorMessageAsHtml(string contents)
        {
            // Overwrites earlier contents, so only the most recent call is kept.
            _latest = contents;
        }

        public string GetLatestErrorMessageAsHtml()
        {
            return _latest;
        }

        [DebuggerDisplay("Level = {Level}, Msg = {Msg}, Exception = {Exception}")]
        public class Log
        {
            public eLogLevel Level;
            public Exception Exception;
            public object Sender;
            public string Msg;
            public AdditionalInfo AdditionalInfo;

            /// <summary>
            /// Built anew from the current field values on each read, the same as GetXmlVersion.
            /// </summary>
            public XElement XmlVersionOfLog => XmlLogEntry.GetXmlVersionOfLog(Level, Sender, Msg, Exception, null, AdditionalInfo);

            public string GetSummary(string sep)
            {
                // Level is always included; Message only when non-empty; Exception, InnerException
                // and AdditionalInfo only when present.
                Dictionary<string, string> d = new Dictionary<string, string>();
                d["Level"] = Level.ToString();
                if (!string.IsNullOrEmpty(Msg))
                {
                    d["Message"] = Msg;
                }
                if (Exception != null)
                {
                    d["Exception"] = Exception.ToString();
                }
                // Called even when Exception is null; a non-null result adds a WebExceptionDetails
                // part formatted with the same separator.
                WebExceptionDetails parsed = WebExceptionDetails.FindAndParseWebException(Exception);
                if (parsed != null)
                {
                    d["WebExceptionDetails"] = parsed.GetAsSummaryString(sep, true);
                }
                if (Exception?.InnerException != null)
                {
                    d["InnerException"] = Exception.InnerException.ToString();
                }
                if (AdditionalInfo != null)
                {
                    d["AdditionalInfo"] = AdditionalInfo.ToString();
                }
                // Each part becomes key=value, for example Level=Warn and Message=timeout, and the
                // parts are passed with sep to EXT_Join.
                return d.Select(kvp => kvp.Key + "=" + kvp.Value).EXT_Join(sep);
            }

            public XElement GetXmlVersion()
            {
                return XmlLogEntry.GetXmlVersionOfLog(Level, Sender, Msg, Exception, null, AdditionalInfo);
            }
        }
    }
}
