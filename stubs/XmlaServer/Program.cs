// Stand-in for the Essbase OLAP server: starts the XMLA stand-in (XmlaStandIn.cs) until Enter or the end of input.
using System;
using System.IO;
using System.Threading;

namespace XmlaServer
{
    public static class Program
    {
        /// <summary>Arguments: the port (default 18080) and the cube file (default cube.xml beside the program).</summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            var cube = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cube.xml");
            using (var server = new XmlaStandIn(cube, port))
            {
                server.Start();
                Console.WriteLine("XMLA stand-in listening on http://127.0.0.1:" + port + "/aps/XMLA");
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
