/*
 * Holds one flag, set once by the constructor and read-only afterwards, saying whether a final
 * error is logged internally.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
    public class HttpCallConfig
    {
        public bool LogFinalErrorInternally { get;  private set; }

        public HttpCallConfig(bool logErrorsInternally)
        {
            LogFinalErrorInternally = logErrorsInternally;
        }
    }
}
