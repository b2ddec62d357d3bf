using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ConnectorHost;
using DropboxApi;
using GoogleDriveApi;
using Xunit;

namespace Garvovex.Connectors.WebPackage.Tests
{
    /// <summary>
    /// The jobs of CaldaRix.exe and QvWebStorageProviderConnectorPackage.exe as the engine runs them: the host
    /// starts the program (its Program) with a pipe name; the connectors reach the API stand-ins that
    /// APICONNECTOR_API_ROOTS names. Keys and connector data go to a new folder (XDG_CONFIG_HOME) per test;
    /// each test gives both variables back as it found them.
    /// </summary>
    public class ProgramJobTests : IDisposable
    {
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// 32 characters, which SetKey accepts and stores.
        /// </summary>
        private const string Key = "0123456789abcdef0123456789abcdef";
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own config folder.
        /// </summary>
        private readonly string _configFolder = Path.Combine(Path.GetTempPath(), "webpackage-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Both values are read before the constructor changes them, so Dispose can restore them.
        /// </summary>
        private readonly string _previousConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string _previousRoots = Environment.GetEnvironmentVariable("APICONNECTOR_API_ROOTS");

        public ProgramJobTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configFolder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previousConfigHome);
            Environment.SetEnvironmentVariable("APICONNECTOR_API_ROOTS", _previousRoots);
            // The recursive delete also removes the stored key file.
            if (Directory.Exists(_configFolder)) Directory.Delete(_configFolder, true);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static ApiStandIn Start(ApiStandIn standIn, params string[] roots)
        {
            foreach (var root in roots)
            {
                // Entries are prepended, so earlier mappings, including another server's, stay in
                // the variable.
                Environment.SetEnvironmentVariable("APICONNECTOR_API_ROOTS", root + "=" + standIn.BaseUrl + ";" + Environment.GetEnvironmentVariable("APICONNECTOR_API_ROOTS"));
            }
            standIn.Start();
            return standIn;
        }

        private static int SetKey(string program, string key)
        {
            using (var process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, program) + "\" -key " + key) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Output is read to the end before WaitForExit so a full stdout pipe cannot block
                // the child.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Refused and accepted keys both exit with 1 here, so callers check the key file
                // instead.
                return process.ExitCode;
            }
        }

        private static string Host(string program, params string[] script)
        {
            var output = new StringWriter();
            using (var session = new ConnectorSession(Path.Combine(Dir, program)))
            {
                // Run returns 0 for the whole script even when single commands fail. Failures show
                // only in the output.
                Assert.Equal(0, ConnectorHost.Program.Run(session, script, output));
            }
            // CR is removed so the assertions can use '\n' alone.
            return output.ToString().Replace("\r", "");
        }

        [Fact]
        public void SignInNeedsTheKeyThatTheKeyArgumentStores()
        {
            var keyFile = Path.Combine(_configFolder, "Garvovex", "QwcKeys", "qseow_prm");

            var output = Host("CaldaRix.exe", "connect sourceType=GoogleDriveConnector", "json getAuthenticateUrl", "terminate");
            Assert.Contains("\"errorMessage\":\"ENCRYPTION_KEY_MISSING - you must manually set an encryption key before creating new connections.\"", output);

            Assert.Equal(1, SetKey("CaldaRix.exe", "too-short"));
            Assert.False(File.Exists(keyFile));
            // The too-short key left no file; only the valid key writes one.
            Assert.Equal(1, SetKey("CaldaRix.exe", Key));
            Assert.True(File.Exists(keyFile));
        }

        [Fact]
        public void CaldaRixAnswersTheGoogleDriveJobs()
        {
            Assert.Equal(1, SetKey("CaldaRix.exe", Key));
            string output;
            using (Start(new GoogleDriveStandIn(Path.Combine(Dir, "drive-files"), FreePort()), "https://accounts.google.com", "https://www.googleapis.com", "https://sheets.googleapis.com"))
            {
                output = Host("CaldaRix.exe",
                    "json getDataSources",
                    "connect sourceType=GoogleDriveConnector",
                    "oauth",
                    "connect sourceType=GoogleDriveConnector;encrypted_refresh_token=${refreshToken}",
                    "json testConnection",
                    "json getTables",
                    "json getFields ||ListFiles",
                    "json getPreview ||ListFiles",
                    "SELECT id, title FROM ListFiles",
                    "SELECT * FROM GetSheetValues WITH PROPERTIES (spreadsheetKey='Budgets~budget.csv', range='Sheet1!A1:C2', valueRenderOption='FORMATTED_VALUE', dateTimeRenderOption='FORMATTED_STRING')",
                    "json getPreview ||GetSheetValues",
                    "SELECT * FROM ListFiles WITH PROPERTIES (encrypted_refresh_token='x')",
                    "SELECT id FROM",
                    "SELECT * FROM NoSuchTable",
                    "terminate");
            }
            Assert.Contains("{\"qResult\":[{\"dataSourceId\":\"GoogleDriveConnector\",\"dataSourceName\":\"Google Drive & Spreadsheets\",\"exeName\":\"CaldaRix.exe\"", output);
            Assert.Contains("\\\"extraInfoForUI\\\":\\\"User: standin@example.com\\\"}\",\"success\":true}", output);
            Assert.Contains("{\"message\":\"Connection succeeded.\",\"success\":true}", output);
            Assert.Contains("{\"qName\":\"ListFiles\",\"fields\":[],\"properties\":[{\"name\":\"driveId\"", output);
            Assert.Contains("{\"qResult\":[],\"success\":true}", output);
            Assert.Contains("{\"qValues\":[\"budget.csv\",\"Budgets~budget.csv\"", output);
            // Columns follow the connector's field order (title before id), not the SELECT list.
            Assert.Contains("table ListFiles: title (QVX_QV_DUAL) | id (QVX_QV_DUAL)\n  budget.csv | Budgets~budget.csv\n  1 rows", output);
            Assert.Contains("table GetSheetValues: Team (QVX_QV_DUAL) | Quarter (QVX_QV_DUAL) | Budget (QVX_QV_DUAL)\n  Sales | Q1 | 5000\n  1 rows", output);
            // Missing required properties are each reported on their own line.
            Assert.Contains("{\"success\":false,\"errorMessage\":\"spreadsheetKey: You must enter a value for this parameter.\\nrange: You must enter a value", output);
            // encrypted_refresh_token is refused as a table property.
            Assert.Contains("QvxError error: Table request contains one or more invalid PROPERTIES.", output);
            Assert.Contains("QVX_UNKNOWN_ERROR error: Could not parse SELECT statement.\nSyntax error, expected: table\n\nThe error occurred here:\nSELECT id FROM", output);
            Assert.Contains("QvxError error: Unsupported table 'NoSuchTable' for connector 'GoogleDriveConnector'.", output);
        }

        [Fact]
        public void StorageProvidersListFoldersAndLoadFiles()
        {
            Assert.Equal(1, SetKey("QvWebStorageProviderConnectorPackage.exe", Key));
            string output;
            // Both servers are registered together; Start prepends, so both sets of roots stay
            // mapped.
            using (Start(new DropboxStandIn(Path.Combine(Dir, "dropbox-files"), FreePort()), "https://www.dropbox.com", "https://api.dropbox.com", "https://api.dropboxapi.com", "https://content.dropboxapi.com"))
            using (Start(new GoogleDriveStandIn(Path.Combine(Dir, "drive-files"), FreePort()), "https://accounts.google.com", "https://www.googleapis.com"))
            {
                output = Host("QvWebStorageProviderConnectorPackage.exe",
                    "json getDataSources",
                    "connect sourceType=File_DropboxConnector",
                    "oauth",
                    "connect sourceType=File_DropboxConnector;encrypted_refresh_token=${refreshToken}",
                    "json getDirectoryInfo \\Reports",
                    "load LOAD * FROM [\\Reports\\sales.csv] (txt, utf8, embedded labels, delimiter is ',')",
                    "load LOAD * FROM [\\Reports\\missing.csv] (txt)",
                    "sql SHOW TABLES",
                    "connect sourceType=File_GoogleDriveConnector",
                    "oauth",
                    "connect sourceType=File_GoogleDriveConnector;encrypted_refresh_token=${refreshToken}",
                    "json getDirectoryInfo \\My Drive|root",
                    "load LOAD * FROM [Budgets/budget.csv] (txt, utf8, embedded labels, delimiter is ',')",
                    "terminate");
            }
            Assert.Contains("\"dataSourceId\":\"File_DropboxConnector\",\"dataSourceName\":\"Dropbox\",\"exeName\":\"QvWebStorageProviderConnectorPackage.exe\",\"providerName\":\"QvWebStorageProviderConnectorPackage\",\"sourceTypePropertyName\":\"sourceType\",\"capabilities\":[\"streaming\"", output);
            Assert.Contains("\"dataSourceId\":\"File_GoogleDriveConnector\"", output);
            // This listing is path-based: usesId is false and a file's id equals its name.
            Assert.Contains("{\"qResult\":{\"location\":\"/Reports\",\"usesId\":false,\"folders\":[],\"files\":[{\"id\":\"sales.csv\",\"name\":\"sales.csv\"}]},\"success\":true}", output);
            Assert.Contains("  Region | Month | Sales\n  North | January | 120\n  South | January | 95\n  North | February | 130\n  3 rows\n  execute error:   QvxOK", output);
            // A missing file fails only that load; the session continues.
            Assert.Contains("execute error:   QvxError error: Not found", output);
            Assert.Contains("QVX_INVALID_QUERY error: Invalid query: SHOW TABLES", output);
            // This listing is id-based: usesId is true and each folder carries an id.
            Assert.Contains("{\"qResult\":{\"location\":\"\\\\My Drive\",\"id\":\"root\",\"usesId\":true,\"folders\":[{\"location\":\"\\\\My Drive\\\\Budgets\",\"id\":\"Budgets\",\"name\":\"Budgets\"}],\"files\":[]},\"success\":true}", output);
            Assert.Contains("  Team | Quarter | Budget\n  Sales | Q1 | 5000\n  Support | Q1 | 3200\n  Sales | Q2 | 5400\n  3 rows", output);
        }
    }
}
