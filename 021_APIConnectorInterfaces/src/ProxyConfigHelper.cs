/*
 * Checks an IProxyConfig and splits its address into Host and Port, copying the domain, username
 * and password unchanged. All checks run in the constructor, which throws on a null config, a
 * blank host or a port that can't be parsed. A constructed instance therefore always has a
 * non-blank Host.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces
{
    public class ProxyConfigHelper
    {
        public ProxyConfigHelper(IProxyConfig proxyConfig)
        {
            if (proxyConfig == null)
            {
                throw new ArgumentException("proxy config cannot be null", nameof(proxyConfig));
            }
            if (string.IsNullOrWhiteSpace(proxyConfig.ProxyAddress))
            {
                throw new APIConnectorException("Invalid proxy host", this);
            }
            string host = null;
            // The port stays 80 when the address has no port part, e.g. proxy.local, or
            // proxy.local: where the empty part after the colon is removed.
            var port = 80;

            if (proxyConfig.ProxyAddress.Contains(":"))
            {
                // Example: " proxy.local : 8080" splits into " proxy.local " and " 8080", giving
                // host proxy.local and port 8080. Anything after a second colon is ignored.
                var parts = proxyConfig.ProxyAddress.Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0 && !string.IsNullOrWhiteSpace(parts[0]))
                {
                    host = parts[0].Trim();
                }
                if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]) && !int.TryParse(parts[1].Trim(), out port))
                {
                    throw new APIConnectorException("Invalid proxy port", this);
                }
            }
            else
            {
                host = proxyConfig.ProxyAddress.Trim();
            }

            // This also catches a blank part before the colon, e.g. " :8080", which leaves host
            // null.
            if (string.IsNullOrWhiteSpace(host))
            {
                throw new APIConnectorException("Invalid proxy host", this);
            }

            Host = host;
            Port = port;
            Domain = proxyConfig.ProxyDomain;
            Username = proxyConfig.ProxyUsername;
            Password = proxyConfig.ProxyPassword;
        }

        public string Host
        {
            get; private set;
        }
        
        public int Port
        {
            get; private set;
        }
        
        public string Domain
        {
            get; private set;
        }
        
        public string Username
        {
            get; private set;
        }
        
        public string Password
        {
            get; private set;
        }
    }
}
