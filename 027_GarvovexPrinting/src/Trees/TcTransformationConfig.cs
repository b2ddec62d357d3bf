/*
 * Settings shared by all steps of one transformation. They cover the retry limit and request
 * duration, per-connection connection strings and document reload timestamps, the root filter,
 * output settings and how empty content is handled. Filter and both Guid-keyed dictionaries start
 * empty rather than null; VariableMap and OutputSettings stay null until assigned.
 */
using System;
using System.Collections.Generic;
using Garvovex.Printing.Filters;
using Garvovex.Printing.Producer;

namespace Garvovex.Printing.Trees
{
    public class TcTransformationConfig
    {
        public const int DefaultMaxFailureRetry = 4;
        private static readonly TimeSpan DefaultContentRequestDuration = TimeSpan.FromHours(24);

        TimeSpan _maxRequestDuration = DefaultContentRequestDuration;
        /// <summary>
        /// Negative means unset, so MaxFailureRetry reports DefaultMaxFailureRetry until a value of
        /// zero or more is stored; storing 0 turns retries off.
        /// </summary>
        int _maxFailureRetry = -1;

        public TcTransformationConfig(Guid executionId, ContentNodeEmptyStrategy emptyStrategy,
            string defaultEmptyContentText)
        {
            ExecutionId = executionId;
            EmptyStrategy = emptyStrategy;
            DefaultEmptyContentText = defaultEmptyContentText;
            Filter = new FilterSequence(null);
            ConnectionStrings = new Dictionary<Guid, string>();
            DocumentReloadTimestamps = new Dictionary<Guid, DateTime?>();
        }

        public int MaxFailureRetry
        {
            // A negative stored value, including one set later, falls back to the default of 4.
            get { return (_maxFailureRetry < 0) ? DefaultMaxFailureRetry : _maxFailureRetry; }
            set { _maxFailureRetry = value; }
        }

        public TimeSpan MaxRequestDuration
        {
            get
            {
                // Only a negative duration falls back to 24 hours; TimeSpan.Zero is kept, which
                // gives a retried request a deadline of the current time.
                return (_maxRequestDuration < TimeSpan.FromMinutes(0))
                    ? DefaultContentRequestDuration
                    : _maxRequestDuration;
            }
            set { _maxRequestDuration = value; }
        }

        public Dictionary<Guid, string> ConnectionStrings { get; set; }
        /// <summary>The report's parameters, such as proxyUrl and isDesktopMode, that online template nodes put into their connection strings.</summary>
        public Dictionary<string, string> VariableMap { get; set; }
        public Dictionary<Guid, DateTime?> DocumentReloadTimestamps { get; set; }
        public FilterSequence Filter { get; set; }
        public OutputSettings OutputSettings { get; set; }
        public Guid ExecutionId { get; set; }

        /// <summary>
        /// Fixed at construction, together with DefaultEmptyContentText.
        /// </summary>
        public ContentNodeEmptyStrategy EmptyStrategy { get; private set; }
        public string DefaultEmptyContentText { get; private set; }
    }
}
