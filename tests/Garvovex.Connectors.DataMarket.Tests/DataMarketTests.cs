using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Garvovex.Connectors.Common;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Source;
using Garvovex.Connectors.DataMarket.DataContracts;
using Garvovex.Connectors.DataMarket.JSON.Commands;
using Garvovex.Connectors.DataMarket.Services;
using Unity;
using Xunit;

namespace Garvovex.Connectors.DataMarket.Tests
{
    public class DataMarketTests
    {
        [Theory]
        [InlineData("SELECT country,value FROM fact:GDP WHERE country = 'NO' AND measure=x AND time >= 2019", "gdp", "gdp!country=NO:MEASURE=x&mindate=2019", false)]
        [InlineData("select * from fact:gdp where time <= 2020", "gdp", "gdp&maxdate=2020", true)]
        [InlineData("SELECT v FROM fact:gdp WHERE time = most recent", "gdp", "gdp&order=-time&maxdate=most-recent&limit_time=1", false)]
        [InlineData("SELECT * FROM \"Population\"", "Population", "Population", true)]
        [InlineData("SELECT id,label FROM dimension:gdp!country", "gdp", "gdp&dim=country", false)]
        public void QueryParserTurnsSelectIntoApiQuery(string query, string table, string apiQuery, bool legacy)
        {
            var parser = new Helpers.QueryParser(query);
            Assert.Equal(table, parser.tablename);
            Assert.Equal(apiQuery, parser.querystring);
            Assert.Equal(legacy, parser.legacy);
        }

        [Fact]
        public void QueryParserTakesColumnsAndRefusesOtherStatements()
        {
            // Spaces around the comma are dropped and quotes removed, while case is kept.
            Assert.Equal(new[] { "country", "Value" }, new Helpers.QueryParser("SELECT country , \"Value\" FROM fact:gdp").columns);
            // Only SELECT statements are accepted.
            Assert.Throws<Helpers.InvalidSQLException>(() => new Helpers.QueryParser("LOAD * FROM gdp"));
        }

        /// <summary>The connection string in both its forms gives the connector's own properties.</summary>
        [Fact]
        public void FactoryMakesDataMarketPropertiesFromPairsAndJson()
        {
            var stream = typeof(Helpers).Assembly.GetManifestResourceStream("Garvovex.Connectors.DataMarket.ConnectorMetadata.xml");
            IConnectionPropertiesFactory factory = new DataMarketConnectionPropertiesFactory(new ConnectorMetadataService(ConnectorMetadataFactory.Create(stream)));
            // The same jwt given as a key=value pair and as JSON.
            foreach (var connectionString in new[] { "jwt=t1", "{\"connectionProperties\":[{\"name\":\"jwt\",\"value\":\"t1\"}]}" })
            {
                IConnectionProperties properties = Assert.IsType<DataMarketConnectionProperties>(factory.CreateFromConnectionString(connectionString));
                Assert.Equal("t1", properties.GetConnectionProperty("jwt").Value);
            }
        }

        /// <summary>A preview the API cannot answer fails; it is not an empty preview told as a success.</summary>
        [Fact]
        public void PreviewFailsWhenTheApiCannotBeReached()
        {
            // Port 0 makes the system pick a free port. Stopping the listener leaves nothing on
            // it, so a request there is refused.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // Set before Helpers is built, pointing the API at that port.
            Environment.SetEnvironmentVariable("GARVOVEX_DATAMARKET_API_URL", "http://127.0.0.1:" + port + "/");
            var stream = typeof(Helpers).Assembly.GetManifestResourceStream("Garvovex.Connectors.DataMarket.ConnectorMetadata.xml");
            var container = new UnityContainer();
            // The source connection factory resolves the connection from this container.
            container.RegisterInstance<ISourceConnection>(new DataMarketConnectorSourceConnection(null, null, new DataMarketConnectionProperties()));
            var command = new GetPreviewDataCommand(new DataMarketConnectionPropertiesFactory(new ConnectorMetadataService(ConnectorMetadataFactory.Create(stream))),
                new DefaultSourceConnectionFactory(container), new Helpers(new EnvironmentManager()));
            Assert.Throws<Garvovex.Connectors.Parse.ParserException>(() => command.Execute("jwt=t1", null, null, new[] { "SELECT * FROM \"Population\"" }));
        }

        /// <summary>A load reads the rows of the API's CSV; one that ends without the end marker fails as cut short.</summary>
        [Fact]
        public void ReaderLoadsRowsAndFailsWithoutEndMarker()
        {
            // This port is free only so the HttpListener below can take it.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Environment.SetEnvironmentVariable("GARVOVEX_DATAMARKET_API_URL", "http://127.0.0.1:" + port + "/");
            var helpers = new Helpers(new EnvironmentManager());
            var connection = new DataMarketConnectorSourceConnection(null, null, new DataMarketConnectionProperties());
            var descriptor = new DataMarketQueryParserService(helpers).Parse(connection, "SELECT value,country FROM fact:gdp");
            using (var api = new HttpListener())
            {
                api.Prefixes.Add("http://127.0.0.1:" + port + "/");
                api.Start();
                // The first body ends with the blank line that marks the end, while the second
                // stops after its row. The headers differ, yet both give the same row.
                foreach (var body in new[] { "country,time,value\nno,2020,362\n\n", "country,value\nno,362\n" })
                {
                    // The server answers one request on another task, since Read blocks until it
                    // gets a response.
                    var answer = Task.Run(() =>
                    {
                        var context = api.GetContext();
                        // Only the table goes into the request; the selected columns are not sent.
                        Assert.Equal("/table.csv?ds=gdp", context.Request.Url.PathAndQuery);
                        var bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    });
                    var rows = new BlockingCollection<object[]>();
                    var reader = new DataMarketConnectorDataReader(connection, descriptor, helpers);
                    reader.Read(rows);
                    // Wait rethrows any assertion that failed on the server task.
                    answer.Wait();
                    // The values come in the SELECT's order (value, country), whatever the CSV's
                    // column order. A cut-short body still keeps the rows it read.
                    Assert.Equal(new object[] { "362", "no" }, Assert.Single(rows));
                    // The cut-short read is reported through ReadException, not thrown from Read.
                    Assert.Equal(body.EndsWith("\n\n") ? null : typeof(System.IO.EndOfStreamException), reader.ReadException?.GetType());
                }
            }
        }
    }
}
