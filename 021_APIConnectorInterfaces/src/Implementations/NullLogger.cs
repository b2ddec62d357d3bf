/*
 * Logger that discards every message and keeps no error HTML, for use where logging output is not
 * wanted.
 */
using System;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Implementations
{
    public class NullLogger : IQwcLogger
    {
        public void SaveLatestErrorMessageAsHtml(string contents)
        {
            
        }

        public string GetLatestErrorMessageAsHtml()
        {
            // Null even after SaveLatestErrorMessageAsHtml, because the saved contents are not
            // stored.
            return null;
        }

        public void LogToTestOnly(object sender, string msg)
        {
            
        }

        public void Trace(object sender, string msg, AdditionalInfo additionalInfo = null)
        {
        }

        public void Warn(object sender, Exception e, string msg, AdditionalInfo additionalInfo = null)
        {
        }

        public void Warn(object sender, string msg, AdditionalInfo additionalInfo = null)
        {
        }

        public void Info(object sender, string msg, AdditionalInfo additionalInfo = null)
        {
        }

        public void Error(object sender, Exception excp, string msg, AdditionalInfo additionalInfo = null)
        {
        }

        /// <summary>
        /// Never assigned, so it always reads as default(eLogLevel), the enum's zero value.
        /// </summary>
        public eLogLevel Level { get; }
    }
}
