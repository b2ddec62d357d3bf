// Stand-in for the engine (the host program that 012/022 talk to): a plain replacement that
// listens on 127.0.0.1, speaks JSON-RPC over WebSocket, keeps apps, connections, scripts, objects
// and inline tables in memory, runs nothing else of a load script, and logs each call it gets.
using System;
using System.Configuration;
using System.Threading;

namespace EngineStandIn
{
    public static class Program
    {
        /// <summary>
        /// EngineStandIn [port]: the port comes from the argument, else from the Port setting
        /// (4848 by default). Runs until Enter is pressed or the process is stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                port = int.TryParse(ConfigurationManager.AppSettings["Port"], out port) ? port : 4848;
            }
            bool desktop;
            desktop = !bool.TryParse(ConfigurationManager.AppSettings["DesktopMode"], out desktop) || desktop;

            using (var server = new EngineServer(new Engine(desktop), port, Console.Out))
            {
                server.Start();
                Console.WriteLine($"Engine stand-in listening on ws://127.0.0.1:{server.Port} (desktop mode: {desktop})");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                if (Console.IsInputRedirected)
                {
                    stop.WaitOne();
                }
                else
                {
                    Console.ReadLine();
                }
            }
            return 0;
        }
    }
}
