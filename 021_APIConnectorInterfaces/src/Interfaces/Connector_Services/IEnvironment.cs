/*
 * Exposes the runtime environment to connectors: file system access, a proxy flag, the proxy and
 * its config, the user ID and connector settings.
 */
using System.Net;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IEnvironment
    {

        FileSystemAccess FileSystemAccess { get; }

        bool IsProxyEnabled { get; }

        IWebProxy Proxy { get; }

        IProxyConfig ProxyConfig { get; }

        string UserID { get;}

        IConnectorSettings ConnectorSettings { get; }
    }
}
