// Stand-in for the Dropbox API: serves a folder (DropboxStandIn.cs) until Enter or the end of input.
using System;
using System.IO;

namespace DropboxApi
{
    public static class Program
    {
        /// <summary>Arguments: the port (default 18091) and the folder to serve (default dropbox-files beside the program).</summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18091;
            var root = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dropbox-files");
            return ApiStandIn.Run(new DropboxStandIn(root, port), "Dropbox API");
        }
    }
}
