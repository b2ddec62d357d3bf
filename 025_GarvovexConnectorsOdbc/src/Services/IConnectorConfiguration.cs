/*
 * Connector setting that says whether queries other than SELECT are allowed.
 */
namespace Garvovex.Connectors.Odbc.Services
{
    public interface IConnectorConfiguration
    {
        bool AllowNonselectQueries { get; }
    }
}
