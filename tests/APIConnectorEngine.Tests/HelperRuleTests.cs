/*
 * These self-contained xUnit facts pin helper behaviour: percent-encoding, JSON-to-XML naming,
 * culture-independent JSON and number parsing, localhost refusal, layered encryption, and chunked
 * table output. Two facts change the thread's current culture and restore it in a finally block.
 * The private Response stub gathers everything WebTableWriter writes into one StringBuilder, so
 * its output can be parsed back.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Linq;
using APIConnectorEngine.Dalnebex.Connector_Services;
using APIConnectorEngine.Dalnebex.WebServer;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth;
using APIConnectorInterfaces.Implementations;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorEngine.Dalnebex;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules;
using Xunit;

namespace APIConnectorEngine.Tests
{
    /// <summary>
    /// The rules the jobs rest on: URL encoding, JSON to XML, the localhost checks of parameter
    /// values and the encryption of stored values.
    /// </summary>
    public class HelperRuleTests
    {
        [Fact]
        public void UrlEncodingIsRfc3986()
        {
            // The unreserved characters ~ _ - . stay literal, a space becomes %20 rather than +,
            // and / ? = & are percent-encoded with uppercase hex.
            Assert.Equal("a%20b%2Fc%3Fd%3De%26f~_-.", Helpers.Web.UrlEncode("a b/c?d=e&f~_-."));
            // A null input yields an empty string instead of throwing.
            Assert.Equal("", Helpers.Web.UrlEncode(null));
            // A leading "?" is accepted, and %20 decodes back to a space.
            Assert.Equal("x y", Helpers.Web.ParseQueryString("?q=x%20y&r=1")["q"]);
        }

        [Fact]
        public void JsonKeysBecomeXmlNames()
        {
            // Keys that are not valid XML names are rewritten. ".tag" loses its dot, "2nd" gains a
            // leading underscore because a name cannot start with a digit, and "a b" becomes
            // "a_b". The array [1,2] becomes two repeated c elements.
            var doc = Helpers.Json.JsonToXml("{\".tag\":\"file\",\"2nd\":1,\"a b\":{\"c\":[1,2]}}", "DATA");
            Assert.Equal("file", doc.SelectSingleNode("DATA/tag").InnerText);
            Assert.Equal("1", doc.SelectSingleNode("DATA/_2nd").InnerText);
            Assert.Equal(2, doc.SelectNodes("DATA/a_b/c").Count);

            var v2 = Helpers.Json.JsonToXmlV2("{\"a b\":1}", "DATA");
            // The V2 naming can be reversed: RemoveAnyXmlSpecificNaming recovers the original key
            // "a b" exactly.
            Assert.Equal("a b", Helpers.Json.RemoveAnyXmlSpecificNaming(v2.DocumentElement.FirstChild.Name));
            // Truncated JSON makes ValidateJson throw Json.NET's reader exception rather than
            // return quietly.
            Assert.Throws<Newtonsoft.Json.JsonReaderException>(() => Helpers.Json.ValidateJson("{\"a\":"));
        }

        [Fact]
        public void JsonParamsGiveValidJsonWhateverTheValueAndCulture()
        {
            var before = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes 1.5 as "1,5", so any culture-sensitive formatting of the double would
            // produce invalid JSON here.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var text = JsonParameterHelper.Get(new IJsonParam[] { new JsonParam("s", "say \"hi\"\\\n"), new JsonParam("b", true), new JsonParam("d", 1.5) });
                // The newline inside the string value must come out escaped, never as a raw line
                // break.
                Assert.DoesNotContain("\n", text);
                var json = Newtonsoft.Json.Linq.JObject.Parse(text);
                // The quote, backslash and newline all come back unchanged once the text is
                // parsed.
                Assert.Equal("say \"hi\"\\\n", (string)json["s"]);
                Assert.True((bool)json["b"]);
                Assert.Equal(1.5, (double)json["d"]);
            }
            finally
            {
                // Restoring the culture in finally keeps a failed assertion from leaking de-DE
                // into later tests on this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void LocalhostUrlsAreRefusedAndOtherValuesPass()
        {
            var rule = new BlockLocalhostUrlValidationRule();
            // Each string is a loopback or unspecified form: a hostname, IPv4 with a port,
            // bracketed IPv6 ::1, IPv4-mapped IPv6, and 0.0.0.0.
            foreach (var url in new[] { "http://localhost/x", "https://127.0.0.1:8443/", "http://[::1]/", "http://[::ffff:127.0.0.1]/", "http://0.0.0.0/" })
            {
                Assert.Throws<APIConnectorInvalidParameterException>(() => rule.Run("url", url, "Url"));
            }
            // A non-loopback address passes, and so does a value that is no URL at all.
            rule.Run("url", "http://203.0.113.5/file", "Url");
            rule.Run("fileId", "1AbCdEf", "File ID");
            // Built with true, this rule lets an ftp URL to localhost pass.
            new BlockHttpLocalhostUrlValidationRule(true).Run("path", "ftp://localhost/", "Path");
            // Built with false, the rule lets localhost pass.
            new BlockLocalhostUrlValidationRule(false).Run("url", "http://localhost/", "Url");
        }

        [Fact]
        public void EncryptedValuesRoundTripAndOlderValuesStillDecrypt()
        {
            var older = new AesEncryption("old:older-key-text");
            var newer = new AesGcmEncryption("new:newer-key-text");
            var upgrading = new UpgradingEncryptor(older, newer);

            // The upgrading encryptor writes with the newer one and still reads values the older
            // one produced.
            var stored = upgrading.Encrypt("refresh-token");
            Assert.StartsWith("new:", stored);
            Assert.Equal("refresh-token", upgrading.Decrypt(stored));
            Assert.Equal("refresh-token", upgrading.Decrypt(older.Encrypt("refresh-token")));
            // Two encryptions of the same text differ, so stored values can't be compared for
            // equality.
            Assert.NotEqual(older.Encrypt("x"), older.Encrypt("x"));
            // The same key text under another prefix can't decrypt the value and throws
            // QwcException.
            Assert.Throws<QwcException>(() => new AesEncryption("other:older-key-text").Decrypt(older.Encrypt("x")));
        }

        [Fact]
        public void TableChunksAreWrittenAsValidJsonAndXml()
        {
            var rows = new DataTable();
            rows.Columns.Add("first name");
            rows.Rows.Add("Ann");
            // Clone copies the column but no rows, which gives an empty chunk with the same
            // schema.
            var empty = rows.Clone();

            var json = new Response();
            var writer = new WebTableWriter("c", "t", json, eResponseFormat.JSON, new NullLogger(), null);
            // Empty chunks come first and between the full ones. The output must still parse as
            // one array of exactly two rows, with no stray separators.
            foreach (var chunk in new[] { empty, rows, empty, rows }) writer.WriteTable(chunk);
            // Finish writes the closing part; without it the text is not complete JSON.
            writer.Finish();
            Assert.Equal(2, Newtonsoft.Json.Linq.JArray.Parse(json.Text.ToString()).Count);

            var xml = new Response();
            writer = new WebTableWriter("c", "t", xml, eResponseFormat.XML, new NullLogger(), null);
            writer.WriteTable(rows);
            writer.Finish();
            // "first name" is not a valid XML name, so it is encoded when written, and DecodeName
            // recovers it.
            Assert.Equal("first name", System.Xml.XmlConvert.DecodeName(XDocument.Parse(xml.Text.ToString()).Root.Element("row").Elements().Single().Name.LocalName));
        }

        [Fact]
        public void JsonWithoutTableAndTokenReplyWithExtExpiresInAreRead()
        {
            // JSON with no table in it gives an empty DataTable, not an exception.
            Assert.Equal(0, DataHelper.CreateDataHelperForTest().ConvertJsonToDataTable("{}", null).Rows.Count);
            // ext_expires_in is dropped while access_token and expires_in are kept and joined with
            // "&".
            Assert.Equal("access_token=abc&expires_in=3600",
                OAuthFlowHelper.ParseOAuth2AccessToken(new[] { "access_token=abc", "expires_in=3600", "ext_expires_in=3600" }, _ => { }));
        }

        [Fact]
        public void DoubleParameterIsReadWithAPointWhateverTheCulture()
        {
            var culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ",";
            // With a comma for decimals and a point for grouping, a culture-sensitive parse of
            // "1.5" would treat the point as a group separator.
            culture.NumberFormat.NumberGroupSeparator = ".";
            var before = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            try
            {
                // CurrentValueAsDouble must still read 1.5 under that culture.
                Assert.Equal(1.5, new APIConnectorInterfaces.Tables_and_Data.Parameters.ParameterSimple("rate") { CurrentValue = "1.5" }.CurrentValueAsDouble());
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = before;
            }
        }

        /// <summary>
        /// A response sink for WebTableWriter. Strings and UTF-8-decoded bytes both append to Text,
        /// and every other member is inert.
        /// </summary>
        private class Response : IWebRequestAndResponse
        {
            public readonly StringBuilder Text = new StringBuilder();
            public void WriteString(string data) => Text.Append(data);
            public void WriteData(byte[] data) => Text.Append(Encoding.UTF8.GetString(data));
            public Stream GetResponseStream => null;
            public void FlushAndCloseOutputStream() { }
            public void AddCustomResponseHeader(string name, string val) { }
            public string ContentType { get; set; }
            public int StatusCode { get; set; }
            public string Query => "";
            public string UserHostAddress => "127.0.0.1";
            public string Url => "";
            public string UserAgent => "";
            public int WriteCount => 0;
        }
    }
}
