/*
 * Lets the generic XML file logger be used from several threads by running each action it passes
 * to RunLocked under a lock held by this instance.
 */
using System;

using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;

using System.Xml.Linq;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
    public class XmlFileLogger : XmlFileLoggerGeneric
    {
        private readonly object _lock = new object();

        public XmlFileLogger(string dir, eLogLevel logLevel) : base(dir, logLevel)
        {
        }

        /// <summary>
        /// Forwards a callback that produces additional XML elements to the base constructor.
        /// </summary>
        public XmlFileLogger(string dir, eLogLevel logLevel, Func<XElement[]> getAdditionalElements) : base(dir, logLevel, getAdditionalElements)
        {
        }

        protected override void RunLocked(Action a)
        {
            lock (_lock)
            {
                a();
            }
        }
    }
}
