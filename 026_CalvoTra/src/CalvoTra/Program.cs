/*
 * Entry point of a connector process. It parses the command line into an execution mode and
 * parameters, sets up log4net loggers, builds an Autofac container and hands control to the
 * resolved Server, whose result becomes the exit code. The static metadata path must be chosen in
 * Main before Configure runs, because Configure reads it to load the embedded connector metadata.
 * Configure registers SDK interfaces against default and connector-specific implementations, and
 * later registrations for the same editor-controller keys take precedence over earlier ones. An
 * exception from building or running the container is logged and becomes exit code 1, and the
 * container is disposed whenever it was built.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Windows;
using Autofac;
using Autofac.Features.AttributeFilters;
using Autofac.Features.ResolveAnything;
using log4net;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;
using GarvovexView.Qvx.QvxLibrary.Services;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Logging;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Utilities.EventAggregator;
using Garvovex.Connectors.SDK.Common.Windows;
using Garvovex.Connectors.SDK.Common.Windows.Connection;
using Garvovex.Connectors.SDK.Common.Windows.Select;
using Garvovex.Connectors.SFDC;
using Garvovex.Connectors.SFDC.Logging;
using Garvovex.Connectors.SFDC.Services;
using Garvovex.Connectors.SFDC.Windows;
using Garvovex.Connectors.SFDC.JSON.OAuth;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SFDC.JSON;

namespace CalvoTra
{
    public class Program
    {
        /// <summary>
        /// Set once in Main and read in Configure, so it must be assigned before Configure is
        /// called.
        /// </summary>
        static string _connectorMetadataPath = null;

        private const string UseEmptyConfiguration = "emptyconfiguration";
        [STAThread]
        public static int Main(string[] args)
        {
            Dictionary<string, string> parameters;
            // Fills parameters through the out argument; the code below reads the dictionary by
            // key.
            var executionMode = Server.GetExecutionInfo(args, out parameters);
            // This replaces, rather than extends, the process-wide protocol set, so every later
            // ServicePointManager-based connection may use only TLS 1.1 or 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // The second argument is the pipe name, or null with fewer than two arguments; the
            // same value tags the logs and is passed to Server.Run.
            var pipeName = args.Length >= 2 ? args[1] : null;
            // This runs outside the try block, so a failure while setting up logging is not caught
            // or logged by the handler below.
            InitializeLoggers(pipeName);

            // Declared outside the try so the finally block can dispose it; it stays null if Build
            // never completes.
            IContainer container = null;
            try
            {
                var containerBuilder = new ContainerBuilder();

                // Any value other than the exact lowercase "false" selects the empty metadata
                // resource. For example, "False" or "1" picks ConnectorMetadataEmpty.xml, while a
                // missing key or "false" picks ConnectorMetadata.xml.
                _connectorMetadataPath = parameters.ContainsKey(UseEmptyConfiguration)  && parameters[UseEmptyConfiguration]!="false" ? "Garvovex.Connectors.SFDC.ConnectorMetadataEmpty.xml" : "Garvovex.Connectors.SFDC.ConnectorMetadata.xml";

                SdkLogger.Info("Configuring connector");
                containerBuilder.Register(c => container).As<IContainer>().SingleInstance();
                Configure(containerBuilder);

                // Lets Autofac build any concrete class on demand even when Configure did not
                // register it.
                containerBuilder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());

                container = containerBuilder.Build();

                // Resolve something so it starts up for eventaggregator
                container.Resolve<IEventAggregator>();

                // Resolved from the root container, so every InstancePerLifetimeScope dependency
                // of Server is shared at root scope.
                var server = container.Resolve<Server>();
                // The first argument, or null if there are no arguments, is passed along, and the
                // Server's return value becomes the process exit code.
                return server.Run(executionMode, parameters, pipeName, args.Length >= 1 ? args[0] : null);
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged, and control then falls through to return
                // 1.
                SdkLogger.Fatal("Unhandled exception.", ex.GetBaseException());
            }
            finally
            {
                // Runs after Server.Run has produced its value, so the container outlives the
                // whole run.
                container?.Dispose();
            }

            // Reached only when an exception was caught.
            return 1;
        }

        private static void Configure(ContainerBuilder containerBuilder)
        {
            // GetManifestResourceStream returns null when no resource has that exact name, so the
            // name in _connectorMetadataPath must match an embedded resource in the SFDC assembly.
            var metadataStream = Assembly.GetAssembly(typeof(SfdcConnectorSourceConnection)).GetManifestResourceStream(_connectorMetadataPath);
            var metadata = ConnectorMetadataFactory.Create(metadataStream);

            // Registered only under a key, so it can be resolved by that key but not as a plain
            // ConnectorMetadata dependency.
            containerBuilder.RegisterInstance(metadata).Keyed<ConnectorMetadata>("ConnectorMetadata");
            containerBuilder.RegisterType<Server>();

            // WithAttributeFiltering makes Autofac honor KeyFilter attributes on this type's
            // constructor parameters, which is how a key-only registration such as the metadata
            // can be injected.
            containerBuilder.RegisterType<ConnectorMetadataService>()
                .As<IConnectorMetadataService>()
                .WithAttributeFiltering();

            containerBuilder.RegisterType<SfdcQueryBuilderService>().As<IQueryBuilderService>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<DefaultPropertiesEditingAdapter>()
                .As<IPropertiesEditingAdapter>()
                .InstancePerLifetimeScope();
            containerBuilder.RegisterType<DefaultEditRequestHandler>().As<IEditRequestHandler>()
                .InstancePerLifetimeScope();
            containerBuilder.RegisterType<DefaultSourceConnectionFactory>().As<ISourceConnectionFactory>()
                .InstancePerLifetimeScope();
            containerBuilder.RegisterType<DefaultTestConnectionService>().As<ITestConnectionService>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<DefaultEditorController>().As<IEditorController>()
                .Keyed<IEditorController>("ConnectionEditorController")
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<DefaultEditorController>().As<IEditorController>()
                .Keyed<IEditorController>("SelectEditorController")
                .InstancePerLifetimeScope();

            // Only FileNotFoundException is absorbed here; any other exception from
            // RegisterDialogs reaches the catch in Main.
            try
            {
                RegisterDialogs(containerBuilder);
            }
            catch (System.IO.FileNotFoundException e)
            {
                // WPF is missing where the connector runs under Mono; the dialogs are then not offered.
                SdkLogger.Warn("WPF is not available; the dialogs are not registered. " + e.Message);
            }

            containerBuilder.RegisterType<SfdcConnectionPropertiesFactory>().As<IConnectionPropertiesFactory>()
                .InstancePerLifetimeScope();

            // ExternallyOwned stops the container from disposing these connections, so whoever
            // resolves one must dispose it. Each resolve creates a new instance.
            containerBuilder.RegisterType<SfdcConnectorSourceConnection>().As<ISourceConnection>()
                .ExternallyOwned();

            containerBuilder.RegisterType<JsonRequestHandler>().As<IJsonRequestHandler>()
                .InstancePerLifetimeScope();
            containerBuilder.RegisterType<SFDCQueryParserService>().As<IQueryParserService>()
                .InstancePerLifetimeScope();
            containerBuilder.RegisterType<SfdcMetadataService>()
                .As<ISourceMetadataService>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<SfdcConnectionDataReaderFactory>()
                .As<IConnectorSourceDataReaderFactory>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<CommandFactory>()
                .As<ICommandFactory>()
                .InstancePerLifetimeScope();

            // Registered as its own type only, with no interface mapping.
            containerBuilder.RegisterType<TableInfoCacheService>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<DefaultSelectPropertiesOverrider>()
                .As<ISelectPropertiesOverrider>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<ConnectionDialogViewModel>().As<IConnectionDialogViewModel>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<CustomConnectionEditorController>()
                .As<IEditorController>()
                .Keyed<IEditorController>("ConnectionEditorController")
                .InstancePerLifetimeScope();

            // As the last unkeyed IEditorController registration, this is also what a plain
            // IEditorController dependency receives.
            containerBuilder.RegisterType<CustomSelectEditController>()
                .As<IEditorController>()
                .Keyed<IEditorController>("SelectEditorController")
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<InMemoryCachingService>()
                .As<ICachingService>()
                .InstancePerLifetimeScope();

            // OAuth
            containerBuilder.RegisterType<SfdcOauthResponseHandler>()
              .As<IOAuthResponseHandler<SFDCOAuthTokenServerResponse, Garvovex.Connectors.SDK.Common.OAuth.OAuthTokenError>>()
              .InstancePerLifetimeScope();

            containerBuilder.RegisterType<SfdcOAuthHelper>()
                .As<IOAuthHelper>()
                .InstancePerLifetimeScope();

            // Event Aggregator
            containerBuilder.RegisterType<EventAggregator>()
                .As<IEventAggregator>()
                .InstancePerLifetimeScope();

            // Encryption Service

            containerBuilder.RegisterType<Garvovex.Connectors.SDK.Common.Encryption.DummyEncryptionService>()
                .As<Garvovex.Connectors.SDK.Common.Encryption.IEncryptionService>()
                .InstancePerLifetimeScope();
        }

        /// <summary>Apart from Configure, so that only this method needs the WPF assemblies.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RegisterDialogs(ContainerBuilder containerBuilder)
        {
            // Each resolve creates a new select window, while the connection dialog below is
            // shared within a lifetime scope.
            containerBuilder.RegisterType<SelectBuilderDialog>().As<Window>().Keyed<Window>("SelectBuilderDialog")
                .InstancePerDependency();

            containerBuilder.RegisterType<EditConnectionDialog>().As<Window>()
                .Keyed<Window>("ConnectionDialog")
                .InstancePerLifetimeScope();
        }

        private static void InitializeLoggers(string pipeName)

        {
            // This name ties together the repository created below, the three loggers and
            // LoggingService.
            var repositoryName = "sfdcconnectorrepo";

            // GetCallingAssembly returns the assembly of the method that called this one, here
            // Main; ProductVersion may be null if that file has no version resource.
            var version = FileVersionInfo.GetVersionInfo(Assembly.GetCallingAssembly().Location);
            var productVersion = version.ProductVersion;

            // These global properties are set before any logger is configured, so every event can
            // fill the matching %property{...} placeholders in a pattern layout, such as the
            // LoggingFormat setting. pipeName may be null.
            GlobalContext.Properties["datasource"] = "SFDC";
            GlobalContext.Properties["hostname"] = Environment.MachineName;
            GlobalContext.Properties["pipeName"] = pipeName;
            GlobalContext.Properties["productVersion"] = productVersion;

            // The repository has to exist before the GetLogger calls below look it up by name.
            LogManager.CreateRepository(repositoryName);

            ILog logger = LogManager.GetLogger(repositoryName, "SFDC");
            ILog qvxLogger = LogManager.GetLogger(repositoryName, "QVX");
            ILog sdkLogger = LogManager.GetLogger(repositoryName, "SDK");

            LoggingService.RepositoryName = repositoryName;
            QvxLogger.Configure(qvxLogger, pipeName);
            SdkLogger.Configure(sdkLogger, pipeName);
            SFDCLogger.Configure(logger, pipeName);

            // The same two appender instances are attached to all three loggers, so their output
            // lands together in one memory buffer and on the console.
            var memoryAppender = LoggingService.GetDefaultAppender(StandardL4NAppenders.Memory);
            var consoleAppender = LoggingService.GetDefaultAppender(StandardL4NAppenders.Console);

            ((log4net.Repository.Hierarchy.Logger)(qvxLogger.Logger)).AddAppender(memoryAppender);
            ((log4net.Repository.Hierarchy.Logger)(qvxLogger.Logger)).AddAppender(consoleAppender);
            ((log4net.Repository.Hierarchy.Logger)(qvxLogger.Logger)).Repository.Configured = true;

            ((log4net.Repository.Hierarchy.Logger)(sdkLogger.Logger)).AddAppender(memoryAppender);
            ((log4net.Repository.Hierarchy.Logger)(sdkLogger.Logger)).AddAppender(consoleAppender);
            ((log4net.Repository.Hierarchy.Logger)(sdkLogger.Logger)).Repository.Configured = true;

            ((log4net.Repository.Hierarchy.Logger)(logger.Logger)).AddAppender(memoryAppender);
            ((log4net.Repository.Hierarchy.Logger)(logger.Logger)).AddAppender(consoleAppender);
            ((log4net.Repository.Hierarchy.Logger)(logger.Logger)).Repository.Configured = true;

            LoggingService.LogName = ((log4net.Repository.Hierarchy.Logger)(logger.Logger)).Name;
        }
    }
}
