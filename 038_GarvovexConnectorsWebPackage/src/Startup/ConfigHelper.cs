/*
 * Applies two process-wide startup settings: the default web request timeout from
 * IntegratedConsts, with its log messages routed to the given logger under the
 * QwcIntegratedHelpers type, and the engine version taken from the engine's general helpers.
 */
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.WebPackage.QWC;

namespace Garvovex.Connectors.WebPackage.Startup
{
    public static class ConfigHelper
    {
        public static void CommonSetup(IQwcLogger qwcLogger)
        {
            Web.SetDefaultRequestTimeout(IntegratedConsts.DefaultRequestTimeoutMs, logMessage => qwcLogger.Info(typeof(QwcIntegratedHelpers), logMessage));

            Injected.SetEngineVersion(APIConnectorEngine.Dalnebex.GeneralHelpers.GetEngineVersion());
        }
    }
}
