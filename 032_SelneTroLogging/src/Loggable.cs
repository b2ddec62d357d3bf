/*
 * Base class that gives a derived type a logger for a given facility, named after its runtime
 * type. It also keeps the manager that supplied the logger. Both are resolved once, in the
 * constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Logging
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Loggable")]
    public class Loggable : ILoggable
    {
        protected IQSLog Log { get; private set; }
        protected IQSLogManager LogManager { get; private set; }

        /// <exception cref="ArgumentNullException"><paramref name="logManager" /> is <see langword="null" />.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public Loggable(Facility facility, IQSLogManager logManager)
        {
            if (logManager == null) throw new ArgumentNullException(nameof(logManager));

            // GetType() returns the most derived type, so each subclass gets a logger named after
            // itself, not after Loggable.
            Log = logManager.GetLogger(facility, GetType());
            LogManager = logManager;
        }
    }
}
