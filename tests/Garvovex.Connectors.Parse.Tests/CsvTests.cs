using System.IO;
using System.Linq;
using System.Text;
using Garvovex.Connectors.Parse;
using Garvovex.Connectors.Parse.CSV;
using Garvovex.Connectors.Parse.Streaming;
using Xunit;

namespace Garvovex.Connectors.Parse.Tests
{
    public class CsvTests
    {
        [Fact]
        public void ReaderSplitsOnSeparatorsOutsideQuotes()
        {
            // The quote character here is the apostrophe. A doubled apostrophe inside quotes
            // stands for one, a quoted newline stays in the value, and a separator before the line
            // end adds an empty last field.
            var reader = new CsvReader(new StringReader("a;'b;c';'say ''hi''';\r\n'two\nlines';x\n\n"), ';', '\'');
            Assert.Equal(new[] { "a", "b;c", "say 'hi'", "" }, reader.ReadRow());
            Assert.Equal(new[] { "two\nlines", "x" }, reader.ReadRow());
            // A blank line gives an empty row; only the end of input gives null.
            Assert.Empty(reader.ReadRow());
            Assert.Null(reader.ReadRow());
            // An unclosed quote at the end of input throws rather than returning a partial value.
            Assert.Throws<ParserException>(() => new CsvReader(new StringReader("\"open,x"), ',', '"').ReadRow());
        }

        [Fact]
        public void LimitedReaderThrowsPastItsLimit()
        {
            // With a limit of 6, the 4-byte line "a,b\n" fits, but the second line ends at byte 8
            // and crosses it.
            var limited = new LimitedStreamReader(new MemoryStream(Encoding.UTF8.GetBytes("a,b\n1,2\n3,4\n")), 6);
            var reader = new CsvReader(limited, ',', '"');
            Assert.Equal(new[] { "a", "b" }, reader.ReadRow());
            Assert.False(limited.IsLimitExceed);
            // Going past the limit shows up as ParserException from the CSV reader, and only then
            // is IsLimitExceed set.
            Assert.Throws<ParserException>(() => reader.ReadRows(2).ToList());
            Assert.True(limited.IsLimitExceed);
        }
    }
}
