/*
 * Declares the host logger. The trace, info, warn and error calls take a sender, a message and
 * optional AdditionalInfo, and error and one warn overload also take an exception. The logger also
 * stores the latest error as HTML and exposes the current eLogLevel.
 */
using System;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IQwcLogger
    {
        void SaveLatestErrorMessageAsHtml(string contents);

        string GetLatestErrorMessageAsHtml();

        void LogToTestOnly(object sender,string msg);

        void Trace(object sender,string msg, AdditionalInfo additionalInfo = null);

        void Warn(object sender,Exception e,string msg, AdditionalInfo additionalInfo = null);

        void Warn(object sender, string msg, AdditionalInfo additionalInfo = null);

   
        void Info(object sender, string msg, AdditionalInfo additionalInfo = null);

       
        void Error(object sender, Exception excp,string msg, AdditionalInfo additionalInfo = null);

        eLogLevel Level { get; }
    }
}
