using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.Threading;


namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// Writes and reads settings to XML.
    /// Requires a file specification to indicate where the settings should be written to.
    /// Some locking is used, but it should be assumed there is no real thread-safety.
    /// </summary>
    /// <remarks>
    /// used IN Standalone, not Service (than then uses Database version)
    /// </remarks>
    public class XmlFileSettingsStorerWithMutex : XmlFileSettingsStorerGeneric
    {
        /// <summary>
        /// The lock is first tried for 1 s, then for up to 3 s more, so a call gives up after about
        /// 4 s in all.
        /// </summary>
        private static readonly TimeSpan NORMAL_TIMEOUT = TimeSpan.FromSeconds(1);

        private static readonly TimeSpan MAX_TIMEOUT = TimeSpan.FromSeconds(3);

        private readonly Mutex _mutex;


        public XmlFileSettingsStorerWithMutex(string settingsFilePath, IQwcLogger logger)
            : base(settingsFilePath, logger)
        {
            // Hashing the path gives the mutex a name of set form. Every instance for the same
            // file shares one mutex, across processes too.
            _mutex = Util.GetGloballyAccessibleMutex("XmlFileSettingsStorerWithMutex_" + Security.Hash(settingsFilePath));
        }


        /// <summary>
        /// Only file access is serialized. A load-then-save inside one action is atomic only
        /// against other users of this mutex.
        /// </summary>
        protected override void RunLocked(Action action)
        {
            bool mutexReleaseRequired = false;

            try
            {
                try // Block to attempt getting mutex.
                {
                    mutexReleaseRequired = _mutex.WaitOne(NORMAL_TIMEOUT, false);
                    if (!mutexReleaseRequired)
                    {
                        // The log shows only the first wait time; the retry uses the longer
                        // timeout.
                        Logger.Warn(this, string.Format("{0}: Could not get mutex for {1} in {2}, retrying...", nameof(XmlFileSettingsStorerWithMutex), SettingsFilePath, NORMAL_TIMEOUT));

                        mutexReleaseRequired = _mutex.WaitOne(MAX_TIMEOUT, false);
                    }

                    if (!mutexReleaseRequired)
                    {
                        throw new TimeoutException(string.Format("{0}: Could not get mutex for {1} after {2} and then {3} - throwing TimeoutException.", nameof(XmlFileSettingsStorerWithMutex), SettingsFilePath, NORMAL_TIMEOUT, MAX_TIMEOUT));
                    }
                }
                catch (AbandonedMutexException)
                {
                    Logger.Warn(this, "AbandonedMutexException for " + SettingsFilePath);
                    mutexReleaseRequired = true;
                }

                // The action runs only when the mutex is held; a timeout throws before this line.
                action();
            }
            finally
            {
                // Releasing a mutex the thread does not own throws, so the flag guards the
                // release.
                if (mutexReleaseRequired)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
    }
}
