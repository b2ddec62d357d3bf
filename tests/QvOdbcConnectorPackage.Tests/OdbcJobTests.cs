/*
 * Integration tests that run the connector executable through a ConnectorSession against the
 * shared TestDatabase. The first feeds a text script to ConnectorHost.Program.Run and searches the
 * captured output for fragments. The second sends a single connect and bounds the wait, so a hung
 * helper fails the test instead of blocking it.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ConnectorHost;
using GarvovexView.Qvx.QvxLibrary;
using Xunit;

namespace QvOdbcConnectorPackage.Tests
{
    /// <summary>
    /// Tests in the "odbc" collection never run in parallel with each other.
    /// </summary>
    [Collection("odbc")]
    public class OdbcJobTests
    {
        private readonly TestDatabase database;

        public OdbcJobTests(TestDatabase database)
        {
            this.database = database;
        }

        /// <summary>
        /// The ODBC jobs as the engine runs them: the host starts QvOdbcConnectorPackage.exe (its
        /// Program) with a pipe name, browses the test database, previews and loads a table (also
        /// through the bulk reader, two rows a batch); an unknown table, a statement other than
        /// SELECT and a wrong password get the connector's own errors.
        /// </summary>
        [Fact]
        public void HostBrowsesPreviewsAndLoadsThroughConnectorProgram()
        {
            var db = database.Name;
            // Each line is one command. "connect" takes a connection string, "json" runs a named
            // request with "|"-separated qualifiers, "sql" runs a statement, and "terminate" ends
            // the session.
            var script = new[]
            {
                "connect " + database.Connector(TestDatabase.Password),
                "json getDataSources",
                "json testConnection",
                "json getDatabases",
                "json getOwners " + db,
                "json getTables " + db + "|sales",
                "json getFields " + db + "|sales|orders",
                "json getPreview " + db + "|sales|orders",
                "sql SELECT id, amount, ordered, paid FROM sales.orders ORDER BY id",
                "sql SELECT * FROM sales.missing",
                "sql DELETE FROM sales.orders",
                "connect " + database.Connector(TestDatabase.Password) + ";useBulkReader=true;rowBatchSize=2;maxStringLength=256",
                "sql SELECT c.name, c.city, o.amount FROM sales.customers c LEFT JOIN sales.orders o ON o.customer_id = c.id ORDER BY c.id, o.id",
                "connect " + database.Connector("wrong"),
                "json testConnection",
                "terminate",
            };
            var output = new StringWriter();
            using (var session = new ConnectorSession(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QvOdbcConnectorPackage.exe")))
            {
                // The exit code is 0 even though three commands fail, because those errors are
                // reported in the output.
                Assert.Equal(0, ConnectorHost.Program.Run(session, script, output));
            }
            var text = output.ToString();
            Assert.Contains("{\"dataSourceId\":\"postgres\",\"dataSourceName\":\"PostgreSQL\",\"exeName\":\"QvOdbcConnectorPackage.exe\"", text);
            Assert.Contains("\"message\":\"Connection succeeded.\",\"detailMessage\":\"\",\"success\":true", text);
            Assert.Contains("{\"qName\":\"" + db + "\",\"qIsDefault\":true}", text);
            Assert.Contains("\"sales\"]", text);
            Assert.Contains("{\"qName\":\"orders\",\"fields\":[],\"qualifiers\":[\"" + db + "\",\"sales\"]", text);
            Assert.Contains("{\"name\":\"id\",\"type\":\"int4\",\"isPrimaryKey\":true},{\"name\":\"customer_id\",\"type\":\"int4\"}", text);
            Assert.Contains("{\"qValues\":[\"id\",\"customer_id\",\"amount\",\"ordered\",\"paid\"]},{\"qValues\":[\"10\",\"1\",\"12.5\"", text);
            // Every column arrives as QVX_QV_DUAL, and the rows follow the ORDER BY id.
            Assert.Contains("table QueryResult: id (QVX_QV_DUAL) | amount (QVX_QV_DUAL) | ordered (QVX_QV_DUAL) | paid (QVX_QV_DUAL)" + Environment.NewLine
                + "  10 | 12.5 | 2024-01-05 | 1" + Environment.NewLine + "  11 | 7.25 | 2024-02-01 | 0" + Environment.NewLine + "  12 | 100 | 2024-03-10 | 1", text);
            // The unknown table gives the driver's own error with its SQL state.
            Assert.Contains("QvxError error: ERROR [42P01] ERROR: relation \"sales.missing\" does not exist", text);
            // The DELETE is refused before it reaches the database.
            Assert.Contains("QVX_UNKNOWN_ERROR error: Executing non SELECT queries is disabled.", text);
            // LEFT JOIN gaps print as <null>. With two rows a batch, all 4 rows still arrive.
            Assert.Contains("  Bob | Lyon | <null>" + Environment.NewLine + "  Chen | <null> | 100" + Environment.NewLine + "  4 rows", text);
            // The wrong password fails the connection with state 08001 and the server's reason.
            Assert.Contains("\"message\":\"ERROR (08001)> connection to server at", text);
            Assert.Contains("password authentication failed", text);
        }

        /// <summary>
        /// A driver read through the engine's helper, whose helper exits at once: the connect answers
        /// with an error instead of waiting for the helper's pipe for ever.
        /// </summary>
        [Fact]
        public void ConnectThroughAHelperThatExitsAtOnceAnswersWithAnError()
        {
            // The trailing pairs set the reading strategy to "engine" and point the engine
            // location at /bin/false, a program that exits at once.
            using (var session = new ConnectorSession(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QvOdbcConnectorPackage.exe"), "host-user",
                "/appconfprop", "postgres-reading-strategy", "engine", "/appconfprop", "GarvovexEngineLocation", "/bin/false"))
            {
                // The send runs on its own task so the wait can be bounded.
                var connect = Task.Run(() => session.Send(QvxCommand.QvxConnect, database.Connector(TestDatabase.Password)));
                var answered = connect.Wait(TimeSpan.FromSeconds(30));
                // Killing the process on a timeout keeps it from outliving the test.
                if (!answered) session.Process.Kill();
                Assert.True(answered, "the connect never answered");
                Assert.Equal(QvxResult.QVX_UNKNOWN_ERROR, connect.Result.Result);
                // The error says that the helper exited.
                Assert.Contains("exited", connect.Result.ErrorMessage);
            }
        }
    }
}
