/*
 * Binds the generic file-based cache to an in-process lock, so actions handed to RunLocked execute
 * while this instance's private lock object is held.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
    public class FileBasedCache : FileBasedCacheGeneric
    {
        private readonly object _lock = new object();

        public FileBasedCache(string cacheFolder, IQwcLogger logger) : base(cacheFolder, logger)
        {
        }

        public FileBasedCache(string cacheFolder, string fileExtension, IQwcLogger logger) : base(cacheFolder, fileExtension, logger)
        {
        }

        /// <summary>
        /// Runs the action on the calling thread, and any exception it throws propagates after the
        /// lock is released.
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
