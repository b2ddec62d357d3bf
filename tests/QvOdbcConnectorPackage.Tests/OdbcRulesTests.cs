/*
 * Unit tests for the ODBC connector's rules that need no database. The metadata is read once from
 * the connector's embedded ConnectorMetadata.xml, and the driver service built from it is static
 * and shared by every test. Properties builds connection properties from a fixed prefix plus each
 * test's own pairs. The tests cover connection-string building, validation, the connection cache,
 * concurrent file saves, a refresh-token failure, and the rewriting of driver errors.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Garvovex.Connectors.Odbc;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.JSON.Commands;
using Garvovex.Connectors.Odbc.Services;
using Garvovex.Connectors.Odbc.Services.ConnectionCacheService;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Services;
using Xunit;

namespace QvOdbcConnectorPackage.Tests
{
    public class OdbcRulesTests
    {
        /// <summary>
        /// Drivers and every call to Properties depend on this metadata.
        /// </summary>
        private static readonly ConnectorMetadataService Metadata = new ConnectorMetadataService(ConnectorMetadataFactory.Create(
            typeof(OdbcConnectorSourceConnection).Assembly.GetManifestResourceStream("Garvovex.Connectors.Odbc.ConnectorMetadata.xml")));
        private static readonly OdbcDriverService Drivers = new OdbcDriverService(Metadata);

        /// <summary>
        /// Every string starts with driver=postgres, host h and uid u, and the test's own pairs
        /// follow.
        /// </summary>
        private static OdbcConnectionProperties Properties(string connectionString) =>
            (OdbcConnectionProperties)new OdbcConnectionPropertiesFactory(Metadata, Drivers).CreateFromConnectionString("driver=postgres;host=h;uid=u;" + connectionString);

        /// <summary>
        /// Reports an on-premise install and skips initialization, which steers
        /// GetOdbcConnectionString to the DSN branch.
        /// </summary>
        private class OnPremEnvironment : EnvironmentManager
        {
            public override void InitEnvironment()
            {
            }

            public override InstallationMode GetInstallationMode() => InstallationMode.OnPrem;
        }

        [Fact]
        public void ConnectionStringNamesTheDriverOrItsDsnAndQuotesValues()
        {
            // The braced value with a doubled closing brace is read as p;w} and is written back in
            // the same quoted form.
            var properties = Properties("db=d;password={p;w}}}");
            ((NameValuePairCollectionProperty)properties.GetConnectionProperty("advanced")).NameValuePairs = new List<NameValuePair> { new NameValuePair("PORT", "6543"), new NameValuePair("sslmode", "disable") };
            // The driver name becomes "PostgreSQL Unicode". The advanced PORT replaces the port,
            // and sslmode is placed right after the driver.
            Assert.Equal("driver=PostgreSQL Unicode;sslmode=disable;Server=h;Port=6543;Database=d;UID=u;PWD={p;w}}};",
                OdbcConnectorUtils.GetOdbcConnectionString(new OdbcEnvironmentManager(), Drivers, properties, null));

            // Without a drivername a server install names the connector's own DSN; the database browsed replaces the connection's.
            properties = Properties("drivername=;db=d");
            properties.ActualDatabaseName = "other";
            // No port was given, so 5432 is used, and the browsed database replaces d.
            Assert.Equal("DSN=Garvovex-postgres;Server=h;Port=5432;Database=other;UID=u;",
                OdbcConnectorUtils.GetOdbcConnectionString(new OnPremEnvironment(), Drivers, properties, null));
        }

        [Fact]
        public void ValidationRefusesBadPortsLengthsAndMissingCredentials()
        {
            // A valid port and a 4096 string length with the bulk reader pass.
            ValidateConnectionParameters.Validate(Properties("port=5432;useBulkReader=true;maxStringLength=4096"));
            // Ports above 65535 are refused.
            Assert.Throws<InvalidConnectionPropertiesException>(() => ValidateConnectionParameters.Validate(Properties("port=70000")));
            Assert.Throws<InvalidConnectionPropertiesException>(() => ValidateConnectionParameters.Validate(Properties("useBulkReader=1;maxStringLength=100")));
            // An empty password passes unless separateCredentials is on.
            ValidateConnectionParameters.ValidateMissingCredentials(Properties("password="));
            Assert.Throws<InvalidConnectionPropertiesException>(() => ValidateConnectionParameters.ValidateMissingCredentials(Properties("separateCredentials=True;password=")));
        }

        [Fact]
        public void ConnectionCacheKeepsOneConnectionPerAppAndSessionUntilRemoved()
        {
            using (var cache = new ConnectionCacheService())
            {
                const string odbc = "driver={PostgreSQL Unicode};Server=h";
                // The cache key combines the ODBC string, the app and the session.
                var connection = cache.GetConnection(odbc, "app", "s1");
                // The same three values give back the same instance.
                Assert.Same(connection, cache.GetConnection(odbc, "app", "s1"));
                Assert.NotSame(connection, cache.GetConnection(odbc, "app", "s2"));
                cache.RemoveConnection(connection);
                // Once removed, the next request builds a new connection.
                Assert.NotSame(connection, cache.GetConnection(odbc, "app", "s1"));
            }
        }

        /// <summary>Another app and session whose key sums up the same never get the first one's connection.</summary>
        [Fact]
        public void ConnectionCacheGivesAnotherSessionItsOwnConnection()
        {
            using (var cache = new ConnectionCacheService())
            {
                const string odbc = "driver={PostgreSQL Unicode};Server=h";
                // "app1"+"app2" and "app2"+"app1" join to the same text, so the key must keep the
                // app and the session apart.
                var connection = cache.GetConnection(odbc, "app1", "app2");
                Assert.NotSame(connection, cache.GetConnection(odbc, "app2", "app1"));
            }
        }

        [Fact]
        public void ConnectionCacheHandsOutNoBusyConnection()
        {
            using (var cache = new ConnectionCacheService())
            {
                const string odbc = "driver={PostgreSQL Unicode};Server=h";
                var connection = cache.GetConnection(odbc, "app", "s1");
                // A busy connection is not handed out, so the same key now gives another one.
                cache.MakeBusy(connection);
                Assert.NotSame(connection, cache.GetConnection(odbc, "app", "s1"));
                cache.MakeFree(connection);
                // Once freed, the first connection is handed out again.
                Assert.Same(connection, cache.GetConnection(odbc, "app", "s1"));
            }
        }

        /// <summary>The same file added from many threads at once is saved once and found by all.</summary>
        [Fact]
        public void FileManagerSavesTheSameFileOnceWhenAddedConcurrently()
        {
            var files = new OdbcFileManager();
            // Tracking must start before AddFile, and Release in finally ends it even when the
            // assertion fails.
            files.StartTracking(Properties(""));
            try
            {
                // 1 MiB of bytes cycling 0..255, added 64 times in parallel under one name.
                var content = Enumerable.Range(0, 1 << 20).Select(i => (byte)i).ToArray();
                var paths = new ConcurrentBag<string>();
                Parallel.For(0, 64, i => paths.Add(files.AddFile(new FileContent("key.pem", content))));
                // Every call returns the same path.
                Assert.Single(paths.Distinct());
            }
            finally
            {
                files.Release();
            }
        }

        /// <summary>A refresh-token exchange whose proxy cannot be reached answers with a failure and its reason.</summary>
        [Fact]
        public void RefreshTokenExchangeThatCannotConnectAnswersWithAFailure()
        {
            // Port 0 lets the OS pick a free port. Stopping the listener leaves nothing there, so
            // the proxy connection is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // A gbq request through that proxy with one-unit limits and a timeout of 1, so it
            // fails fast.
            var json = "{\"connectionProperties\":[{\"name\":\"driver\",\"value\":\"gbq\"},{\"name\":\"UseProxy\",\"value\":\"true\"},"
                + "{\"name\":\"ProxyHost\",\"value\":\"127.0.0.1\"},{\"name\":\"ProxyPort\",\"value\":\"" + port + "\"},{\"name\":\"RowsFetchedPerBlock\",\"value\":\"1\"},"
                + "{\"name\":\"DefaultStringColumnLength\",\"value\":\"1\"},{\"name\":\"Timeout\",\"value\":\"1\"},{\"name\":\"confirmationCode\",\"value\":\"code\"}]}";
            var command = new CustomExecuteCommand(new OdbcConnectionPropertiesFactory(Metadata, Drivers), null, null, null, null, null);
            // The arguments are the command name, an empty value and the JSON.
            var response = command.Execute(null, new CustomExecuteCommandParametersFactory().Create(null, null, null, new[] { "getrefreshtoken", "", json }));
            Assert.False(response.Success);
            // The failure comes back in the response rather than as an exception.
            Assert.NotEmpty(response.ErrorMessage);
        }

        [Fact]
        public void DriverErrorsAreToldOnceWithTheirState()
        {
            // "[28P01]" is rewritten as "(28P01)>" in Message, and the original text is kept as
            // DetailMessage.
            var error = OdbcConnectorUtils.ReplaceException(new Exception("ERROR [28P01] bad password"), string.Empty, null);
            Assert.Equal("ERROR (28P01)> bad password", error.Message);
            Assert.Equal("ERROR [28P01] bad password", error.DetailMessage);
            // A repeated line is reported only once.
            Assert.Equal("ERROR (HY000)> down", OdbcConnectorUtils.ReplaceException(new Exception("ERROR [HY000] down\r\nERROR [HY000] down"), string.Empty, null).Message);
            // With true as the third argument, error 1140 gets a message that begins with the
            // encryption explanation.
            Assert.StartsWith("Encryption is turned on.", OdbcConnectorUtils.ReplaceException(new Exception("[1140] no certificate"), string.Empty, true).Message);
        }
    }
}
