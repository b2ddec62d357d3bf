/*
 * Holds proxy settings that are set once through the constructor and stored exactly as given.
 * ProxyConfigHelper is the class that parses and checks the address.
 */
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces
{
    public class ProxyConfig : IProxyConfig
    {
        public ProxyConfig(string address, string username, string domain, string password)
        {
            ProxyAddress = address;
            ProxyUsername = username;
            ProxyDomain = domain;
            ProxyPassword = password;
        }

        public string ProxyAddress
        {
            get;
        }
        public string ProxyUsername
        {
            get;
        }
        public string ProxyDomain
        {
            get;
        }
        public string ProxyPassword
        {
            get;
        }

    }
}
