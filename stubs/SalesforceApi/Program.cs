// Stand-in for the Salesforce API: starts SalesforceStandIn (SalesforceStandIn.cs) until Enter or the end of input.
using System;
using System.IO;
using System.Threading;

namespace SalesforceApi
{
    public static class Program
    {
        /// <summary>Arguments: the port (default 18443) and the data file (default org.xml beside the program).</summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18443;
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            var data = args.Length > 1 ? args[1] : Path.Combine(dir, "org.xml");
            using (var server = new SalesforceStandIn(data, Path.Combine(dir, "standin.pfx"), port))
            {
                server.Start();
                Console.WriteLine("Salesforce stand-in listening on https://127.0.0.1:" + port + "/services/Soap/u/36.0");
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
