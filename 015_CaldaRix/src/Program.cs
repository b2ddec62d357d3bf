/*
 * Starts the connector process: it builds the product services, handles a key-setting run that
 * exits early, works out the execution mode and pipe name, and sets up logging before anything
 * else runs. It then builds an Autofac container through Configure and hands control to the
 * resolved Server. Configure enumerates source and integration connectors once at startup and
 * registers the resulting metadata together with the request, query and editor services. The
 * container registers itself through a closure over a local variable, so IContainer can only be
 * resolved after Build has assigned it. Loggers are shut down in a finally block whatever
 * Server.Run does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Autofac;
using Autofac.Features.AttributeFilters;
using Autofac.Features.ResolveAnything;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Encryption;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.WebPackage;
using Garvovex.Connectors.WebPackage.Metadata;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.QWC.Factories;
using Garvovex.Connectors.WebPackage.QWC.Logging;
using Garvovex.Connectors.WebPackage.Services;
using Garvovex.Connectors.WebPackage.Startup;
using Garvovex.Connectors.WebPackage.Wsp.Services;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;
using APIConnectorInterfaces;
using APIConnectorEngine.Dalnebex;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Autofac.Builder;
using Autofac.Core;
using Garvovex.Connectors.SDK.Common.Windows;
using Garvovex.Connectors.WebPackage.Commands;
using Garvovex.Connectors.WebPackage.JSON;
using CaldaRix.Startup;

namespace CaldaRix
{
    public class Program
    {
        private const string BUILD = "Release";

        public static int Main(string[] args)
        {
            var productServices = Garvovex.Connectors.WebPackage.Startup.ConfigFactory.Build();

            // When the product allows keys and a "key" named argument is present, the run only
            // stores the key and returns 1, before logging or the container exist.
            if (productServices.CanSetKey)
            {
                var namedArgs = KeyHelper.GetNamedArguments(args);
                if (namedArgs.ContainsKey("key"))
                {
                    KeyHelper.SetKey(namedArgs, productServices.PathService, ExecutionMode.Child);
                    return 1; //Return after setting key
                }
            }
                    
            // Both the mode and the parsed arguments dictionary come from args; the dictionary is
            // passed unchanged to Server.Run at the end.
            var executionMode = Server.GetExecutionInfo(args, out Dictionary<string,string> arguments);          
            var tempPipeName = Server.GetPipeName(args);
            // The tidied name only feeds the logging configuration, while the raw name from
            // GetPipeName is what Server.Run receives.
            string pipeName = PipeNameHelper.TidyUpPipeName(tempPipeName);

            // Logging depends on the execution mode and pipe name, so it must follow the steps
            // above; the global logger is handed to productServices before Init runs.
            IQwcLoggerFactory loggerFactory = new QwcLoggerFactory(productServices.GetLoggingConfig(executionMode, pipeName));
            IQwcLogger logger = loggerFactory.GlobalLogger;
            productServices.SetLogger(logger);

            try
            {

                // This same KeyState instance is registered as IKeyState in Configure, so
                // container services share whatever state Init leaves in it.
                var keyState = new KeyState();
                productServices.Init(keyState);

                logger.Trace(typeof(Program), "Configuring connector");

                if (executionMode == ExecutionMode.CommandLine)
                {
                    Console.WriteLine("Running " + string.Join(",", args) + ")");
                }

                // Starts as null; the lambda below captures the variable rather than its value, so
                // resolving IContainer returns the built container only because the assignment at
                // Build happens first.
                IContainer container = null;

                var containerBuilder = new ContainerBuilder();

                containerBuilder.Register(c => container)
                    .As<IContainer>()
                    .SingleInstance();

                Configure(containerBuilder, loggerFactory, productServices, keyState);

                // Lets the container construct any concrete type that has no explicit
                // registration, so unlisted classes still resolve.
                containerBuilder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());

                // Disposing the container at the end of this block disposes the instances it owns;
                // ISourceConnection is excluded because it is registered as externally owned.
                using (container = containerBuilder.Build())
                {

                    var connectorSource = container.Resolve<IConnectorMetadataService>();

                    // Keeps the values of the configuration pairs and drops any equal to
                    // "default"; for values default, A and B the log reads 2 sources, "A,B". The
                    // query is lazy and is enumerated twice on the next line.
                    var sources = from nvp in connectorSource.GetConfigurations()
                                  select nvp.Value into s
                                  where s != "default"
                                  select s;

                    logger.Trace(typeof(Program), $"The following {sources.Count()} sources were found: {string.Join(",", sources)}");

                    var tableInfoCache = container.Resolve<TableInfoCacheService>();
                    // TableInfoCacheService is per lifetime scope, so this switches off caching
                    // only on the root-scope instance resolved here; a child scope builds its own
                    // instance.
                    tableInfoCache.CachingEnabled = false;

                    logger.Trace(typeof(Program), "Running server");

                    // Get the server and allow the command line arguments to be parsed and set on the server
                    return container.Resolve<Server>().Run(executionMode, arguments, pipeName: tempPipeName);
                }
                
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so control falls through to return 1,
                // the same code as the key-setting path.
                logger.Error(typeof(Program), e, "Unhandled exception.");
            }
            finally
            {
                // Runs on every exit from the try, including the normal return of Server.Run.
                loggerFactory.ShutdownLoggers();
            }

            return 1;

        }

        /// <summary>
        /// Registers the container services; sources and transforms are computed here once, so
        /// connector metadata is fixed for the whole process.
        /// </summary>
        private static void Configure(ContainerBuilder containerBuilder, IQwcLoggerFactory loggerFactory, IProductServices productServices, KeyState keyState)
        {
            containerBuilder.RegisterType<Server>();
            containerBuilder.RegisterType<DummyEncryptionService>().As<IEncryptionService>().InstancePerLifetimeScope();

            containerBuilder.RegisterInstance(loggerFactory).As<IQwcLoggerFactory>().SingleInstance();

            // One factory, limited by the product's connector filter, is used both to enumerate
            // connectors below and by later consumers through the container.
            var connectorFactory = new ConnectorFactory(productServices.ConnectorFilter);

            containerBuilder.RegisterInstance(connectorFactory).As<ConnectorFactory>().SingleInstance();

            containerBuilder.RegisterInstance(loggerFactory.GlobalLogger).As<IQwcLogger>().SingleInstance();
            containerBuilder.RegisterInstance(loggerFactory.BaseLogger).As<ILogger>().SingleInstance();

            containerBuilder.RegisterInstance(productServices.ConnectorSettingsService).As<IConnectorSettingsService>().SingleInstance();
            containerBuilder.RegisterInstance(productServices.PathService).As<IPathService>();

            // Both encryptors share the IEncryptor type, so they are keyed; consumers choose one
            // by key through attribute filtering.
            containerBuilder.RegisterInstance(productServices.ParamEncryptor).Keyed<IEncryptor>("ParamEncryptor");
            containerBuilder.RegisterInstance(productServices.TempStateEncryptor).Keyed<IEncryptor>("TempStateEncryptor");

            containerBuilder.RegisterInstance(productServices.ProductConfig);

            // WithAttributeFiltering lets constructor parameters marked with a key filter receive
            // keyed registrations such as the encryptors or the connector metadata.
            containerBuilder.RegisterType<QwcConnectorFactory>().As<IQwcConnectorFactory>().SingleInstance().WithAttributeFiltering();

            containerBuilder.RegisterType<CachingServiceResolver>().As<ICachingServiceResolver>().SingleInstance();

            // Both calls take the same arguments except the connector variant, Source here and
            // Integration on the next line.
            var sources = ConnectorMetadataHelper.GetAllConnectors(connectorFactory, ConnectorContext.Get(productServices.ProductConfig.ProductVariant, eConnectorVariant.Source), productServices.ConnectorSettingsService, productServices.ParamEncryptor, loggerFactory.GlobalLogger);
            var transforms = ConnectorMetadataHelper.GetAllConnectors(connectorFactory, ConnectorContext.Get(productServices.ProductConfig.ProductVariant, eConnectorVariant.Integration), productServices.ConnectorSettingsService, productServices.ParamEncryptor, loggerFactory.GlobalLogger);

            var metadataService = new WebPackageSourceMetadataService(sources, transforms, productServices.SourceFilter, loggerFactory.GlobalLogger);

            containerBuilder.RegisterInstance(metadataService).As<ISourceMetadataService>().SingleInstance();
            containerBuilder.RegisterInstance(productServices.SourceFilter).As<ISourceFilter>().SingleInstance();

            // Built from the same sources, transforms and filter as the metadata service, then
            // registered only under the "ConnectorMetadata" key, which ConnectorMetadataService
            // reaches through attribute filtering.
            var connectorsMetadata = ConnectorMetadataHelper.GetConnectorMetadata(sources, transforms, productServices.SourceFilter);

            containerBuilder.RegisterInstance(connectorsMetadata).Keyed<Garvovex.Connectors.SDK.Common.Metadata.ConnectorMetadata>("ConnectorMetadata");

            containerBuilder.RegisterInstance(keyState).As<IKeyState>().SingleInstance();

            containerBuilder.RegisterType<ConnectorMetadataService>().As<IConnectorMetadataService>().WithAttributeFiltering().InstancePerLifetimeScope();
            // Externally owned, so no lifetime scope disposes the connection; whoever resolves it
            // is responsible for disposing it.
            containerBuilder.RegisterType<WebPackageConnectorSourceConnection>().As<ISourceConnection>().ExternallyOwned();

            //WebApi methods
            containerBuilder.RegisterType<GetTokenCommand>().WithAttributeFiltering();

            //IEditRequestHandler implementations
            containerBuilder.RegisterType<JsonRequestHandler>()
                .As<IJsonRequestHandler>()
                .InstancePerLifetimeScope();

            // Registered as the IEditRequestHandler implementation for each lifetime scope.
            containerBuilder.RegisterType<UnsupportedEditRequestHandler>().As<IEditRequestHandler>().InstancePerLifetimeScope();

            containerBuilder.RegisterType<WebPackageConnectionPropertiesFactory>()
                .As<IConnectionPropertiesFactory>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<WebPackageConnectionDataReaderFactory>()
                .As<IConnectorSourceDataReaderFactory>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<DefaultSourceConnectionFactory>()
                .As<ISourceConnectionFactory>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<TestConnectionServiceStorageProvider>()
                .As<ITestConnectionService>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<QwcWspQueryParser>()
                .As<IQueryParserService>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<WebPackageQueryBuilderService>()
                .As<IQueryBuilderService>()
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<DefaultPropertiesEditingAdapter>()
                .As<IPropertiesEditingAdapter>()
                .InstancePerLifetimeScope();

            // Both editor controllers are registered as IEditorController; an unkeyed request
            // returns the later registration, so callers select one by its key.
            containerBuilder.RegisterType<CustomConnectionEditController>()
                .As<IEditorController>()
                .Keyed<IEditorController>("ConnectionEditorController")
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<CustomSelectEditController>().As<IEditorController>()
                .Keyed<IEditorController>("SelectEditorController")
                .InstancePerLifetimeScope();

            containerBuilder.RegisterType<CommandFactory>().As<ICommandFactory>().InstancePerLifetimeScope();


            containerBuilder.RegisterType<DefaultSelectPropertiesOverrider>().As<ISelectPropertiesOverrider>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<TableInfoCacheService>().InstancePerLifetimeScope();

            // Called last, so product-specific registrations for a service already registered
            // above take precedence, since Autofac returns the most recent registration by
            // default.
            productServices.RegisterAdditionalDependencies(containerBuilder);
        }

    }
}
