// Stand-in for the Google Drive and Sheets APIs: serves a folder (GoogleDriveStandIn.cs) until Enter or the end of input.
using System;
using System.IO;
using DropboxApi;

namespace GoogleDriveApi
{
    public static class Program
    {
        /// <summary>Arguments: the port (default 18092) and the folder to serve (default drive-files beside the program).</summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18092;
            var root = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "drive-files");
            return ApiStandIn.Run(new GoogleDriveStandIn(root, port), "Google Drive API");
        }
    }
}
