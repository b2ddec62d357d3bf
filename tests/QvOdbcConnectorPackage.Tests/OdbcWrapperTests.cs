using System.Data.Odbc;
using System.Linq;
using GarvovexView.Qvx.QvxLibrary;
using OdbcWrapper;
using Xunit;

namespace QvOdbcConnectorPackage.Tests
{
    [Collection("odbc")]
    public class OdbcWrapperTests
    {
        private readonly TestDatabase database;

        public OdbcWrapperTests(TestDatabase database)
        {
            this.database = database;
        }

        [Fact]
        public void CatalogLookupsFindDatabasesOwnersAndForeignKeys()
        {
            // Database names are read through a connection to the postgres database, owners
            // through the test database itself.
            var wrapper = OdbcWrapper.OdbcWrapper.Create(OdbcWrapperCreateMode.SingleInstance);
            Assert.Contains(database.Name, wrapper.GetDatabaseNames(database.Odbc("postgres"), "postgres", "postgres"));
            Assert.Contains("sales", wrapper.GetDatabaseOwners(database.Odbc(database.Name), "postgres", "postgres"));
            // Only sales.orders.customer_id references customers. The same table name in the
            // public schema has no relations.
            var relation = Assert.Single(wrapper.GetTableRelations(database.Odbc(database.Name), database.Name, "sales", "customers", "postgres"));
            Assert.Equal(new[] { "customers", "id", "orders", "customer_id" }, new[] { relation.PkTableName, relation.PkColumnName, relation.FkTableName, relation.FkColumnName });
            Assert.Empty(wrapper.GetTableRelations(database.Odbc(database.Name), database.Name, "public", "customers", "postgres"));
        }

        [Fact]
        public void BulkReaderHandsOutEveryBatchWithStringsCutAndNulls()
        {
            using (var connection = new OdbcConnection(database.Odbc(database.Name)))
            {
                connection.Open();
                var reader = new NativeOdbcReader(connection, EngineCallContext.UnavailableEngineCallContext)
                {
                    Config = new BulkReaderConfig { Timeout = 30, FetchSize = 2, MaxStringLength = 3 },
                };
                reader.ExecuteQuery("SELECT name, city FROM sales.customers ORDER BY id");
                // These are the type names the driver reports for varchar(40) and text.
                Assert.Equal(new[] { "name varchar", "city text" }, reader.ColumnInfos.Select(c => c.Name + " " + c.TypeName));
                var rows = new System.Collections.Generic.List<object[]>();
                while (reader.Read()) rows.Add(reader.GetDataRow());
                reader.Release();
                // The null city stays null and is neither cut nor turned into an empty string.
                Assert.Equal(new[] { new object[] { "Ali", "Osl" }, new object[] { "Bob", "Lyo" }, new object[] { "Che", null } }, rows);
            }
        }
    }
}
