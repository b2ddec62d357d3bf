using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Garvovex.Connectors.Parse;
using Garvovex.Connectors.Parse.CSV;
using Garvovex.Connectors.Parse.Data;
using Garvovex.Connectors.Parse.Streaming;
using Xunit;

namespace Garvovex.Connectors.Parse.Tests
{
    public class CsvTests
    {
        [Fact]
        public void ReaderSplitsOnSeparatorsOutsideQuotes()
        {
            var reader = new CsvReader(new StringReader("a;'b;c';'say ''hi''';\r\n'two\nlines';x\n\n"), ';', '\'');
            Assert.Equal(new[] { "a", "b;c", "say 'hi'", "" }, reader.ReadRow());
            Assert.Equal(new[] { "two\nlines", "x" }, reader.ReadRow());
            Assert.Empty(reader.ReadRow());
            Assert.Null(reader.ReadRow());
            Assert.Throws<ParserException>(() => new CsvReader(new StringReader("\"open,x"), ',', '"').ReadRow());
        }

        [Fact]
        public void StreamParserMapsColumnsByNameAndStopsAtEndMarker()
        {
            var table = new HierarchicalTableMetadata("t");
            table.Fields.Add(new HierarchicalFieldMetadata("value"));
            table.Fields.Add(new HierarchicalFieldMetadata("country"));
            var index = new Dictionary<string, int> { { "value", 0 }, { "country", 1 } };
            var parser = new CsvStreamParser(true, ",", "\"");
            var rows = parser.GetDataRows(new StringReader("country,time,value\nno,2020,\"5,3\"\n\nse,2020,9\n"), table, index).ToList();
            Assert.Equal(new[] { new[] { "5,3", "no" } }, rows);
            Assert.True(parser.EndMarkerSeen);

            var cut = new CsvStreamParser(true, ",", "\"");
            Assert.Single(cut.GetDataRows(new StringReader("country,value\nno,1\n"), table, index).ToList());
            Assert.False(cut.EndMarkerSeen);
        }

        [Fact]
        public void LimitedReaderThrowsPastItsLimit()
        {
            var limited = new LimitedStreamReader(new MemoryStream(Encoding.UTF8.GetBytes("a,b\n1,2\n3,4\n")), 6);
            var reader = new CsvReader(limited, ',', '"');
            Assert.Equal(new[] { "a", "b" }, reader.ReadRow());
            Assert.False(limited.IsLimitExceed);
            Assert.Throws<ParserException>(() => reader.ReadRows(2).ToList());
            Assert.True(limited.IsLimitExceed);
        }
    }
}
