/*
 * Starts the connector process and returns its exit code. Main adds TLS 1.2 and 1.1 to the enabled
 * protocols and sets up logging. It then fills a Unity container through Configure, resolves the
 * Server from it and returns the result of Run. Configure registers metadata read from an embedded
 * XML resource, along with shared and per-resolve services. The select builder dialog is
 * registered in a separate method, so a missing WPF assembly drops only that dialog. An exception
 * raised while configuring or running is logged as fatal, and Main then returns 1.
 */
using System;
using System.Net;
using Unity;
using Unity.Lifetime;
using Garvovex.Connectors.Common;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Source;
using Garvovex.Connectors.Common.Windows;
using Garvovex.Connectors.Common.Windows.Connection;
using Garvovex.Connectors.Common.Windows.Select;
using Garvovex.Connectors.Common.JSON;
using Garvovex.Connectors.DataMarket;
using Garvovex.Connectors.DataMarket.Services;
using Garvovex.Connectors.DataMarket.JSON;
using QvDataMarketConnector.Properties;
using GarvovexView.Qvx.QvxLibrary;

namespace QvDataMarketConnector
{
    public class Program
    {
        /// <summary>
        /// Assigned in Main before Configure runs, because the catch in Configure writes its
        /// warning through it.
        /// </summary>
        private static log4net.ILog log;

        /// <summary>
        /// WPF windows such as the select builder dialog need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // The bitwise OR keeps every protocol that was already enabled and adds TLS 1.2 and
            // 1.1. A plain assignment would disable the others. This has to run before any web
            // request is made.
            ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
            // The log path is taken only from a second argument. With zero or one argument, null
            // is passed to LoggingService.
            var logPath = args.Length >= 2 ? args[1] : null;
            LoggingService.Configure(logPath, Settings.Default.LoggingLevel, "%date{HH:mm:ss,fff} [%thread] - %message%newline");
            log = LoggingService.GetLog();
            // Sends QvxLibrary log output to the same log4net log.
            QvxLog.SetExternalLog(log);

            try
            {
                log.Info("Configuring connector");
                IUnityContainer container = new UnityContainer();
                Configure(container);

                log.Info("Running server");
                // Resolving Server builds its constructor dependencies from the registrations made
                // in Configure. Server is a container singleton, so later resolutions return this
                // same instance.
                var server = container.Resolve<Server>();
                // Run's return value becomes the process exit code.
                return server.Run(args);
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception, so the root cause is recorded
                // rather than only the outer wrapper.
                log.Fatal("Unhandled exception.", ex.GetBaseException());
            }

            // Reached only after the catch has logged an exception.
            return 1;
        }

        /// <summary>
        /// Configures Unity registrations for DataMarket Connector.
        /// </summary>
        /// <param name="container">The container to be configured.</param>
        private static void Configure(IUnityContainer container)
        {
            // Provide metadata
            var metadataStream = System.Reflection.Assembly.GetAssembly(typeof(DataMarketConnectorSourceConnection))
                .GetManifestResourceStream("Garvovex.Connectors.DataMarket.ConnectorMetadata.xml");
            // Load metadata information from stream
            var connectorMetadata = Garvovex.Connectors.Common.Factories.ConnectorMetadataFactory.Create(metadataStream);
            // Register instance
            container.RegisterInstance<ConnectorMetadata>("ConnectorMetadata", connectorMetadata);
            // ContainerControlledLifetimeManager keeps a single instance per container and returns
            // it on every resolve.
            container.RegisterType<EnvironmentManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<Helpers>(new ContainerControlledLifetimeManager());


            // Services
            container.RegisterType<IConnectorMetadataService, ConnectorMetadataService>(
                new TransientLifetimeManager());
            // With TransientLifetimeManager, each resolve creates a new connection object.
            container.RegisterType<ISourceConnection, DataMarketConnectorSourceConnection>(
                new TransientLifetimeManager());
            container.RegisterType<IConnectionDialogViewModel, ConnectionDialogViewModel>(
                new TransientLifetimeManager());
            container.RegisterType<Server>(new ContainerControlledLifetimeManager());
            container.RegisterType<IJsonRequestHandler, JsonRequestHandler>(
                new ContainerControlledLifetimeManager());
            container.RegisterType<IEditRequestHandler, DefaultEditRequestHandler>(
                new ContainerControlledLifetimeManager());
            container.RegisterType<IConnectionPropertiesFactory, DataMarketConnectionPropertiesFactory>(
                new ContainerControlledLifetimeManager());
            container.RegisterType<IConnectorSourceDataReaderFactory, DataMarketConnectionDataReaderFactory>(
                new ContainerControlledLifetimeManager());
            container.RegisterType<ISourceConnectionFactory, DefaultSourceConnectionFactory>(
                new ContainerControlledLifetimeManager());
            container.RegisterType<ITestConnectionService, DefaultTestConnectionService>(
                new ContainerControlledLifetimeManager());
            container.RegisterType<ISourceMetadataService, DataMarketMetadataService>(
                new ContainerControlledLifetimeManager());
            container.RegisterType<IQueryParserService, DataMarketQueryParserService>(
                new ContainerControlledLifetimeManager());
            container.RegisterType<IQueryBuilderService, DefaultQueryBuilderService>(
                new ContainerControlledLifetimeManager());
            container.RegisterType<IPropertiesEditingAdapter, DefaultPropertiesEditingAdapter>(
                new ContainerControlledLifetimeManager());
            // The two named registrations of the same types are kept apart by name. Each name gets
            // its own singleton DefaultEditorController.
            container.RegisterType<IEditorController, DefaultEditorController>("ConnectionEditorController",
                new ContainerControlledLifetimeManager());
            container.RegisterType<IEditorController, DefaultEditorController>("SelectEditorController",
                new ContainerControlledLifetimeManager());
            // Dialogs
            try
            {
                // A FileNotFoundException for the WPF assemblies surfaces at this call rather than
                // when Configure is entered, so the catch below can handle it.
                RegisterSelectBuilderDialog(container);
            }
            catch (System.IO.FileNotFoundException e)
            {
                // WPF is missing where the connector runs under Mono; the select dialog is then not offered.
                log.Warn("WPF is not available; the select dialog is not registered.", e);
            }
            container.RegisterType<ISelectPropertiesOverrider, DefaultSelectPropertiesOverrider>(
                new ContainerControlledLifetimeManager());

            // A single cache instance is shared by every component that resolves it from this
            // container.
            container.RegisterType<TableInfoCacheService>(new ContainerControlledLifetimeManager());
        }

        /// <summary>Apart from Configure, so that only this method needs the WPF assemblies.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RegisterSelectBuilderDialog(IUnityContainer container)
        {
            // The dialog is resolved as a Window under the name SelectBuilderDialog. Because it is
            // transient, each resolution creates a new window.
            container.RegisterType<System.Windows.Window, SelectBuilderDialog>("SelectBuilderDialog",
                new TransientLifetimeManager());
        }
    }
}
