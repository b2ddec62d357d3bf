using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace XMLATests
{
    /// <summary>
    /// Test helper: an HTTP listener on 127.0.0.1 that hands each SOAP request body to a function
    /// and sends back the SOAP envelope around the body it returns.
    /// </summary>
    public sealed class SoapListener : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public List<string> Requests { get; } = new List<string>();

        public string Port { get; }

        public SoapListener(Func<string, string> answer)
        {
            // HttpListener cannot bind port 0, so a TcpListener borrows a free loopback port and
            // releases it for the HTTP prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
            probe.Stop();
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    // Close makes GetContext throw, which ends this loop once the listener is
                    // disposed.
                    try { context = _listener.GetContext(); } catch { return; }
                    try
                    {
                        string request = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        // The loop runs on a pool thread, so each add takes the list's lock.
                        lock (Requests) Requests.Add(request);
                        var bytes = Encoding.UTF8.GetBytes(
                            "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\"><SOAP-ENV:Body>" +
                            answer(request) + "</SOAP-ENV:Body></SOAP-ENV:Envelope>");
                        context.Response.ContentType = "text/xml; charset=utf-8";
                        // With the length set before writing, the body goes out with a fixed
                        // length rather than chunked.
                        context.Response.ContentLength64 = bytes.Length;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        // The client may abort a preview before the answer is written.
                    }
                }
            });
        }

        /// <summary>
        /// Wraps content as an XMLA rowset reply, e.g. method "Discover" gives a DiscoverResponse
        /// element around return and root.
        /// </summary>
        public static string Rowset(string method, string content)
        {
            return "<" + method + "Response xmlns=\"urn:schemas-microsoft-com:xml-analysis\"><return>" +
                   "<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:sql=\"urn:schemas-microsoft-com:xml-sql\">" +
                   content + "</root></return></" + method + "Response>";
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
