using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json;
using SelneTro.Common.Communication.REST.Server;

namespace Garvovex.Printing.Sense.Mashup
{
    /// <summary>
    /// The repository calls a server-mode render makes to find an engine for an app.
    /// </summary>
    internal static class QRSApi
    {
        /// <summary>
        /// The engines ("host:port") the repository on qrsHost names as valid for the app, asked as the caller's user.
        /// </summary>
        public static IEnumerable<string> GetValidEngines(ICallContext callContext, string qrsHost, string appId)
        {
            var request = (HttpWebRequest)WebRequest.Create($"https://{qrsHost}:4242/qrs/app/{Uri.EscapeDataString(appId)}/validengines");
            request.Headers["X-Garvovex-User"] = $"UserDirectory={callContext.UserDirectory}; UserId={callContext.UserId}";
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return JsonConvert.DeserializeObject<List<string>>(reader.ReadToEnd());
        }

        /// <summary>
        /// Whether host accepts a TCP connection on port within the timeout.
        /// </summary>
        public static bool IsPortOpened(string host, int port, TimeSpan timeout)
        {
            using (var client = new TcpClient())
            {
                try
                {
                    return client.ConnectAsync(host, port).Wait(timeout) && client.Connected;
                }
                catch (AggregateException)
                {
                    return false;
                }
            }
        }
    }
}
