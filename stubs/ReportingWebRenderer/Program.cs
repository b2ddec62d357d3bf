// Stand-in for the reporting web renderer: its process entry. The printing service starts it with
// -grpc-addr="127.0.0.1:<port>" among its arguments (or it is started by hand with that argument).
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace ReportingWebRendererStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            var address = args.Select(a => Regex.Match(a, "^-grpc-addr=\"?[^:\"]+:(?<port>\\d+)\"?$")).FirstOrDefault(m => m.Success);
            if (address == null)
            {
                Console.Error.WriteLine("usage: ReportingWebRendererStandIn.exe -grpc-addr=\"127.0.0.1:<port>\"");
                return 1;
            }
            var service = new ScreenShooterStandIn();
            var port = service.Start(int.Parse(address.Groups["port"].Value));
            Console.WriteLine($"reporting web renderer stand-in listening on 127.0.0.1:{port}");
            service.WaitForShutdown();
            service.Stop().Wait();
            return 0;
        }
    }
}
