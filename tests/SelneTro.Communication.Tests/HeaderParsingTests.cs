using SelneTro.Communication.Communication.Header;
using Xunit;

namespace SelneTro.Communication.Tests
{
    public class HeaderParsingTests
    {
        /// <summary>
        /// This is resolved once per process from the shared lazy container.
        /// </summary>
        private static readonly IHttpHeaderParser Parser = Autofac.ResolutionExtensions.Resolve<IHttpHeaderParser>(TestHost.Container);

        [Fact]
        public void HeadersParseWithFoldedLines()
        {
            var headers = Parser.Parse("Host: example\r\nX-Long: a\r\n b\r\nAccept: */*");
            Assert.Equal(3, headers.Count);
            // The value keeps the space after the colon.
            Assert.Equal(" example", headers["Host"]);
            // A folded continuation line stays in the value, with its CRLF and leading space.
            Assert.Equal(" a\r\n b", headers["X-Long"]);
            // With strictCrlf off, a bare LF also ends a line.
            Assert.Equal(2, Parser.Parse("A: 1\nB: 2", strictCrlf: false).Count);
            // Whitespace-only input gives an empty result, not an exception.
            Assert.Equal(0, Parser.Parse("  ").Count);
        }

        [Fact]
        public void MalformedHeadersAreRefused()
        {
            Assert.Throws<HttpHeaderParserException>(() => Parser.Parse("NoColon"));
            // Names are compared without case, so "A" and "a" count as a duplicate.
            Assert.Throws<HttpHeaderParserException>(() => Parser.Parse("A: 1\r\na: 2"));
            Assert.Throws<HttpHeaderParserException>(() => Parser.Parse("Bad Name: 1"));
            // A non-ASCII character in a value is refused.
            Assert.Throws<HttpHeaderParserException>(() => Parser.Parse("A: \u00e9"));
        }

        [Fact]
        public void TypedHeadersFollowTheirValues()
        {
            var headers = new HttpResponseHeaders { ["Age"] = "30", ["X-Forwarded-Host"] = "a.com,b.com", ["Cache-Control"] = "no-store", ["Set-Cookie"] = "s=1" };
            Assert.Equal(30, headers.Age.Value.TotalSeconds);
            // Only the first host of a list is kept, and the dropped rest is reported in exactly
            // one debug message.
            Assert.Equal("a.com", headers["X-Forwarded-Host"]);
            Assert.Single(headers.DebugMessages);
            Assert.Equal("no-store", headers.CacheControl.Value);
            // Set-Cookie is not readable through the indexer; its values come through SetCookie.
            Assert.Null(headers["Set-Cookie"]);
            Assert.Equal(new[] { "s=1" }, headers.SetCookie);
            // Setting Date parses at once, so a bad value throws in the setter.
            Assert.Throws<HttpHeaderParserException>(() => headers["Date"] = "not a date");
        }

        [Fact]
        public void DateHeaderParsesUnderACultureWithAnotherCalendar()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // th-TH uses the Thai Buddhist calendar, whose year number is 543 higher. A
            // culture-dependent parse would then get the year wrong. The old culture is restored
            // in finally so later tests on this thread keep theirs.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
            try
            {
                var headers = new HttpResponseHeaders { ["Date"] = "Sun, 06 Nov 1994 08:49:37 GMT" };
                Assert.Equal(new System.DateTime(1994, 11, 6, 8, 49, 37, System.DateTimeKind.Utc), headers.Date);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RequestCookiesAreReadAndReplacedByTheirWholeName()
        {
            var headers = new HttpRequestHeaders { ["Cookie"] = "sid=1; id=2" };
            Assert.Equal("2", headers.Cookies["id"]);
            headers.Cookies["id"] = "3";
            // Only the cookie named exactly "id" changes, not "sid", and the order and separators
            // stay as they were.
            Assert.Equal("sid=1; id=3", headers["Cookie"]);
        }
    }
}
