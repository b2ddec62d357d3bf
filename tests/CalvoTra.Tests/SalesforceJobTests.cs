using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ConnectorHost;
using SalesforceApi;
using Xunit;

namespace CalvoTra.Tests
{
    /// <summary>
    /// The Salesforce jobs as the engine runs them: the host starts CalvoTra.exe (its Program) with a
    /// pipe name against the Salesforce stand-in on a free loopback port. The stand-in's certificate is
    /// trusted (cert-sync) in a configuration folder of the test's own, which the program inherits.
    /// </summary>
    public class SalesforceJobTests : IDisposable
    {
        private readonly string dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// A new folder per test instance, removed in Dispose.
        /// </summary>
        private readonly string home = Path.Combine(Path.GetTempPath(), "calvotra-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string previousHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly SalesforceStandIn server;
        private readonly string connection;

        public SalesforceJobTests()
        {
            // Set before cert-sync and before the program starts. The certificate then lands in
            // this folder, and the child process inherits the variable.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            // WaitForExit ensures the certificate is trusted before any HTTPS call to the server.
            Process.Start(new ProcessStartInfo("cert-sync", "--quiet --user \"" + Path.Combine(dir, "standin.crt") + "\"") { UseShellExecute = false }).WaitForExit();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = new SalesforceStandIn(Path.Combine(dir, "org.xml"), Path.Combine(dir, "standin.pfx"), port);
            server.Start();
            // Ends at "SFpassword=" so each script line appends the password and options, for
            // example "secret;mode=SOAPQ".
            connection = "connect authenticator=userpass;url=https://127.0.0.1:" + port + "/services/Soap/u/36.0;UserId=admin@example.com;sftoken=TOKEN42;SFpassword=";
        }

        public void Dispose()
        {
            // The server is stopped before its certificate folder is deleted.
            server.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previousHome);
            Directory.Delete(home, true);
        }

        private string Run(string[] script, params string[] arguments)
        {
            var output = new StringWriter();
            using (var session = new ConnectorSession(Path.Combine(dir, "CalvoTra.exe"), "host-user", arguments))
            {
                // The exit code is 0 even when script lines fail. Those failures only show in the
                // output as error lines.
                Assert.Equal(0, ConnectorHost.Program.Run(session, script, output));
            }
            return output.ToString();
        }

        /// <summary>The rows a load printed, in the order given.</summary>
        private static string[] Rows(string output, string query)
        {
            // Skips the echoed query and the two lines after it, then stops at the " rows"
            // summary. Trim strips any trailing CR. IndexOf gives -1 if the query was never
            // echoed, and Substring then throws.
            return output.Substring(output.IndexOf("> " + query)).Split('\n').Skip(3).TakeWhile(l => !l.EndsWith(" rows")).Select(l => l.Trim()).ToArray();
        }

        [Fact]
        public void HostRunsMetadataRequestsAndSoqlLoadThroughConnectorProgram()
        {
            // The wrong password and the out-of-range batchSize come last. Each is a new connect
            // line, so they cannot affect the earlier requests.
            var text = Run(new[]
            {
                connection + "secret;mode=SOAPQ;plainQueriesOnly=false",
                "json testConnection",
                "json getTables",
                "json getFields ||Contact",
                "json getPreview ||Contact",
                "SELECT Id, LastName, Account.Name FROM Contact",
                "SELECT Id, Nickname FROM Contact",
                connection + "wrong;mode=SOAPQ",
                "json testConnection",
                connection + "secret;mode=SOAPQ;batchSize=5000",
                "terminate",
            });
            Assert.Contains("{\"message\":\"Connection succeeded.\",\"detailMessage\":\"\",\"success\":true}", text);
            Assert.Contains("{\"qResult\":[{\"qName\":\"Account\",\"fields\":[],\"properties\":[]},{\"qName\":\"Contact\",\"fields\":[],\"properties\":[]}],\"success\":true}", text);
            Assert.Contains("{\"name\":\"AccountId\",\"tableName\":\"Contact\",\"type\":\"reference\",\"nativeName\":\"AccountId\"}", text);
            Assert.Contains("{\"qValues\":[\"Contact.Id\",\"Contact.LastName\",\"Contact.Email\",\"Contact.Birthdate\",\"Contact.AccountId\"]},", text);
            Assert.Contains("{\"qValues\":[\"0035g00000JONS\",\"Jones\",\"jones@acme.test\",\"\",\"0015g00000ACME\"]}", text);
            // Three contacts over two pages (query, queryMore), each with its account in a row of its own.
            Assert.Contains("table Contact: Contact.Id (QVX_QV_DUAL) | Contact.LastName (QVX_TEXT) | PK_Contact (QVX_SIGNED_INTEGER) | Contact.Account.Name (QVX_TEXT) | PK_Contact.Account (QVX_SIGNED_INTEGER) | FK_ContactAccount (QVX_SIGNED_INTEGER)", text);
            // Each account row's foreign key is the primary key of the contact row above it. For
            // example, Acme with key 5 points at Smith with key 4.
            Assert.Equal(new[] { "0035g00000SMTH | Smith | 4 | <null> | <null> | <null>", "<null> | <null> | <null> | Acme | 5 | 4", "0035g00000JONS | Jones | 6 | <null> | <null> | <null>", "<null> | <null> | <null> | Acme | 7 | 6", "0035g00000BRWN | Brown | 8 | <null> | <null> | <null>", "<null> | <null> | <null> | Globex | 9 | 8" }, Rows(text, "SELECT Id, LastName, Account.Name FROM Contact"));
            Assert.Contains("error: Unable to get column information of the fields that are used in the query: Field Nickname not found in the object Contact", text);
            Assert.Contains("{\"message\":\"INVALID_LOGIN: Invalid username, password, security token; or user locked out.\",\"detailMessage\":\"\",\"success\":false}", text);
            // batchSize=5000 is outside the allowed 1 to 2000.
            Assert.Contains("error: Batch size must be in range 1 - 2000", text);
        }

        [Fact]
        public void BulkLoadReturnsTheRowsOfTheSoqlLoad()
        {
            const string query = "SELECT Id, LastName, Email FROM Contact WHERE LastName != 'Jones'";
            var soap = Run(new[] { connection + "secret;mode=SOAPQ", query, "terminate" });
            var bulk = Run(new[] { connection + "secret;mode=BULK", query, "SELECT Id, Account.Name FROM Contact", "terminate" });
            Assert.Contains("table Contact: Id (QVX_QV_DUAL) | LastName (QVX_TEXT) | Email (QVX_QV_DUAL)", bulk);
            // Row order is not fixed in BULK mode, so rows are sorted before comparing.
            Assert.Equal(new[] { "0035g00000BRWN | Brown | <null>", "0035g00000SMTH | Smith | smith@acme.test" }, Rows(bulk, query).OrderBy(r => r));
            Assert.Equal(Rows(bulk, query).OrderBy(r => r), Rows(soap, query).OrderBy(r => r));
            // BULK mode refuses the relation Account.Name.
            Assert.Contains("Queries with relations can not be loaded in this mode.", bulk);
        }

        [Fact]
        public void EmptyConfigurationDeclaresNoConnectionProperties()
        {
            Assert.Contains("{\"qResult\":{\"connectionProperties\":[]},\"success\":true}", Run(new[] { "json getConnectionInfo", "terminate" }, "emptyconfiguration=true"));
            Assert.Contains("{\"name\":\"mode\",\"label\":\"Mode (BULK, SOAPQ or SOAPQA)\",\"value\":\"BULK\"", Run(new[] { "json getConnectionInfo", "terminate" }));
        }
    }
}
