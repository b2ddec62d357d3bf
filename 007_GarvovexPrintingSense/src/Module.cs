/*
 * Sets up dependency injection for the printing service. It reads renderer settings from the
 * application configuration, fills in defaults for any key that is missing or can't be parsed,
 * then adds proxy and log-file flags to the renderer command line. The constructor fixes desktop
 * or server mode and the export values. Load then uses them to trim resource routes and to choose
 * the node and export storage registrations. Connection strings, content navigators, request
 * resolvers and composers are wired together through factory delegates. These delegates pick a
 * concrete type from the runtime type or from a navigator name found in the connection string.
 */
using Autofac;
using Autofac.Features.ResolveAnything;
using Garvovex.Printing.Sense.Connection;
using Garvovex.Printing.Sense.Contents;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Producer;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Sense.Core.Trees.Content.Pdf;
using Garvovex.Printing.Sense.Core.Trees.Content.Powerpoint;
using Garvovex.Printing.Sense.Core.Util;
using Garvovex.Printing.Sense.Filters;
using Garvovex.Printing.Sense.Logging;
using Garvovex.Printing.Sense.Mashup;
using Garvovex.Printing.Sense.Repository;
using Garvovex.Printing.Sense.Routing;
using Garvovex.Printing.Sense.Trees;
using Garvovex.Printing.Producer;
using SelneTro.Logging;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Garvovex.Printing.Sense
{
    /// <summary>
    /// Autofac module with two snapshot-stabilisation tunables that Load copies into the renderer
    /// settings. The parameterless constructor leaves every readonly field at its default. Load
    /// then takes the server branch, leaves routing untouched and passes null paths to nothing
    /// desktop-specific.
    /// </summary>
    public class Module : Autofac.Module
    {
        // Threshold of minor changes (ie: 1px height or width) to declare visual content as unstable and to continue trying to get a stable capture.
        // 0 means no tolerance i.e. no changes in the capture between a few sequence will be declare as stable.
        // In doubt it is better to have one more capture (which means a one more time becomes a waste) than miss some capture because content has
        // send invalid or unstable visual content. Changing this value must be evaluate with web_print_module_test and especially
        // the 012_MashupObjIdVsSelectionInSemanticStateAndGetChild_complex.json.
        // After any changes to this value, web_print_module_test - 012_MashupObjIdVsSelectionInSemanticStateAndGetChild_complex.json Must Always Pass.
        public int SnapshotEqualityThreshold = 3;
 
        // Number of snapshots for stabilization
        public int SnapshotMaxCount = 5;

        /// <summary>
        /// Set once by the full constructor and read only in Load. They decide route filtering, the
        /// log path, and which export node and storage get registered.
        /// </summary>
        private readonly bool _isDesktopMode;
        private readonly string _proxyUrl;
        private readonly string _storagePath;
        private readonly string _host;
        private readonly int _port;
        private readonly int _exportRequestExpirationSec;
        private readonly string _wsPath;

        /// <summary>
        /// Matches text ending in "cpu%" followed by digits, in any letter case, with no anchor at
        /// the start. "CPU%50" and "x cpu%50" both match, but "cpu%50x" does not.
        /// </summary>
        private static readonly Regex CpuPercentRegex = new Regex(@"cpu%(?<percent>(\d+$))", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

        /// <summary>
        /// Runs once, before the first Module is created or any static member is used, so the
        /// library setup happens before any Load.
        /// </summary>
        static Module()
        {
            LibsManager.Initialize();
        }

        /// <summary>
        /// Leaves mode false and all strings null, which gives server-mode registrations and no ws
        /// client route change.
        /// </summary>
        public Module()
        {
        }

        /// <summary>
        /// Accepts either a plain unsigned count or a "cpu%N" share of the logical processors.
        /// Null, blank or unparseable text returns defaultValue. Load uses 0 as the minimum default
        /// and twice the processor count as the maximum default.
        /// </summary>
        private static uint ConvertWorkerNumberStringToNumber(string workerNumberStr, uint defaultValue)
        {
            if (workerNumberStr == null)
            {
                return defaultValue;
            }
            workerNumberStr = workerNumberStr.Trim();
            if (workerNumberStr.Length == 0)
            {
                return defaultValue;
            }
            uint workerNumber;
            // A plain number is tried first and is returned as is, including 0. A negative value
            // such as "-1" fails here and then fails the regex, so it falls back to the default.
            if (uint.TryParse(workerNumberStr, out workerNumber))
            {
                return workerNumber;
            }
            var matcher = CpuPercentRegex.Match(workerNumberStr);
            if (!matcher.Success)
            {
                return defaultValue;
            }
            var percentStr = matcher.Groups["percent"].Value;
            int percent;
            // A percent too long for an int fails TryParse, so the default is used.
            if (!int.TryParse(percentStr, out percent))
            {
                return defaultValue;
            }
            var nbCpu = Environment.ProcessorCount;
            // Example: 8 processors and "cpu%50" give floor(400/100) = 4. With 4 processors,
            // "cpu%10" gives floor(0.4) = 0, which Max raises to 1. So a matched percent, even
            // "cpu%0", never yields 0. Percents above 100 are allowed: "cpu%200" on 8 processors
            // gives 16.
            var result = Math.Max(1, Convert.ToInt32(Math.Floor((double)nbCpu * percent / 100.0)));

            return (uint)result;
        }

        /// <summary>
        /// Stores mode, proxy URL, storage path, host, port, export expiry and ws client path for
        /// use in Load.
        /// </summary>
        public Module(bool isDesktopMode, string proxyUrl, string storagePath, string host, int port, int exportRequestExpirationSec, string wsPath)
        {
            _isDesktopMode = isDesktopMode;
            _proxyUrl = proxyUrl;
            _storagePath = storagePath;
            _host = host;
            _port = port;
            _exportRequestExpirationSec = exportRequestExpirationSec;
            _wsPath = wsPath;
        }

        /// <summary>
        /// Appends each proxy flag only when its exact text is not already somewhere in args, so
        /// flags written in the configured arguments win. Order of appending is no-proxy,
        /// auto-detect, then proxy server. Example: args "-l=error", noProxyServer true and the
        /// others unset gives "-l=error --no-proxy-server".
        /// </summary>
        private string InjectGrpcProxyArgsIfMissing(string args, bool proxyAutoDetect, bool noProxyServer, string proxyServer)
        {
            var newArgsBuilder = new StringBuilder(args);

            //check if arg defined in WebRenderer.exe.config
            if (noProxyServer && !args.Contains(CefArgNoProxyServer))
            {
                newArgsBuilder.Append(" " + CefArgNoProxyServer);
            }
            if (proxyAutoDetect && !args.Contains(CefArgProxyAutoDetect))
            {
                newArgsBuilder.Append(" " + CefArgProxyAutoDetect);
            }
            if (!string.IsNullOrEmpty(proxyServer) && !args.Contains(CefArgProxyServer))
            {
                // Surrounding quotes are stripped so the value is not double-quoted. A configured
                // "\"p:8080\"" becomes --proxy-server="p:8080".
                proxyServer = proxyServer.Trim('"');
                newArgsBuilder.Append(" " + CefArgProxyServer + "=\"" + proxyServer + "\"");
            }
            return newArgsBuilder.ToString();
        }

        /// <summary>
        /// These constants are both what gets appended and the substrings checked for presence. The
        /// log flag uses a single leading dash.
        /// </summary>
        private const string CefArgNoProxyServer = "--no-proxy-server";
        private const string CefArgProxyAutoDetect = "--proxy-auto-detect";
        private const string CefArgProxyServer = "--proxy-server";
        private const string CefArgLogFilePath = "-log-file-path";        

        /// <summary>
        /// Adds a log file flag unless args already mention it. Desktop mode logs under the user's
        /// documents folder and server mode under program data. Environment variables are expanded
        /// here, so the renderer receives a resolved path.
        /// </summary>
        private string InjectLogFilePathArgIfMissing(string args, bool isDesktopMode)
        {
            var newArgsBuilder = new StringBuilder(args);

            if (!args.Contains(CefArgLogFilePath))
            {
                var logPath = isDesktopMode ?
                    @"%USERPROFILE%\Documents\Garvovex\Sense\Log\Trace\%COMPUTERNAME%_System_Printing_rwr.txt" :
                    @"%PROGRAMDATA%\Garvovex\Sense\Log\Printing\Trace\%COMPUTERNAME%_System_Printing_rwr.txt";
                logPath = Environment.ExpandEnvironmentVariables(logPath);
                newArgsBuilder.Append(" " + CefArgLogFilePath + "=\"" + logPath + "\"");
            }
            return newArgsBuilder.ToString();
        }

        /// <summary>
        /// Order matters in this method. Every setting is read before the command-line injection at
        /// the end, because it depends on the proxy values and ExeArgs. The same settings object is
        /// then registered and also handed directly to RenderingManager.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            //========================== webrenderer =============================
            var webRendererSettings = new WebRendererSettings();

            #region Get webrenderer config variables function
            //webrenderer proxy auto-detect
            if (!bool.TryParse(ConfigurationManager.AppSettings["webrenderer-proxy-auto-detect"], out webRendererSettings.ProxyAutoDetect))
            {
                // A missing or non-boolean value means no auto-detect flag is added.
                webRendererSettings.ProxyAutoDetect = false;
            }

            //webrenderer no proxy server
            if (!bool.TryParse(ConfigurationManager.AppSettings["webrenderer-no-proxy-server"], out webRendererSettings.NoProxyServer))
            {
                // Defaults to true, so with no setting the no-proxy flag is appended unless the
                // configured args already contain it.
                webRendererSettings.NoProxyServer = true;
            }

            //webrenderer proxy server
            webRendererSettings.ProxyServer = ConfigurationManager.AppSettings["webrenderer-proxy-server"];
            #endregion

            // Pickup base URL to be used by filesystem resource lookup
            var routing = PrintingRouting.Instance();

            #region Setup ws client wsPath from LocalRepositoryClient
            // If runtimeconfig contains a path to be used in order to find ws client, set it here
            if (!string.IsNullOrEmpty(_wsPath))
            {
                // Find relevant client route
                var wsClientRoute = routing.ResourceRoutes.FirstOrDefault(r => r.Name == "client");
                // A route created here has UseForDesktop false. In desktop mode the RemoveAll just
                // below discards it again. An existing "client" route keeps its own desktop flag
                // and only gets its path replaced.
                if (wsClientRoute == null)
                {
                    // Create it
                    routing.ResourceRoutes.Add(new ResourceRoute
                    {
                        Name = "client",
                        Path = _wsPath,
                        ResourceOrigin = PrintingRoutingResourceOrigin.FileSystem,
                        Prefixes = new [] { "/resources/" },
                        UseForDesktop = false
                    });
                }
                else
                {
                    // Adjust path
                    wsClientRoute.Path = _wsPath;
                }
            }

            #endregion


            // If DESKTOP building, keep only desktop routes
            if (_isDesktopMode)
            {
                // This changes the routes list on the object returned by Instance() before it is
                // stored in the settings.
                routing.ResourceRoutes.RemoveAll(r => !r.UseForDesktop);
            }

            // The renderer gets this same routing object, already filtered.
            webRendererSettings.Routing = routing;
            // The ints are copied now, so changing the public threshold or count after Load has no
            // effect on the registered settings.
            webRendererSettings.SnapshotEqualityThreshold = SnapshotEqualityThreshold;
            webRendererSettings.SnapshotMaxCount = SnapshotMaxCount;

            //webrednerer.exe path   
            var cfgWebRendererPath = ConfigurationManager.AppSettings["webrenderer-path"];
            // The default is a relative path, resolved against the process working directory when
            // it is used.
            webRendererSettings.ExePath = !string.IsNullOrEmpty(cfgWebRendererPath) ? cfgWebRendererPath : @"lib\rwr\x64\reporting_web_renderer.exe";

            //webrenderer command line arguments
            var cfgWebRendererArgs = ConfigurationManager.AppSettings["webrenderer-args"];
            // The default gRPC address matches the default channel option below. Overriding only
            // one of the two keys leaves them pointing at different addresses.
            webRendererSettings.ExeArgs = !string.IsNullOrEmpty(cfgWebRendererArgs) ? cfgWebRendererArgs : @"-l=error -grpc-addr=""127.0.0.1:52051""";

            //webrenderer options
            var cfgWebRendererOptions = ConfigurationManager.AppSettings["webrenderer-options"];
            webRendererSettings.Options = !string.IsNullOrEmpty(cfgWebRendererOptions) ? cfgWebRendererOptions : "grpc-channel-addr=127.0.0.1:52051";

            //webrenderer grpc call timeout seconds
            if (!int.TryParse(ConfigurationManager.AppSettings["webrenderer-grpc-call-timeout-secs"], out webRendererSettings.GrpcCallTimeoutSecs))
            {
                // A missing or non-integer value gives a 30 second call timeout.
                webRendererSettings.GrpcCallTimeoutSecs = 30;
            }

            //webrenderer skip process start
            bool.TryParse(ConfigurationManager.AppSettings["webrenderer-skip-process-start"], out webRendererSettings.SkipProcessStart);

            //webrenderer grpc port scan
            if (!bool.TryParse(ConfigurationManager.AppSettings["webrenderer-grpc-port-scan"], out webRendererSettings.GrpcPortScan))
            {
                // Port scanning is on unless the key holds a parseable false.
                webRendererSettings.GrpcPortScan = true;
            }

            //webrenderer max image width
            if (!int.TryParse(ConfigurationManager.AppSettings["webrenderer-max-image-width-px"], out webRendererSettings.MaxCefImageWidthPx))
            {
                // Maximum capture width defaults to 3000 pixels.
                webRendererSettings.MaxCefImageWidthPx = 3000;
            }

            //webrenderer max image height
            if (!int.TryParse(ConfigurationManager.AppSettings["webrenderer-max-image-height-px"], out webRendererSettings.MaxCefImageHeightPx))
            {
                // Maximum capture height defaults to 3000 pixels.
                webRendererSettings.MaxCefImageHeightPx = 3000;
            }

            //webrenderer remote request js timeout
            if (!int.TryParse(ConfigurationManager.AppSettings["webrenderer-remote-request-js-timeout-msec"], out webRendererSettings.RemoteRequestJsTimeoutMsec))
            {
                // 30 * 1000 = 30000 ms for the JavaScript side of remote requests.
                webRendererSettings.RemoteRequestJsTimeoutMsec = 30 * 1000;
            }

            //webrenderer remote request timeout
            if (!int.TryParse(ConfigurationManager.AppSettings["webrenderer-remote-request-timeout-msec"], out webRendererSettings.RemoteRequestTimeoutMsec))
            {
                // 60 * 1000 = 60000 ms overall remote request timeout.
                webRendererSettings.RemoteRequestTimeoutMsec = 60 * 1000;
            }

            //webrenderer mashup query string
            var cfgWebRendererMashupQueryString = ConfigurationManager.AppSettings["webrenderer-mashup-qs"];
            // An unset or empty key gives an empty query string, never null.
            webRendererSettings.MashupQueryString = !string.IsNullOrEmpty(cfgWebRendererMashupQueryString) ? cfgWebRendererMashupQueryString : "";
            
            
            //webrenderer min worker nb
            webRendererSettings.MinWorkerNumber = ConvertWorkerNumberStringToNumber(
                ConfigurationManager.AppSettings["webrenderer-min-worker-number"],
                0);

            //webrenderer max worker nb
            webRendererSettings.MaxWorkerNumber = ConvertWorkerNumberStringToNumber(
                ConfigurationManager.AppSettings["webrenderer-max-worker-number"],
                (uint)(Environment.ProcessorCount * 2));

            //webrenderer ws host
            var cfgWebRendererWsHost = ConfigurationManager.AppSettings["webrenderer-wshost"];
            if (!string.IsNullOrEmpty(cfgWebRendererWsHost))
            {
                // When the key is absent, WsHost keeps whatever value WebRendererSettings starts
                // with.
                webRendererSettings.WsHost = cfgWebRendererWsHost;
            }

            //webrenderer ws port
            var cfgWebRendererWsPort = ConfigurationManager.AppSettings["webrenderer-wsport"];
            if (!string.IsNullOrEmpty(cfgWebRendererWsPort))
            {
                // Unlike the TryParse keys above, a non-numeric or out-of-range value makes
                // Convert.ToInt32 throw, which stops Load.
                webRendererSettings.WsPort = Convert.ToInt32(cfgWebRendererWsPort);
            }

            //webrenderer mashup query string
            cfgWebRendererMashupQueryString = ConfigurationManager.AppSettings["webrenderer-mashup-qs"];
            // Reads the same key again with the same fallback, so the result equals the earlier
            // assignment.
            webRendererSettings.MashupQueryString = !string.IsNullOrEmpty(cfgWebRendererMashupQueryString) ? cfgWebRendererMashupQueryString : "";

            //webrenderer useOfflineMashup query string
            if (!bool.TryParse(ConfigurationManager.AppSettings["webrenderer-use-offline-mashup"], out webRendererSettings.useOfflineMashup))
            {
                // Offline mashup use is off unless the key parses as true.
                webRendererSettings.useOfflineMashup = false;
            }

            //webrenderer grpc max receive message length
            if (!int.TryParse(ConfigurationManager.AppSettings["webrenderer-grpc-max-receive-message-length"], out webRendererSettings.GrpcMaxReceiveMessageLength))
            {
                // 100 * 1024 * 1024 = 104,857,600 bytes for incoming gRPC messages.
                webRendererSettings.GrpcMaxReceiveMessageLength = 100 * 1024 * 1024;
            }

            //webrenderer grpc max send message length
            if (!int.TryParse(ConfigurationManager.AppSettings["webrenderer-grpc-max-send-message-length"], out webRendererSettings.GrpcMaxSendMessageLength))
            {
                // The same 104,857,600 byte default applies to outgoing messages.
                webRendererSettings.GrpcMaxSendMessageLength = 100 * 1024 * 1024;
            }

            //webrenderer max pending request
            if (!int.TryParse(ConfigurationManager.AppSettings["webrenderer-max-pending-requests"], out webRendererSettings.MaxPendingRequest))
            {
                // Defaults to 1000 queued requests.
                webRendererSettings.MaxPendingRequest = 1000;
            }

            #region Setup webrenderer exe args

            // Runs after ExeArgs and the three proxy settings are final, so configured arguments
            // are checked before any defaults are added.
            webRendererSettings.ExeArgs = InjectGrpcProxyArgsIfMissing(webRendererSettings.ExeArgs,
                    webRendererSettings.ProxyAutoDetect,
                    webRendererSettings.NoProxyServer,
                    webRendererSettings.ProxyServer);
            
            #region Setup webrenderer exe log-file-path arg
            // Appended after any proxy flags, so the log path ends up last on the command line
            // when it is added.
            webRendererSettings.ExeArgs = InjectLogFilePathArgIfMissing(webRendererSettings.ExeArgs, _isDesktopMode);
            #endregion
            #endregion

            #region Setup webrenderer browser reload type
            // Parses the name case-insensitively. A null or unknown name falls back to no reload.
            if (!Enum.TryParse(ConfigurationManager.AppSettings["webrenderer-browser-reload-type"], true, out webRendererSettings.BrowserReloadType))
            {
                webRendererSettings.BrowserReloadType = WebRenderBrowserReloadType.NO_RELOAD;
            }
            #endregion

            #region Content Request Resolvers

            // Can be registered using a factory for creating various connectionstring¿s to IConnectionNavigator.

            // Registering Offline Connection String
            builder
                .RegisterType<OfflineConnectionString>()
                .Named<ConnectionString>("offlinesense");

            // Registering Content Navigator resolvers based on Connection String
            builder
                .RegisterType<OfflineContentNavigator>()
                .As<IContentNavigator>()
                .Named<IContentNavigator>("offlinesense");

            // Registering Online Connection String
            builder
                .RegisterType<OnlineConnectionString>()
                .Named<ConnectionString>("onlinesense");

            // Also registered as the unnamed IContentNavigator. Autofac uses the last registration
            // for a plain resolve, so the online navigator is the default fallback used below.
            builder
                .RegisterType<OnlineContentNavigator>()
                .As<IContentNavigator>()
                .Named<IContentNavigator>("onlinesense");

            // One pool is shared by everything resolved from the container.
            builder
                .RegisterType<ConnectionPool>()
                .SingleInstance();

            #endregion

            #region Filter Request Resolvers

            // Open generic registration, so any FilterRequestResolver<T> can be built for a
            // concrete T.
            builder.RegisterType(typeof(FilterRequestResolver<>));

            // Picks classes in this assembly whose direct base is a closed
            // FilterRequestResolver<T>. A class deriving from such a class only indirectly is not
            // picked up.
            builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly())
                .Where(t => t.BaseType != null && t.BaseType.IsConstructedGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(FilterRequestResolver<>))
                .AsImplementedInterfaces()
                .AsClosedTypesOf(typeof(FilterRequestResolver<>));

            // Given a request of runtime type X, builds the type Func<X,
            // FilterRequestResolver<X>>. Autofac supplies this delegate implicitly and passes X as
            // a constructor argument. The delegate is then invoked with the request. The result
            // must implement IFilterRequestResolver<OnlineContentNavigator> or the cast throws.
            builder.Register<Func<IFilterRequest, IFilterRequestResolver<OnlineContentNavigator>>>(c =>
            {
                var context = c.Resolve<IComponentContext>();
                return (filterRequest) =>
                {
                    var filterRequestType = filterRequest.GetType();
                    // generate a func type to the (filterRequestType -> IFilterRequestResolver)
                    var resolverFuncType = typeof(Func<,>).MakeGenericType(
                        filterRequestType,
                        typeof(FilterRequestResolver<>).MakeGenericType(filterRequestType));
                    // resolve from the container
                    var resolver = (Delegate)context.Resolve(resolverFuncType);
                    // DynamicInvoke is needed because the delegate type is only known at run time.
                    return (IFilterRequestResolver<OnlineContentNavigator>)resolver.DynamicInvoke(filterRequest);
                };
            });

            // Reads the navigator name from the raw string, then resolves the implicit
            // Func<string, ConnectionString> for the connection string registered under that name
            // ("offlinesense" or "onlinesense"). The raw string is passed as the constructor
            // argument. A name with no registration makes ResolveNamed throw.
            builder.Register<Func<string, ConnectionString>>(c =>
            {
                var context = c.Resolve<IComponentContext>();
                return (string connectionString) =>
                {
                    var navigator = ConnectionString.GetNavigator(connectionString);
                    return context.ResolveNamed<Func<string, ConnectionString>>(navigator).Invoke(connectionString);
                };
            }).InstancePerLifetimeScope();

            // Turns a raw connection string into a navigator. It first tries the navigator
            // registered under the parsed object's Navigator name, passing the object by its
            // runtime type. If no such name exists, it falls back to the unnamed navigator.
            builder.Register<Func<string, IContentNavigator>>(c =>
            {
                var context = c.Resolve<IComponentContext>();

                var connectionStringFactory = c.Resolve<Func<string, ConnectionString>>();

                return (string connectionString) =>
                {
                    var connectionStringObj = connectionStringFactory(connectionString);
                    var navigator = context.ResolveOptionalNamed<IContentNavigator>(connectionStringObj.Navigator, new TypedParameter(connectionStringObj.GetType(), connectionStringObj));
                    // The fallback resolves the default IContentNavigator, which is the online one
                    // registered last.
                    return navigator ?? context.Resolve<IContentNavigator>(new TypedParameter(connectionStringObj.GetType(), connectionStringObj));
                };
            }).InstancePerLifetimeScope();

            #endregion

            #region PdfComposer

            // One shared font helper for all composers.
            builder.RegisterType<FontHelper>()
                .SingleInstance();

            // Composers are keyed by the closed template-node type, so a consumer resolves the
            // right composer from the node type it holds.
            builder
                .RegisterType<ImageComposer>()
                .Keyed<IComposer>(typeof(ContentTemplateNode<ImageDocumentNode>));

            builder
                .RegisterType<PdfComposer>()
                .Keyed<IComposer>(typeof(ContentTemplateNode<PdfDocumentNode>));

            builder
                .RegisterType<PptComposer>()
                .Keyed<IComposer>(typeof(ContentTemplateNode<PowerpointDocumentNode>));

            #endregion

            #region IContentNavigator

            // Builds the same name-then-fallback lookup as the Func above inline, wrapped in a
            // ContentNavigatorFactory that is created once per lifetime scope.
            builder.Register<IContentNavigatorFactory>(c =>
            {

                var cc = c.Resolve<IComponentContext>();

                // Function for handling ContentNavigator lookups and generation
                Func<string, IContentNavigator> connectionStringTocontentNavigator = (string connectionString) =>
                {
                    // Use generic function to look up proper connectionstring type - needed in order to further resolve the correct content navigator
                    var navigator = ConnectionString.GetNavigator(connectionString);
                    var connectionStringInstance = cc.ResolveNamed<Func<string, ConnectionString>>(navigator).Invoke(connectionString);

                    // Search for type connectionstring, otherwise fallback and search for offline and online navigator
                    return cc.ResolveOptionalNamed<IContentNavigator>(connectionStringInstance.Navigator, new TypedParameter(connectionStringInstance.GetType(), connectionStringInstance)) ??
                        cc.Resolve<IContentNavigator>(new TypedParameter(connectionStringInstance.GetType(), connectionStringInstance));

                };

                return new ContentNavigatorFactory(connectionStringTocontentNavigator);

            }).InstancePerLifetimeScope();

            #endregion

            #region ContentRequestResolvers

            // These are the concrete resolvers that the factories registered by
            // RegisterContentRequestResolver end up resolving, one for each navigator type.
            builder.RegisterType(typeof(OnlineImageContentRequestResolver)).As<IContentRequestResolver<OnlineContentNavigator>>();
            builder.RegisterType(typeof(OfflineImageContentRequestResolver)).As<IContentRequestResolver<OfflineContentNavigator>>();

            // Online version of resolver
            RegisterContentRequestResolver<OnlineContentNavigator>(builder);

            // Offline version of resolver
            RegisterContentRequestResolver<OfflineContentNavigator>(builder);

            #endregion

            #region IExportResolver

            // Desktop mode builds its node and storage from the constructor values. Server mode
            // lets the container construct LocalNode, LocalRepositoryClient and
            // ServerExportStorage.
            if (_isDesktopMode)
            {
                builder.Register(b => new DesktopLocalNode(_proxyUrl)).AsImplementedInterfaces().SingleInstance();
                builder.Register(b => new DesktopExportStorage(_storagePath, _host, _port, _exportRequestExpirationSec)).SingleInstance().As<IExportStorage>();
            }
            else
            {
                builder.RegisterType<LocalNode>().AsImplementedInterfaces().SingleInstance();
                builder.RegisterType<LocalRepositoryClient>().AsImplementedInterfaces().SingleInstance();
                builder.RegisterType<ServerExportStorage>().SingleInstance().As<IExportStorage>();
            }

            #endregion

            // Registers the finished settings object as an existing instance, so every consumer
            // shares it.
            builder.RegisterInstance<WebRendererSettings>(webRendererSettings).As<WebRendererSettings>();

            builder.RegisterType<DriverManager>().SingleInstance();
            // Built by a lambda that captures the settings object and the mode flag instead of
            // resolving them, then kept as a single instance.
            builder.Register((ctx => new RenderingManager(ctx.Resolve<DriverManager>(), ctx.Resolve<global::SelneTro.Logging.IQSLogManager>(), webRendererSettings, _isDesktopMode))).AsSelf().SingleInstance();            
            
            // The shared common registrations and logging registrations are added after this
            // module's own.
            builder.RegisterModule<SelneTro.Common.Ioc.QVCommonInjectionModule>();
            builder.RegisterModule(new LogInjectionModule());
        }

        /// <summary>
        /// Registers a factory delegate that resolves the content request resolver for one
        /// navigator type. Load calls it once for online and once for offline, so
        /// ContentNodeResolverFactory is registered on each call.
        /// </summary>
        private void RegisterContentRequestResolver<TContentNavigator>(ContainerBuilder builder)
            where TContentNavigator : OfflineContentNavigator<TContentNavigator>
        {
            builder.Register<Func<IContentRequest, IContentRequestResolver<TContentNavigator>>>(c =>
            {
                var context = c.Resolve<IComponentContext>();
                return (contentRequest) =>
                {
                    // The request is cast to ContentRequest, so any other IContentRequest
                    // implementation throws InvalidCastException. A null node request is rejected
                    // with ArgumentException before resolving.
                    if (((ContentRequest)contentRequest).ContentNodeRequest == null)
                    {
                        throw new ArgumentException("contentRequest.ContentNodeRequest");
                    }
                    // The node request is passed under its runtime type, so resolver constructors
                    // can ask for the concrete node request class and not only its base type.
                    var parameters = new[]
                    {
                    TypedParameter.From(contentRequest),
                    new TypedParameter(((ContentRequest)contentRequest).ContentNodeRequest.GetType(), ((ContentRequest)contentRequest).ContentNodeRequest)
                };
                    return context.Resolve<IContentRequestResolver<TContentNavigator>>(parameters);
                };
            });

            builder.RegisterType<ContentNodeResolverFactory>()
                .As<IContentNodeResolverFactory>()
                .SingleInstance();
        }
    }
}
