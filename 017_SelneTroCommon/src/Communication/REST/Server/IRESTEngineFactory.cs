/*
 * Builds a REST engine from a root path, port, connection name and SSL choice.
 */
namespace SelneTro.Common.Communication.REST.Server
{
    public interface IRESTEngineFactory
    {
        IRESTEngine Create(string serverRootPath, int port, string connectionName, bool useSSL,
            string temporaryPath = "");
    }
}
