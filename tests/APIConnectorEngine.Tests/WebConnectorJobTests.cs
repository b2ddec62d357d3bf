using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using APIConnectorEngine;
using APIConnectorEngine.Dalnebex;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Implementations;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using DropboxApi;
using GoogleDriveApi;
using Xunit;

namespace APIConnectorEngine.Tests
{
    /// <summary>
    /// The web connector jobs as 038 runs them: ConnectorFactory creates the connector from a
    /// ConnectorCfg, the table is requested with a RequestPackage, and the API is the stand-in that
    /// APICONNECTOR_API_ROOTS points at; each test gives the variable back as it found it.
    /// </summary>
    public class WebConnectorJobTests : IDisposable
    {
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Read once per test, because xUnit builds a new instance for every test. Dispose writes
        /// it back, so the roots a test prepends never reach the next test.
        /// </summary>
        private readonly string _previousRoots = Environment.GetEnvironmentVariable(Helpers.Web.ApiRootsVariable);

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(Helpers.Web.ApiRootsVariable, _previousRoots);
        }

        /// <summary>
        /// Binding to port 0 lets the OS pick an unused loopback port. The listener is stopped at
        /// once so the server object can bind that port itself.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static ConnectorCfg Cfg(IConnectorContext context)
        {
            var settings = new StandaloneConnectorSettings();
            var clients = new Dictionary<string, string> { [ConnectorSettingsKeys.ClientId] = "client-1", [ConnectorSettingsKeys.ClientSecret] = "secret-1", [ConnectorSettingsKeys.RedirectUrl] = "http://127.0.0.1/redirect" };
            // Both connectors get the same client id, secret and redirect URL.
            settings.AddSource(ConnectorSettingsHelper.CreateForTest(new Dictionary<string, Dictionary<string, string>> { ["DropboxConnector"] = clients, ["GoogleDriveConnector"] = clients }));
            return new ConnectorCfg
            {
                ConnectorContext = context,
                ConnectorSettings = settings,
                UserID = "user-1",
                FileSystemAccess = FileSystemAccess.NONE,
                GetUserSpecificCache = () => NotACache.Default,
                GetUserSpecificSettingsStorer = () => new NullSettingsStorer(),
                GetUserSpecificAPICallLogger = () => new NullApiUsageTracker(),
                GetLogger = () => new NullLogger(),
                GetConnectorScopedInMemoryStore = () => new InMemoryStore(),
                GetConnectorAndUserScopedInMemoryStore = () => new InMemoryStore(),
                GetConnectorAndUserScopedSerializationServiceCreator = scope => new InMemorySerialisationService(scope),
                GetConnectorScopedSerializationServiceCreator = scope => new InMemorySerialisationService(scope),
                OAuth2AccessTokenCachingService = new InMemoryOAuth2AccessTokenCachingService(),
                ParamEncryptor = new NullEncryptor()
            };
        }

        private static IAPIConnectorWrapper Create(string connectorId)
        {
            return new ConnectorFactory(new StandaloneFilter()).CreateConnectorWrapper(connectorId, Cfg(ConnectorContext.Standalone));
        }

        /// <summary>Runs the sign-in against the stand-in: its page gives a code, the connector turns it into a token.</summary>
        private static OAuth2Token SignIn(IAPIConnectorWrapper wrapper)
        {
            // Takes the first OAuth2 token parameter of the table set. First throws if the
            // connector declares none.
            var oauth = ((ParameterOAuth2Token)wrapper.Connector.GetTableSet().GetAllParameters().First(p => p is ParameterOAuth2Token)).OAuth2Implementation;
            var url = oauth.GetOAuthInfo(false, "state-1", null).UrlLoginScreen;
            var request = Helpers.Web.CreateWebRequestWithProxyAndOtherDefaults(url);
            // The code arrives in the Location header. Following the redirect would leave the
            // local server for the redirect URL, and that header would be lost.
            request.AllowAutoRedirect = false;
            string location;
            using (var response = request.GetResponse())
            {
                location = response.Headers["Location"];
            }
            // The state handed to GetOAuthInfo must come back unchanged with the code.
            Assert.Contains("state=state-1", location);
            var code = Helpers.Web.ParseQueryString(new Uri(location).Query)["code"];
            return oauth.ConvertCodeToToken(code, null);
        }

        private static DummyTableWriter Request(IAPIConnectorWrapper wrapper, string table, NameValueCollection parameters)
        {
            var writer = new DummyTableWriter();
            var info = new AdditionalRequestInfo("app-1", eRequestType.Single, "127.0.0.1", eResponseFormat.QvxFile);
            wrapper.Connector.OnRequestTable(new RequestPackage(table, eEnvironment.DataRequest, false, parameters, writer, new DummyProgress(), info));
            return writer;
        }

        private static NameValueCollection WithToken(string refreshToken, params string[] keysAndValues)
        {
            var parameters = new NameValueCollection { [CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN] = refreshToken };
            // Arguments are read as key, value pairs. An odd count throws on the last key. A
            // repeated key, even the token key, replaces the earlier value.
            for (int i = 0; i < keysAndValues.Length; i += 2) parameters[keysAndValues[i]] = keysAndValues[i + 1];
            return parameters;
        }

        private static IDisposable Roots(ApiStandIn standIn, params string[] roots)
        {
            Environment.SetEnvironmentVariable(Helpers.Web.ApiRootsVariable, string.Join(";", roots.Select(r => r + "=" + standIn.BaseUrl)) + ";" + Environment.GetEnvironmentVariable(Helpers.Web.ApiRootsVariable));
            // Started only after the variable names its base URL. The server is returned so the
            // test's using block disposes it.
            standIn.Start();
            return standIn;
        }

        [Fact]
        public void FactoryListsDropboxAndGoogleDriveWithTablesAndParameters()
        {
            var connectors = new ConnectorFactory(new StandaloneFilter()).GetAllConnectors(Cfg(ConnectorContext.QSEoW_Metadata), out var errors);

            Assert.Empty(errors);
            // The factory's order is fixed: Dropbox first, then Google Drive.
            Assert.Equal(new[] { "DropboxConnector", "GoogleDriveConnector" }, connectors.Select(c => c.ConnectorId));
            Assert.Equal("Dropbox Metadata", connectors[0].Name);
            Assert.Equal("Google Drive & Spreadsheets", connectors[1].Name);
            var list = connectors[0].GetTableSet().FindInTopLevelOrLinked("List");
            Assert.Contains(list.Parameters, p => p.Parameter.Key == "dropboxFolder");
            Assert.NotNull(connectors[1].GetTableSet().FindInTopLevelOrLinked("GetSheetValues"));
        }

        [Fact]
        public void DropboxSignsInListsAFolderAndReadsAFile()
        {
            // All four Dropbox hosts, login and API alike, are served by the one local server.
            using (Roots(new DropboxStandIn(Path.Combine(Dir, "dropbox-files"), FreePort()), "https://www.dropbox.com", "https://api.dropbox.com", "https://api.dropboxapi.com", "https://content.dropboxapi.com"))
            {
                var wrapper = Create("DropboxConnector");
                var token = SignIn(wrapper);
                Assert.Equal("dbid:standin", token.user_id);

                var listing = Request(wrapper, "List", WithToken(token.refresh_token, "dropboxFolder", "/Reports"));
                // Single fails unless /Reports holds exactly one entry.
                var row = listing.MasterNotThreadSafe.Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal("/Reports/sales.csv", row["path_display"]);

                var file = Request(wrapper, "GetRawFileAsText", WithToken(token.refresh_token, "dropboxPath", "/Reports/sales.csv"));
                Assert.StartsWith("Region,Month,Sales", (string)file.MasterNotThreadSafe.Rows[0][CONSTS.RAW_Table_Column_Name]);
            }
        }

        [Fact]
        public void GoogleDriveSignsInListsFilesAndReadsSheetRows()
        {
            using (Roots(new GoogleDriveStandIn(Path.Combine(Dir, "drive-files"), FreePort()), "https://accounts.google.com", "https://www.googleapis.com", "https://sheets.googleapis.com"))
            {
                var wrapper = Create("GoogleDriveConnector");
                var token = SignIn(wrapper);
                Assert.Equal("standin-user", token.user_id);

                var files = Request(wrapper, "ListFiles", WithToken(token.refresh_token));
                Assert.Equal("Budgets~budget.csv", files.MasterNotThreadSafe.Rows[0]["id"]);

                var sheet = Request(wrapper, "GetSheetValues", WithToken(token.refresh_token, "spreadsheetKey", "Budgets~budget.csv", "range", "Sheet1!A1:C3", "valueRenderOption", "FORMATTED_VALUE", "dateTimeRenderOption", "SERIAL_NUMBER"));
                var rows = sheet.MasterNotThreadSafe;
                Assert.Equal(new[] { "Team", "Quarter", "Budget" }, rows.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
                Assert.Equal("3200", rows.Rows[1]["Budget"]);
            }
        }
    
        [Fact]
        public void MissingOrWrongParametersGiveTheConnectorsOwnErrors()
        {
            // No sign-in runs in this test, so the login host is left out of the roots.
            using (Roots(new DropboxStandIn(Path.Combine(Dir, "dropbox-files"), FreePort()), "https://api.dropbox.com", "https://api.dropboxapi.com", "https://content.dropboxapi.com"))
            {
                var wrapper = Create("DropboxConnector");
                var noToken = Assert.Throws<APIConnectorException>(() => Request(wrapper, "List", new NameValueCollection()));
                Assert.Equal("No refresh_token or access_token found for Garvovex Dropbox Connector", noToken.Message);
                // A token is given but dropboxPath is not, so parameter checking fails rather than
                // the call.
                var missing = Assert.Throws<APIConnectorAggregateInvalidParameterException>(() => Request(wrapper, "GetRawFileAsText", WithToken("refresh-unknown")));
                Assert.Contains("dropboxPath: You must enter a value for this parameter.", missing.Message);
                // The server does not know this refresh token. Its 400 surfaces as a WebException,
                // not as a connector exception.
                var wrong = Assert.Throws<WebException>(() => Request(wrapper, "List", WithToken("refresh-unknown", "dropboxFolder", "/Reports")));
                Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)wrong.Response).StatusCode);
                Assert.Throws<APIConnectorUnsupportedTableException>(() => Request(wrapper, "NoSuchTable", WithToken("refresh-unknown")));
            }
        }
    }
}
