using System;
using System.Data.Odbc;
using Xunit;

namespace QvOdbcConnectorPackage.Tests
{
    /// <summary>
    /// A database of its own on the PostgreSQL server that .ci/run starts, reached through the
    /// "PostgreSQL Unicode" ODBC driver; QLOGS_TEST_PG_HOST, _PORT, _USER and _PASSWORD name a
    /// superuser on it (defaults: 127.0.0.1, 5432, qlogs_admin, qlogs_admin). Dropped at the end.
    /// </summary>
    public class TestDatabase : IDisposable
    {
        public static readonly string Host = Setting("HOST", "127.0.0.1");
        public static readonly string Port = Setting("PORT", "5432");
        public static readonly string User = Setting("USER", "qlogs_admin");
        public static readonly string Password = Setting("PASSWORD", "qlogs_admin");

        public TestDatabase()
        {
            OdbcWrapper.Utils.ProvideOdbcMetaData();
            Execute("postgres", "CREATE DATABASE " + Name);
            Execute(Name, "CREATE SCHEMA sales; CREATE TABLE sales.customers (id int PRIMARY KEY, name varchar(40), city text);" +
                " CREATE TABLE sales.orders (id int PRIMARY KEY, customer_id int REFERENCES sales.customers(id), amount numeric(10,2), ordered date, paid boolean);" +
                " INSERT INTO sales.customers VALUES (1, 'Alice', 'Oslo'), (2, 'Bob', 'Lyon'), (3, 'Chen', NULL);" +
                " INSERT INTO sales.orders VALUES (10, 1, 12.50, '2024-01-05', true), (11, 1, 7.25, '2024-02-01', false), (12, 3, 100.00, '2024-03-10', true)");
        }

        public string Name { get; } = "odbc_tests_" + Guid.NewGuid().ToString("N");

        /// <summary>The connector's connection string for the database, with the password given.</summary>
        public string Connector(string password) => "driver=postgres;host=" + Host + ";port=" + Port + ";db=" + Name + ";uid=" + User + ";password=" + password;

        public string Odbc(string database) => "driver={PostgreSQL Unicode};Server=" + Host + ";Port=" + Port + ";Database=" + database + ";UID=" + User + ";PWD=" + Password;

        public void Dispose()
        {
            Execute("postgres", "DROP DATABASE IF EXISTS " + Name + " WITH (FORCE)");
        }

        private void Execute(string database, string sql)
        {
            using (var connection = new OdbcConnection(Odbc(database)))
            using (var command = new OdbcCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static string Setting(string name, string fallback) =>
            Environment.GetEnvironmentVariable("QLOGS_TEST_PG_" + name) ?? fallback;
    }

    [CollectionDefinition("odbc")]
    public class OdbcCollection : ICollectionFixture<TestDatabase>
    {
    }
}
