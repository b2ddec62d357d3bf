using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using CommandLine;
using global::CefSharp;
using Garvovex.Printing.Rendering.CefSharp.Communication;

namespace Garvovex.Printing.Rendering.CefSharp
{
    /// <summary>
    /// The browser process: started by <see cref="RemotingServer"/>, it initializes Cef and serves browsers to
    /// the server through a <see cref="RemotingClient"/> until the server lets it go.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The option names are the ones the server passes on the command line.
        /// </summary>
        class Options
        {
            [Option("server", Required = true)] public string Server { get; set; }
            [Option("logmodule")] public string LogModule { get; set; }
            [Option("logconfigfile")] public string LogConfigFile { get; set; }
            /// <summary>
            /// 1 turns the switch on; any other number leaves it off.
            /// </summary>
            [Option("cef-proxy-auto-detect")] public int ProxyAutoDetect { get; set; }
            [Option("cef-no-proxy-server")] public int NoProxyServer { get; set; }
            [Option("cef-proxy-server")] public string ProxyServer { get; set; }
            [Option("debug")] public bool Debug { get; set; }
            /// <summary>
            /// This takes priority over --debug when both are given.
            /// </summary>
            [Option("debuggerVS")] public int? DebuggerVS { get; set; }
        }

        static int Main(string[] args)
        {
            // The server passes every option; one with an empty value (--cef-proxy-server="") stands for none.
            return Parser.Default.ParseArguments<Options>(args.Where(a => !a.EndsWith("="))).MapResult(Run, _ => 1);
        }

        static int Run(Options options)
        {
            if (options.DebuggerVS.HasValue)
                Debugging.AttachToVS(options.DebuggerVS.Value);
            else if (options.Debug)
                Debugger.Launch();
            if (!string.IsNullOrEmpty(options.LogConfigFile))
                log4net.Config.XmlConfigurator.Configure(new FileInfo(options.LogConfigFile.Trim('"')));

            var builder = new ContainerBuilder();
            // The type name comes from --logmodule. GetType with true throws when the type cannot
            // be found, and CreateInstance with true also accepts a non-public parameterless
            // constructor.
            var loggerModule = (ICefSharpLoggerModule)Activator.CreateInstance(Type.GetType(options.LogModule.Trim('"'), true), true);
            loggerModule.CreateILoggerFactory(builder);
            // The container is disposed only after Cef.Shutdown below, so loggers resolved from it
            // outlive Cef.
            using (var container = builder.Build())
            using (var lostConnection = new ManualResetEventSlim(false))
            {
                // Browsers render off screen, with no window.
                var settings = new CefSettings { WindowlessRenderingEnabled = true };
                if (options.ProxyAutoDetect == 1)
                    settings.CefCommandLineArgs["proxy-auto-detect"] = "1";
                if (options.NoProxyServer == 1)
                    settings.CefCommandLineArgs["no-proxy-server"] = "1";
                // A value that is empty after its quotes are trimmed counts as no proxy server.
                if (!string.IsNullOrEmpty(options.ProxyServer?.Trim('"')))
                    settings.CefCommandLineArgs["proxy-server"] = options.ProxyServer.Trim('"');
                // Exit code 2 marks a failed Cef start; 1 marks arguments that could not be
                // parsed, and 0 a normal end.
                if (!Cef.Initialize(settings))
                    return 2;

                // The instance is not held in a variable. The main thread waits on the event that
                // its connection-lost callback sets.
                new RemotingClient(options.Server, e => lostConnection.Set(), 0, container.Resolve<ICefSharpLoggerFactory>());
                // Blocks the main thread until the connection to the server is lost.
                lostConnection.Wait();
                // Runs on the thread that called Cef.Initialize, as CefSharp requires.
                Cef.Shutdown();
            }
            return 0;
        }
    }
}
