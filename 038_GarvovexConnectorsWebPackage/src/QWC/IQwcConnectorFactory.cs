/*
 * Builds a connector wrapper for a connector and source within an engine call context, and exposes
 * the encryptor used for parameters.
 */
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public interface IQwcConnectorFactory
    {
        IAPIConnectorWrapper CreateConnectorWrapper(string connectorId, string sourceId,
            EngineCallContext engineCallContext);

        IEncryptor ParamEncryptor { get; }
    }
}
