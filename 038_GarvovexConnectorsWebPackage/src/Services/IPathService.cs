/*
 * Returns folder paths for keys, named subfolders, per-connector sources and per-connector user
 * folders; the three methods that take ensureCreated default it to true.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.Services
{
    public interface IPathService
    {
        string KeysPath();
        string SubPath(string subFolder, bool ensureCreated = true);
        string SourceDir(string connectorId, bool ensureCreated = true);
        string SourceAndUserDir(string connectorId, string userId, bool ensureCreated = true);
    }
}
