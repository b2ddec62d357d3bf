using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.JSON;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Windows;

namespace Garvovex.Connectors.Common
{
    /// <summary>
    /// The connector side of the engine connection, as the new SDK's server runs it (Run(args):
    /// a pipe name, or json=... on the command line), over this SDK's services.
    /// </summary>
    public class Server : SDK.Common.Server
    {
        public Server(IJsonRequestHandler jsonRequestHandler, IEditRequestHandler editRequestHandler, IConnectionPropertiesFactory connectionPropertiesFactory,
            ISourceConnectionFactory sourceConnectionFactory, IQueryParserService queryParserService, IConnectorSourceDataReaderFactory dataReaderFactory)
            : base(jsonRequestHandler, editRequestHandler, connectionPropertiesFactory, sourceConnectionFactory,
                  new QueryParserServiceAdapter(queryParserService), new DataReaderFactoryAdapter(dataReaderFactory))
        {
        }
    }

    /// <summary>The connector's log4net setup (see the new SDK's): a rolling file of 10MB, 10 kept.</summary>
    public static class LoggingService
    {
        public static void Configure(string logName, string level, string pattern)
        {
            SDK.Common.LoggingService.Configure(logName, level, pattern, "10MB", 10);
        }

        public static log4net.ILog GetLog()
        {
            return SDK.Common.LoggingService.GetLog();
        }
    }

    /// <summary>How the product is installed; the values are the new SDK's.</summary>
    public enum InstallationMode
    {
        Desktop,
        OnPrem,
        VanillaEnterprise
    }

    /// <summary>The installation mode from the "InstallationMode" app setting (Desktop when unset).</summary>
    public class EnvironmentManager : SDK.Common.Services.EnvironmentManager
    {
        public override void InitEnvironment()
        {
        }

        public new InstallationMode GetInstallationMode()
        {
            return (InstallationMode)base.GetInstallationMode();
        }
    }
}
