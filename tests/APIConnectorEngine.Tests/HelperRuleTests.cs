using System;
using System.Linq;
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
            Assert.Equal("a%20b%2Fc%3Fd%3De%26f~_-.", Helpers.Web.UrlEncode("a b/c?d=e&f~_-."));
            Assert.Equal("", Helpers.Web.UrlEncode(null));
            Assert.Equal("x y", Helpers.Web.ParseQueryString("?q=x%20y&r=1")["q"]);
        }

        [Fact]
        public void JsonKeysBecomeXmlNames()
        {
            var doc = Helpers.Json.JsonToXml("{\".tag\":\"file\",\"2nd\":1,\"a b\":{\"c\":[1,2]}}", "DATA");
            Assert.Equal("file", doc.SelectSingleNode("DATA/tag").InnerText);
            Assert.Equal("1", doc.SelectSingleNode("DATA/_2nd").InnerText);
            Assert.Equal(2, doc.SelectNodes("DATA/a_b/c").Count);

            var v2 = Helpers.Json.JsonToXmlV2("{\"a b\":1}", "DATA");
            Assert.Equal("a b", Helpers.Json.RemoveAnyXmlSpecificNaming(v2.DocumentElement.FirstChild.Name));
            Assert.Throws<Newtonsoft.Json.JsonReaderException>(() => Helpers.Json.ValidateJson("{\"a\":"));
        }

        [Fact]
        public void LocalhostUrlsAreRefusedAndOtherValuesPass()
        {
            var rule = new BlockLocalhostUrlValidationRule();
            foreach (var url in new[] { "http://localhost/x", "https://127.0.0.1:8443/", "http://[::1]/", "http://[::ffff:127.0.0.1]/", "http://0.0.0.0/" })
            {
                Assert.Throws<APIConnectorInvalidParameterException>(() => rule.Run("url", url, "Url"));
            }
            rule.Run("url", "http://203.0.113.5/file", "Url");
            rule.Run("fileId", "1AbCdEf", "File ID");
            new BlockHttpLocalhostUrlValidationRule(true).Run("path", "ftp://localhost/", "Path");
            new BlockLocalhostUrlValidationRule(false).Run("url", "http://localhost/", "Url");
        }

        [Fact]
        public void EncryptedValuesRoundTripAndOlderValuesStillDecrypt()
        {
            var older = new AesEncryption("old:older-key-text");
            var newer = new AesGcmEncryption("new:newer-key-text");
            var upgrading = new UpgradingEncryptor(older, newer);

            var stored = upgrading.Encrypt("refresh-token");
            Assert.StartsWith("new:", stored);
            Assert.Equal("refresh-token", upgrading.Decrypt(stored));
            Assert.Equal("refresh-token", upgrading.Decrypt(older.Encrypt("refresh-token")));
            Assert.NotEqual(older.Encrypt("x"), older.Encrypt("x"));
            Assert.Throws<QwcException>(() => new AesEncryption("other:older-key-text").Decrypt(older.Encrypt("x")));
        }
    }
}
