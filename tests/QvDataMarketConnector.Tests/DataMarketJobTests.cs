using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ConnectorHost;
using DataMarketApi;
using Xunit;

namespace QvDataMarketConnector.Tests
{
    public class DataMarketJobTests
    {
        /// <summary>
        /// The DataMarket jobs as the engine runs them: the host starts QvDataMarketConnector.exe (its
        /// Program) with a pipe name; the connector reads the API stand-in that the variable names.
        /// </summary>
        [Fact]
        public void HostRunsDataMarketJobsThroughConnectorProgram()
        {
            // Binding port 0 lets the OS choose a free port; the listener is then stopped so the
            // server can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // The connector process is started later and inherits this process-wide variable, so
            // it must be set before the session starts.
            Environment.SetEnvironmentVariable("GARVOVEX_DATAMARKET_API_URL", "http://127.0.0.1:" + port + "/api/");
            // getLicenseDetails runs once without and once with a jwt; both are expected to give
            // an empty package list. The nosuch dataset is expected to fail both as JSON and as a
            // load.
            var script = new[]
            {
                "connect",
                "json testConnection",
                "json getLicenseDetails",
                "json getLicenseDetails jwt=eyJhbGciOiJFUzI1NiJ9.eyJpc3MiOiJHYXJ2b3ZleENsb3VkIn0.c2ln",
                "json getInventory",
                "json getDatasetInfo population",
                "json getDatabases",
                "json getTables",
                "json getFields ||Table1",
                "json buildSelectStatement population",
                "json getPreviewData SELECT * FROM \"population\"",
                "SELECT * FROM \"population\"",
                "SELECT country,value FROM fact:population WHERE measure=pop AND time>=2020",
                "json getDatasetInfo nosuch",
                "SELECT * FROM \"nosuch\"",
                "terminate",
            };
            var output = new StringWriter();
            using (var server = new DataMarketStandIn(Path.Combine(dir, "data"), port))
            {
                server.Start();
                using (var session = new ConnectorSession(Path.Combine(dir, "QvDataMarketConnector.exe")))
                {
                    Assert.Equal(0, ConnectorHost.Program.Run(session, script, output));
                }
            }
            var text = output.ToString();
            Assert.Contains("\"message\":\"Connection succeeded.\",\"detailMessage\":\"\",\"success\":true", text);
            // Splitting on the marker gives one more piece than there are occurrences.
            Assert.Equal(2, text.Split(new[] { "\"packages\":[]},\"success\":true" }, StringSplitOptions.None).Length - 1);
            // Dataset JSON is embedded as a string inside the reply, so its quotes and line breaks
            // appear escaped.
            Assert.Contains("\\\"id\\\": \\\"population\\\",\\n      \\\"title\\\": \\\"Population by country\\\"", text);
            Assert.DoesNotContain("\\\"id\\\": \\\"gdp\\\"", text);
            Assert.Contains("{\"datasetInfo\":\"{\\n  \\\"id\\\": \\\"population\\\"", text);
            Assert.Contains("{\"qResult\":[],\"success\":true}", text);
            Assert.Contains("{\"qResult\":[{\"qName\":\"Table1\"", text);
            Assert.Contains("{\"qResult\":[{\"name\":\"Field1\"", text);
            Assert.Contains("{\"selectStatement\":\"SELECT * FROM \\\"population\\\";\",\"success\":true}", text);
            Assert.Contains("{\"qValues\":[\"Country\",\"Measure\",\"time\",\"value\"]},{\"qValues\":[\"Norway\",\"Population\",\"2019\",\"5328\"]}", text);
            Assert.Contains("table population: Country (QVX_QV_DUAL) | Measure (QVX_QV_DUAL) | time (QVX_QV_DUAL) | value (QVX_QV_DUAL)", text);
            // Carriage returns are removed so the check holds under either line ending.
            Assert.Contains("  Korea, Republic of | Births | 2020 | 272.3\n  9 rows", text.Replace("\r", ""));
            Assert.Contains("  no | 5367\n  se | 10353\n  kr | 51836\n  3 rows", text.Replace("\r", ""));
            Assert.Contains("{\"success\":false,\"errorMessage\":\"The remote server returned an error: (404) Not Found.\"}", text);
            Assert.Contains("execute error:   QvxError error: The remote server returned an error: (404) Not Found.", text);
        }
    }
}
