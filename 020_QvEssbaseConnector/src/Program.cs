/*
 * Starts the connector process: it sets up log4net logging, fills a Unity container that maps the
 * connector SDK's interfaces to Essbase-specific or default implementations, then resolves the
 * Server and hands it the command-line arguments. Main returns Server.Run's result as the exit
 * code, or 1 after logging any exception thrown during setup or the run. Logging must be
 * configured first, because Configure writes to the same static log.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Windows;

using log4 = log4net;

using Garvovex.Connectors.Essbase;
using Garvovex.Connectors.Essbase.JSON;
using Garvovex.Connectors.Essbase.Services;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Serialization;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Windows;
using Garvovex.Connectors.SDK.Common.Windows.Select;

using Unity;
using Unity.Lifetime;
using GarvovexView.Qvx.QvxLibrary;

namespace QvEssbaseConnector
{
    public class Program
	{
		/// <summary>
		/// Assigned at the start of Main, before Configure runs, because Configure's catch block
		/// writes a warning through it.
		/// </summary>
		private static log4.ILog log;

		/// <summary>
		/// WPF windows such as the select dialog need a single-threaded apartment thread.
		/// </summary>
		[STAThread]
	    public static int Main(string[] args)
	    {
			// SystemDefault lets the operating system choose which TLS versions outgoing
			// connections may use.
			System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.SystemDefault;
			// Only the level comes from Settings; the layout, the "10MB" file size and the 10
			// backups are passed as literals. The second argument, when there are at least two, is
			// passed through, and null otherwise.
			LoggingService.Configure((args.Length >= 2 ? args[1] : null), Properties.Settings.Default.LoggingLevel, "%date{yyyyMMddTHHmmss.fffzzzz} [%thread]   Product_Version=%property{productVersion}   %-5level    hostname=%property{hostname}    pipename=%property{pipeName}    %property{userId}   message=%message    %exception%newline", "10MB", 10);
			log = LoggingService.GetLog();
			// Sends QvxLibrary's own log output into the same log4net logger.
			QvxLog.SetExternalLog(log);

			try
		    {
				log.Info("Configuring connector");
				var container = new UnityContainer();
				Configure(container);

				log.Info("Running server");
				// Server is a container-controlled singleton, and its dependencies are built from
				// the registrations made in Configure.
				var server = container.Resolve<Server>();
				return server.Run(args);
            }
		    catch (Exception ex)
		    {
				// GetBaseException logs the innermost exception, then control falls through to
				// return 1.
				log.Fatal("Unhandled exception.", ex.GetBaseException());
			}

		    return 1;
	    }

		private static void Configure(IUnityContainer container)
		{
			// Reads the metadata XML embedded in the assembly that holds
			// EssbaseConnectorSourceConnection.
			var metadataStream = Assembly.GetAssembly(typeof(EssbaseConnectorSourceConnection)).GetManifestResourceStream("Garvovex.Connectors.Essbase.ConnectorMetadata.xml");
			var metadata = ConnectorMetadataFactory.Create(metadataStream);
			// Registered under a name, so it is injected only where that name is requested.
			container.RegisterInstance("ConnectorMetadata", metadata);
			// Transient: each resolve builds a new instance. The later
			// ContainerControlledLifetimeManager registrations share one instance per container.
			container.RegisterType<IConnectorMetadataService, ConnectorMetadataService>(new TransientLifetimeManager());
			container.RegisterType<ISourceConnection, EssbaseConnectorSourceConnection>(new TransientLifetimeManager());
			container.RegisterType<Server>(new ContainerControlledLifetimeManager());

			container.RegisterType<IJsonRequestHandler, JsonRequestHandler>(new ContainerControlledLifetimeManager());
			container.RegisterType<IEditRequestHandler, DefaultEditRequestHandler>(new ContainerControlledLifetimeManager());

			container.RegisterType<IConnectionPropertiesFactory, EssbaseConnectionPropertiesFactory>(new ContainerControlledLifetimeManager());
			container.RegisterType<IConnectorSourceDataReaderFactory, EssbaseConnectionDataReaderFactory>(new ContainerControlledLifetimeManager());
			container.RegisterType<ISourceConnectionFactory, DefaultSourceConnectionFactory>(new ContainerControlledLifetimeManager());

			container.RegisterType<ITestConnectionService, EssbaseTestConnectionService>(new ContainerControlledLifetimeManager());
			container.RegisterType<ISourceMetadataService, EssbaseMetadataService>(new ContainerControlledLifetimeManager());
			container.RegisterType<IQueryParserService, EssbaseQueryParserService>(new ContainerControlledLifetimeManager());
			container.RegisterType<IQueryBuilderService, DefaultQueryBuilderService>(new ContainerControlledLifetimeManager());
			container.RegisterType<IPropertiesEditingAdapter, DefaultPropertiesEditingAdapter>(new ContainerControlledLifetimeManager());

			// Registering custom editor controllers
			try
			{
				// The registration sits in its own non-inlined method so that WPF types are loaded
				// only when it runs, and a missing WPF assembly surfaces here as a catchable
				// FileNotFoundException.
				RegisterSelectBuilderDialog(container);
			}
			catch (FileNotFoundException e)
			{
				// WPF is missing where the connector runs under Mono; the select dialog is then not offered.
				log.Warn("WPF is not available; the select dialog is not registered.", e);
			}
			// Named registrations let two IEditorController implementations coexist, each resolved
			// by its name.
			container.RegisterType<IEditorController, CustomConnectionEditController>("ConnectionEditorController", new ContainerControlledLifetimeManager());
			container.RegisterType<IEditorController, CustomSelectEditController>("SelectEditorController", new ContainerControlledLifetimeManager());
			// Registering custom select properties override
			container.RegisterType<ISelectPropertiesOverrider, DefaultSelectPropertiesOverrider>(new ContainerControlledLifetimeManager());
			container.RegisterType<ISessionData, SessionsDataService>(new ContainerControlledLifetimeManager());
		}

		/// <summary>Apart from Configure, so that only this method needs the WPF assemblies.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void RegisterSelectBuilderDialog(IUnityContainer container)
		{
			// Transient, so each resolve builds a new dialog window.
			container.RegisterType<Window, SelectBuilderDialog>("SelectBuilderDialog", new TransientLifetimeManager());
		}
	}
}
