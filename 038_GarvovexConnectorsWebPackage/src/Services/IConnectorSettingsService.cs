/*
 * Returns the connector settings object through a single Get call.
 */
using APIConnectorInterfaces;
using static APIConnectorInterfaces.Helpers;
using Garvovex.Connectors.SDK.Common.JSON;

namespace Garvovex.Connectors.WebPackage.Services
{
    public interface IConnectorSettingsService
    {
        IConnectorSettings Get();
    }
}
