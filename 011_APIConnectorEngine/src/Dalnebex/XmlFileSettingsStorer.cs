/*
 * Supplies the lock for the generic XML settings storer, so actions it routes through RunLocked on
 * one instance never overlap.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;

namespace APIConnectorEngine.Dalnebex
{
    public class XmlFileSettingsStorer : XmlFileSettingsStorerGeneric
    {
        private readonly object _lock = new object();

        public XmlFileSettingsStorer(string settingsFilePath, IQwcLogger logger) : base(settingsFilePath, logger)
        {
        }

        /// <summary>
        /// The lock is reentrant for the thread that already holds it.
        /// </summary>
        protected override void RunLocked(Action action)
        {
            lock(_lock)
            {
                action();
            }
        }
    }
}
