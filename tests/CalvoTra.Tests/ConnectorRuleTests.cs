using System;
using System.IO;
using System.Linq;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SFDC.Core.Flattenizer;
using Garvovex.Connectors.SFDC.Utilities;
using Xunit;

namespace CalvoTra.Tests
{
    /// <summary>The SOQL parser, the flattener of nested records and the CSV reader of bulk results.</summary>
    public class ConnectorRuleTests
    {
        [Fact]
        public void ParserSplitsSelectIntoObjectFieldsFilterAndSubqueries()
        {
            // A CR LF and a tab serve as separators just like spaces.
            var plain = new SfdcQueryParser("SELECT Id, Account.Name\r\nFROM Contact\tWHERE LastName = 'Smith'").Parse();
            Assert.Equal("Contact", plain.ObjectName);
            Assert.Equal(new[] { "Id", "Account.Name" }, plain.Fields);
            Assert.Equal("LastName = 'Smith'", plain.WhereClause);
            // Account.Name is the one child-to-parent field.
            Assert.Equal(1, plain.ChildToParentFieldsCount);
            Assert.True(plain.IsPkChunkingCompatible);

            var nested = new SfdcQueryParser("SELECT Id, Name, (SELECT LastName, Email FROM Contacts) FROM Account LIMIT 5").Parse();
            Assert.Equal(new[] { "Id", "Name" }, nested.Fields);
            Assert.Equal("LIMIT 5", nested.QueryTail);
            // This query has a subquery and a LIMIT, so it cannot be split by primary-key
            // chunking.
            Assert.False(nested.IsPkChunkingCompatible);
            Assert.Equal("Contacts", nested.ParentToChildQueries.Single().ObjectName);
            Assert.Equal(new[] { "LastName", "Email" }, nested.ParentToChildQueries.Single().Fields);
        }

        [Fact]
        public void ParserRefusesAggregatesPolymorphicRelationsAndTextWithoutFrom()
        {
            Assert.Contains("Aggregate functions", Assert.Throws<InvalidConnectAndSelectException>(() => new SfdcQueryParser("SELECT COUNT(Id) FROM Account").Parse()).Message);
            // A relation through Owner counts as polymorphic.
            Assert.Contains("polymorphic", Assert.Throws<InvalidConnectAndSelectException>(() => new SfdcQueryParser("SELECT Id, Owner.Name FROM Account").Parse()).Message);
            Assert.Throws<InvalidConnectAndSelectException>(() => new SfdcQueryParser("SELECT Id").Parse());
        }

        [Fact]
        public void FlattenTiesChildRowsToTheirParentByKeysOrDropsThem()
        {
            Func<DataRecord> account = () =>
            {
                var record = new DataRecord("Account").AddDirectField(new DataField { Name = "Name", Value = "Acme" });
                var contacts = record.AddNestedArray("subQuery");
                contacts.AddNestedObject("Contacts").AddDirectField(new DataField { Name = "LastName", Value = "Smith" });
                contacts.AddNestedObject("Contacts").AddDirectField(new DataField { Name = "LastName", Value = "Jones" });
                return record;
            };
            var keyed = account().Flatten(true);
            var rows = keyed.Item1.Select(r => r.ToDictionary(f => f.Key.Name, f => f.Value)).ToList();
            Assert.Equal(new[] { "Account.Name", "PK_Account", "Account.Contacts.LastName", "PK_Account.Contacts", "FK_AccountContacts" }, rows[0].Keys);
            // The first row holds only the account and each later row only a contact. The ?? reads
            // whichever name the row has.
            Assert.Equal(new object[] { "Acme", "Smith", "Jones" }, rows.Select(r => r["Account.Name"] ?? r["Account.Contacts.LastName"]));
            // Each contact row's foreign key equals the account row's primary key.
            Assert.All(rows.Skip(1), r => Assert.Equal(rows[0]["PK_Account"], r["FK_AccountContacts"]));
            Assert.Contains("FK_AccountContacts AS AccountKey \nRESIDENT SalesforceConnectorMaster", keyed.Item2);

            var plain = account();
            plain.SetKeyInjectionStrategy(RelationStrategy.DoNotInjectPrimaryAndForeingKeys);
            // Without keys the contact rows are dropped, so only the account row remains.
            Assert.Equal(new[] { "Account.Name" }, plain.Flatten(false).Item1.Single().Keys.Select(k => k.Name));
        }

        [Fact]
        public void RecordRefusesARepeatedFieldNameUnlessToldToSkipIt()
        {
            var record = new DataRecord("Account").AddDirectField(new DataField { Name = "Name", Value = "Acme" });
            // Names are compared regardless of case, so NAME repeats Name. The exact type thrown
            // is Exception.
            Assert.Throws<Exception>(() => record.AddDirectField(new DataField { Name = "NAME", Value = "Other" }));
            record.SetUniqueNodeNameStrategy(UniqFieldNameStrategy.Skip);
            record.AddDirectField(new DataField { Name = "NAME", Value = "Other" });
            // Skip keeps the first value and discards the repeat.
            Assert.Equal("Acme", record.Flatten(false).Item1.Single().Single(f => f.Key.Name == "Account.Name").Value);
        }

        [Fact]
        public void CsvReaderReadsQuotedValuesAndRefusesRaggedRows()
        {
            // This covers doubled quotes inside a quoted field, a comma inside quotes, an empty
            // unquoted last field, and a newline inside quotes. It ends with a blank line that
            // yields no row.
            var csv = "\"Id\",\"Name\",\"Note\"\n\"1\",\"Acme, \"\"Inc\"\"\",\n\"2\",\"Two\nlines\",x\n\n";
            using (var reader = new CsvReader(new StringReader(csv)))
            {
                // The embedded newline comes back as Environment.NewLine.
                Assert.Equal(new[] { new[] { "Id", "Name", "Note" }, new[] { "1", "Acme, \"Inc\"", "" }, new[] { "2", "Two" + Environment.NewLine + "lines", "x" } }, reader.ReadRows());
            }
            using (var reader = new CsvReader(new StringReader("\"a\",\"b\"\n\"1\"\n")))
            {
                reader.ReadRow();
                // A row with fewer fields than the header is refused.
                Assert.Throws<InvalidDataException>(() => reader.ReadRow());
            }
            // Text right after a closing quote is a parse error.
            Assert.Throws<ParserException>(() => new CsvReader(new StringReader("\"a\"b\n")).ReadRow());
        }
    }
}
