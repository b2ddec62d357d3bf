using System;
using System.Reflection;
using Autofac;
using Autofac.Features.AttributeFilters;
using Autofac.Features.ResolveAnything;
using Garvovex.Connectors.Odbc;
using Garvovex.Connectors.Odbc.JSON;
using Garvovex.Connectors.Odbc.JSON.Commands;
using Garvovex.Connectors.Odbc.Logging;
using Garvovex.Connectors.Odbc.QvConnect;
using Garvovex.Connectors.Odbc.Services;
using Garvovex.Connectors.Odbc.Services.ConnectionCacheService;
using Garvovex.Connectors.Odbc.Windows;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Encryption;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Utilities.EventAggregator;
using Garvovex.Connectors.SDK.Common.Windows;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Services;

namespace QvOdbcConnectorPackage
{
    /// <summary>
    /// The ODBC connector program the engine starts with a pipe name: it builds the container over the
    /// ODBC connector and runs the connector SDK's server.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // The pipe name is the second argument; with fewer than two arguments it is null, and
            // the logging is set up with a null pipe name.
            var pipeName = args.Length >= 2 ? args[1] : null;
            LoggingService.Configure(pipeName, "INFO", "%date [%thread] %-5level pipename=%property{pipeName} message=%message %exception%newline", "10MB", 10);
            var log = LoggingService.GetLog();
            // The Qvx library writes to the same log as this program.
            QvxLog.SetExternalLog(log);
            ODBCLogger.Configure(log, pipeName);
            OdbcWrapper.Utils.ProvideOdbcMetaData();

            // Declared outside the try so the finally can dispose it; it stays null when Build
            // throws.
            IContainer container = null;
            try
            {
                var containerBuilder = new ContainerBuilder();
                // Read when resolved, so it hands out the built container.
                containerBuilder.Register(c => container).As<IContainer>().SingleInstance();
                Configure(containerBuilder);
                // Added after Configure, so a concrete type with no registration above is still
                // resolved, built through its constructor.
                containerBuilder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
                container = containerBuilder.Build();

                // The controller subscribes to the server's requests as it is made.
                container.Resolve<IQvxCommandsController>();
                // Run's return value is the process exit code.
                return container.Resolve<Server>().Run(args);
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception, not the wrapper a failed resolve
                // throws around it.
                log.Fatal("Unhandled exception.", ex.GetBaseException());
            }
            finally
            {
                container?.Dispose();
            }
            // Any unhandled exception ends the process with exit code 1.
            return 1;
        }

        private static void Configure(ContainerBuilder containerBuilder)
        {
            // GetManifestResourceStream gives null when no resource has this exact name.
            var metadataStream = Assembly.GetAssembly(typeof(OdbcConnectorSourceConnection)).GetManifestResourceStream("Garvovex.Connectors.Odbc.ConnectorMetadata.xml");
            // Registered under a key; ConnectorMetadataService is built with attribute filtering,
            // so a key filter on its constructor can pick this instance by that key.
            containerBuilder.RegisterInstance(ConnectorMetadataFactory.Create(metadataStream)).Keyed<ConnectorMetadata>("ConnectorMetadata");
            containerBuilder.RegisterType<ConnectorMetadataService>().As<IConnectorMetadataService>().WithAttributeFiltering().SingleInstance();
            // Not a single instance: each resolve builds a new Server.
            containerBuilder.RegisterType<Server>();
            containerBuilder.RegisterType<JsonRequestHandler>().As<IJsonRequestHandler>().SingleInstance();
            containerBuilder.RegisterType<DefaultEditRequestHandler>().As<IEditRequestHandler>().SingleInstance();
            containerBuilder.RegisterType<EventAggregator>().As<IEventAggregator>().SingleInstance();
            containerBuilder.RegisterType<QvxCommandsController>().As<IQvxCommandsController>().SingleInstance();

            containerBuilder.RegisterType<OdbcDriverService>().SingleInstance();
            containerBuilder.RegisterType<OdbcEnvironmentManager>().As<EnvironmentManager>().SingleInstance();
            containerBuilder.RegisterType<OdbcFileManager>().As<IFileManager>().SingleInstance();
            containerBuilder.RegisterType<ConnectionCacheService>().As<IConnectionCacheService>().SingleInstance();
            containerBuilder.RegisterType<ConnectorConfiguration>().As<IConnectorConfiguration>().SingleInstance();
            containerBuilder.RegisterType<OdbcEncryptionSettings>().As<EncryptionSettings>().SingleInstance();
            containerBuilder.RegisterType<EncryptionService>().As<IEncryptionService>().SingleInstance();
            containerBuilder.RegisterType<InMemoryCachingService>().As<ICachingService>().SingleInstance();
            // Not a single instance: each resolve gets its own handler.
            containerBuilder.RegisterType<OauthResponseHandler<OAuthTokenServerResponse, OAuthTokenError>>().As<IOAuthResponseHandler<OAuthTokenServerResponse, OAuthTokenError>>();
            containerBuilder.RegisterType<DefaultOAuthHelper<OAuthTokenServerResponse, OAuthTokenError>>().As<IOAuthHelper>().SingleInstance();

            containerBuilder.RegisterType<OdbcConnectionPropertiesFactory>().As<IConnectionPropertiesFactory>().SingleInstance();
            // The caller that creates a source connection disposes it.
            containerBuilder.RegisterType<OdbcConnectorSourceConnection>().As<ISourceConnection>().ExternallyOwned();
            containerBuilder.RegisterType<DefaultSourceConnectionFactory>().As<ISourceConnectionFactory>().SingleInstance();
            containerBuilder.RegisterType<OdbcConnectionDataReaderFactory>().As<IConnectorSourceDataReaderFactory>().SingleInstance();
            containerBuilder.RegisterType<OdbcMetadataService>().As<ISourceMetadataService>().SingleInstance();
            containerBuilder.RegisterType<OdbcQueryParserService>().As<IQueryParserService>().SingleInstance();
            containerBuilder.RegisterType<OdbcQueryBuilderService>().As<IQueryBuilderService>().SingleInstance();
            containerBuilder.RegisterType<DefaultTestConnectionService>().As<ITestConnectionService>().SingleInstance();

            containerBuilder.RegisterType<DefaultPropertiesEditingAdapter>().As<IPropertiesEditingAdapter>().SingleInstance();
            containerBuilder.RegisterType<DefaultSelectPropertiesOverrider>().As<ISelectPropertiesOverrider>().SingleInstance();
            // Both editor controllers are registered as IEditorController and are told apart only
            // by their keys.
            containerBuilder.RegisterType<CustomConnectionEditorController>().Keyed<IEditorController>("ConnectionEditorController").SingleInstance();
            containerBuilder.RegisterType<DefaultEditorController>().Keyed<IEditorController>("SelectEditorController").SingleInstance();
            // Attribute filtering lets the command's constructor ask for one of the keyed editor
            // controllers.
            containerBuilder.RegisterType<CustomExecuteCommand>().WithAttributeFiltering();
        }
    }
}
