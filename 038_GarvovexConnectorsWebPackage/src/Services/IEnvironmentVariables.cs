/*
 * Reads and writes environment variables by key, and reads a secret from a given source using a
 * logger.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.Services
{
    public interface IEnvironmentVariables
    {
        string Get(string key);
        void Set(string key, string value);
        string GetSecret(string secureEnvironmentVariableFileSource, IQwcLogger logger);
    }
}
