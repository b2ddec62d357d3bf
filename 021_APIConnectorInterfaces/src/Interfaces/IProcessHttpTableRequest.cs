/*
 * Handles an HTTP table request, given the installed connectors, the request and response, the
 * connector wrapper and an optional config.
 */
using System.Web;

namespace APIConnectorInterfaces.Interfaces
{
    public interface IProcessHttpTableRequest
    { 

        void ProcessHttpRequest(APIConnectorInterfaces.Qwc.IInstalledConnectors installedConnectors,IWebRequestAndResponse req, IAPIConnectorWrapper connectorWrapper, AdditionalProcessHttpRequestCfg cfg = null);

    }
}
