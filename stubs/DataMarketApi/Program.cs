// Stand-in for the data market API: starts the API stand-in (DataMarketStandIn.cs) until Enter or the end of input.
using System;
using System.IO;
using System.Threading;

namespace DataMarketApi
{
    public static class Program
    {
        /// <summary>Arguments: the port (default 18090) and the data folder (default data/ beside the program).</summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18090;
            var folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            using (var server = new DataMarketStandIn(folder, port))
            {
                server.Start();
                Console.WriteLine("Data market API stand-in listening on http://127.0.0.1:" + port + "/api/");
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
