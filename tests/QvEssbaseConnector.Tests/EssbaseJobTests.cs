using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ConnectorHost;
using XmlaServer;
using Xunit;

namespace QvEssbaseConnector.Tests
{
    public class EssbaseJobTests
    {
        /// <summary>
        /// The Essbase job as the engine runs it: the host starts QvEssbaseConnector.exe (its
        /// Program) with a pipe name, asks for metadata and loads rows from the XMLA stand-in; an
        /// unknown cube and a wrong password give the connector's own errors.
        /// </summary>
        [Fact]
        public void HostRunsMetadataRequestsAndLoadThroughConnectorProgram()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // {0} is the password slot, filled with the right and the wrong one in turn.
            var connection = "xmlaServerAddress=127.0.0.1;xmlaServerPort=" + port + ";ssl=false;essbaseUser=admin;essbasePassword={0};dataSource=Essbase;serverLocale=127";
            // The right password is used again before the unknown cube, so the cube error comes
            // from a working connection, not from the bad credentials.
            var script = new[]
            {
                "connect " + string.Format(connection, "password"),
                "json testConnection",
                "json getDatabases",
                "sql SELECT {[Measures].[Sales], [Measures].[Units]} ON COLUMNS, {[Market].Children} ON ROWS FROM [Sample].[Basic]",
                "connect " + string.Format(connection, "wrong"),
                "json testConnection",
                "connect " + string.Format(connection, "password"),
                "sql SELECT {[Measures].[Sales]} ON COLUMNS FROM [Sample].[Nothing]",
                "terminate",
            };
            var output = new StringWriter();
            using (var server = new XmlaStandIn(Path.Combine(dir, "cube.xml"), port))
            {
                server.Start();
                using (var session = new ConnectorSession(Path.Combine(dir, "QvEssbaseConnector.exe")))
                {
                    Assert.Equal(0, ConnectorHost.Program.Run(session, script, output));
                }
            }
            var text = output.ToString();
            Assert.Contains("\"message\":\"Connection succeeded.\",\"success\":true", text);
            Assert.Contains("{\"qName\":\"Sample\"", text);
            Assert.Contains("table QueryResult: Market.Market (QVX_QV_DUAL) | Measures.Sales (QVX_QV_DUAL) | Measures.Units (QVX_QV_DUAL)", text);
            Assert.Contains("  East | 310.75 | 31", text);
            Assert.Contains("  West | 410.75 | 20", text);
            Assert.Contains("QvxError error: Cube [Sample].[Nothing] does not exist.", text);
            Assert.Contains("\"message\":\"Credentials are not valid\"", text);
        }
    }
}
