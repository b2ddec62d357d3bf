/*
 * Holds the proxy address and credentials (username, domain and password) as read-only strings.
 */
namespace APIConnectorInterfaces.Interfaces
{
    public interface IProxyConfig
    {
            string ProxyAddress { get; }
            string ProxyUsername { get; }
            string ProxyDomain { get; }
            string ProxyPassword { get; }
        }
}
