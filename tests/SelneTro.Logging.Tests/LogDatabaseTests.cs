using System;
using System.Collections.Generic;
using System.IO;
using Npgsql;
using SelneTro.Logging.Database;
using Xunit;

namespace SelneTro.Logging.Tests
{
    /// <summary>
    /// Runs against the PostgreSQL server that .ci/run starts; QLOGS_TEST_PG_HOST, _PORT, _USER and
    /// _PASSWORD name a superuser on it (defaults: 127.0.0.1, 5432, qlogs_admin, qlogs_admin).
    /// </summary>
    [Collection("log4net")]
    public class LogDatabaseTests : IDisposable
    {
        /// <summary>
        /// Setup gives the writer role this password, so the Writer connection string must match
        /// it.
        /// </summary>
        private const string WriterPassword = "writer-pw";

        private static string Setting(string name, string fallback) =>
            Environment.GetEnvironmentVariable("QLOGS_TEST_PG_" + name) ?? fallback;

        private static string Connection(string user, string password, string database) =>
            "Host=" + Setting("HOST", "127.0.0.1") + ";Port=" + Setting("PORT", "5432") + ";Database=" + database +
            ";User Id=" + user + ";Password=" + password;

        /// <summary>
        /// The superuser uses the "postgres" database because QLogs may be missing or dropped
        /// during a test.
        /// </summary>
        private static readonly string SuperUser = Connection(Setting("USER", "qlogs_admin"), Setting("PASSWORD", "qlogs_admin"), "postgres");
        private static readonly string Writer = Connection("qlogs_writer", WriterPassword, "QLogs");

        private readonly LogDatabaseManager _admin = new LogDatabaseManager("Devart.Data.PostgreSql", SuperUser);

        public LogDatabaseTests()
        {
            // The service side (LogDatabaseManager()) reads the writer's connection string from the
            // centralized logging config in the log folder.
            var logFolder = Path.Combine(TestSupport.SenseHome, "Log");
            Directory.CreateDirectory(logFolder);
            // Writer is placed into an XML attribute without escaping, so it must contain no
            // quotes or ampersands.
            File.WriteAllText(Path.Combine(logFolder, "GarvovexCentralizedLogging.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><connectionStrings>" +
                "<add name=\"qlogs_writer\" connectionString=\"" + Writer + "\" /></connectionStrings></configuration>");
        }

        public void Dispose()
        {
            // Drops the renamed copies ("QLogs_…") left by the version test. The backslash makes
            // "_" literal in LIKE, where it would otherwise match any character. QLogs itself is
            // recreated by the next forced Setup.
            foreach (var renamed in Query(SuperUser, "SELECT datname FROM pg_database WHERE datname LIKE 'QLogs\\_%'"))
                Query(SuperUser, "DROP DATABASE \"" + renamed + "\"");
        }

        private static List<string> Query(string connectionString, string sql)
        {
            var rows = new List<string>();
            // Pooling is off so each connection really closes. PostgreSQL refuses DROP DATABASE
            // while other sessions are connected to that database.
            using (var connection = new NpgsqlConnection(connectionString + ";Pooling=false"))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                // NULL becomes null and other values go through Convert.ToString, so a bigint
                // count reads as "1".
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(reader.IsDBNull(0) ? null : Convert.ToString(reader.GetValue(0)));
            }
            return rows;
        }

        private void CreateFreshDatabase()
        {
            // The superuser creates the database and roles. The schema comes only from the
            // writer's Initialize.
            Assert.Equal(LogOperationResult.Success, _admin.Setup("reader-pw", WriterPassword, force: true));
            Assert.Equal(LogOperationResult.Success, new LogDatabaseManager().Initialize());
        }

        [Fact]
        public void Setup_creates_the_database_and_roles_and_the_writer_creates_the_schema()
        {
            Assert.Equal(LogOperationResult.Success, _admin.Setup("reader-pw", WriterPassword, force: true));
            // Setup alone leaves the schema missing.
            Assert.Equal(LogOperationResult.ErrorSchemaMissing, _admin.Validate());

            Assert.Equal(LogOperationResult.Success, new LogDatabaseManager().Initialize());

            Assert.Equal(LogOperationResult.Success, _admin.Validate());
            var settings = new Dictionary<string, string>();
            Assert.Equal(LogOperationResult.Success, _admin.GetSettings(settings));
            // Initialize writes version 0.1, which is the version Validate accepts.
            Assert.Equal("0.1", settings["version"]);
            // The writer role owns the database.
            Assert.Equal(new[] { "qlogs_writer" }, Query(SuperUser, "SELECT pg_get_userbyid(datdba) FROM pg_database WHERE datname = 'QLogs'"));
            Assert.Equal(new[] { "1" }, Query(Connection("qlogs_reader", "reader-pw", "QLogs"), "SELECT count(*) FROM settings"));
        }

        [Fact]
        public void Setup_renames_a_database_of_an_unsupported_version_and_creates_a_new_one()
        {
            CreateFreshDatabase();
            var writer = new LogDatabaseManager();
            // A version other than 0.1 makes the database invalid to Validate.
            Assert.Equal(LogOperationResult.Success, writer.SetSetting("version", "0.2"));
            Assert.Equal(LogOperationResult.ErrorVersionInvalid, _admin.Validate());

            // Without force, the old database is renamed rather than dropped, so its data stays
            // readable.
            Assert.Equal(LogOperationResult.Success, _admin.Setup("reader-pw", WriterPassword));

            Assert.Equal(LogOperationResult.ErrorSchemaMissing, _admin.Validate());
            var renamed = Query(SuperUser, "SELECT datname FROM pg_database WHERE datname LIKE 'QLogs\\_%'");
            Assert.Single(renamed);
            // The renamed copy keeps the settings it had, including version 0.2.
            Assert.Equal(new[] { "0.2" }, Query(Connection(Setting("USER", "qlogs_admin"), Setting("PASSWORD", "qlogs_admin"), renamed[0]), "SELECT value FROM settings WHERE name = 'version'"));
        }

        [Fact]
        public void Forced_setup_drops_the_database_with_its_entries()
        {
            CreateFreshDatabase();
            // RETURNING gives the reader a row to read.
            Query(Writer, "INSERT INTO log_entries (entry_timestamp, logger) VALUES (now(), 'old') RETURNING id");

            Assert.Equal(LogOperationResult.Success, _admin.Setup("reader-pw", WriterPassword, force: true));

            Assert.Equal(LogOperationResult.ErrorSchemaMissing, _admin.Validate());
        }

        [Fact]
        public void Wrong_password_or_no_server_is_a_connection_error()
        {
            var wrongPassword = new LogDatabaseManager("Devart.Data.PostgreSql", Connection(Setting("USER", "qlogs_admin"), "not-the-password", "postgres"));
            Assert.Equal(LogOperationResult.ErrorConnection, wrongPassword.Validate());

            // Nothing listens on port 1, so the connection fails.
            var noServer = new LogDatabaseManager("Devart.Data.PostgreSql", "Host=127.0.0.1;Port=1;Database=postgres;User Id=x;Password=y");
            Assert.Equal(LogOperationResult.ErrorConnection, noServer.Validate());

            // Only the Devart PostgreSQL provider is supported.
            Assert.Equal(LogOperationResult.ErrorDatabaseNotSupported, new LogDatabaseManager("System.Data.SqlClient", SuperUser).Validate());
        }

        [Fact]
        public void Database_appender_bulk_loads_its_buffer_when_an_entry_overflows_it()
        {
            CreateFreshDatabase();
            var logManager = TestSupport.CreateLogManager(TestSupport.NewFolder("db"));
            // With a buffer of 2, entries wait until a third overflows the buffer. The long flush
            // timeout keeps a timed flush out of the test.
            logManager.SetConfiguration(new DefaultLoggingConfiguration
            {
                CustomAppenderConfigurations = new[]
                {
                    Tuple.Create(Facility.Audit,
                        "<appender name=\"qlogs\" type=\"SelneTro.Logging.log4net.Appender.QSDevartAppender\">" +
                        "<param name=\"threshold\" value=\"info\" /><connectionString value=\"" + Writer + "\" />" +
                        "<bufferSize value=\"2\" /><bufferFlushTimeout value=\"600\" /></appender>")
                }
            });
            var log = logManager.GetLogger(Facility.Audit, GetType());

            log.Info("first");
            log.Warn("second");
            // The two buffered entries are not written yet.
            Assert.Equal(new[] { "0" }, Query(Writer, "SELECT count(*) FROM log_entries"));
            log.Error("third");

            // The overflow writes all three, and ordering by id keeps the logging order.
            Assert.Equal(new[] { "INFO", "WARN", "ERROR" }, Query(Writer, "SELECT entry_level FROM log_entries ORDER BY id"));
            Assert.Equal(new[] { "Audit." }, Query(Writer, "SELECT DISTINCT substr(logger, 1, 6) FROM log_entries"));
            // Timestamps are compared with UTC now, so entries stored in local time would exceed
            // 300 s wherever the offset is 5 minutes or more.
            Assert.Equal(new[] { "0" }, Query(Writer, "SELECT count(*) FROM log_entries WHERE abs(extract(epoch FROM (now() AT TIME ZONE 'UTC') - entry_timestamp)) > 300"));
        }
    }
}
