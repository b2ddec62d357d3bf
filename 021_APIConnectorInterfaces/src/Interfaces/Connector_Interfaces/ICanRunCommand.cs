using System.Collections.Specialized;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    /// <summary>
    /// Allows connectors to respond to commands passed to them along with connection properties.
    /// </summary>
    public interface ICanRunCommand
    {
        /// <summary>
        /// Runs a named command with connection properties and returns a command-specific result.
        /// </summary>
        object RunCommand(string qwcCommandID,NameValueCollection connectionProperties,string qwcCommandData);
    }

}
