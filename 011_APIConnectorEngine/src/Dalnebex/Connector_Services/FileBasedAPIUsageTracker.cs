/*
 * Subclasses the generic file-based usage tracker and supplies its locking: each action the base
 * class passes to RunLocked runs under a lock object private to this instance.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
    public class FileBasedAPIUsageTracker : FileBasedAPIUsageTrackerGeneric
    {
        private readonly object _lock = new object();

        public FileBasedAPIUsageTracker(string folder, string providerName, IQwcLogger logger) : base(folder, providerName, logger)
        {
        }

        public FileBasedAPIUsageTracker(string folder, string providerName, IQwcLogger logger, string[] additionalInfoForAllLogEntries) : base(folder, providerName, logger, additionalInfoForAllLogEntries)
        {
        }

        /// <summary>
        /// Calls on one instance run one at a time, but separate instances do not block each other.
        /// </summary>
        protected override void RunLocked(Action a)
        {
            lock (_lock)
            {
                a();
            }
        }
    }
}
