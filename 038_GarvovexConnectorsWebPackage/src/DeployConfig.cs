/*
 * Builds a DeployConfig from an XML file by reading each setting with an XPath under the
 * DeployConfig root element. A missing element leaves a string setting null. A boolean setting is
 * true only when the element text is exactly "true". Proxy details are read only when UseProxy is
 * true. Proxy and ProxyPasswordClass carry XmlText and XmlAttribute markers, but Read fills them
 * by hand from the document.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;

namespace Garvovex.Connectors.WebPackage
{
    public class DeployConfig
    {
        public string LoadPath;

        public string LoggingLevel;
        public bool LogAPICalls;
        public Proxy Proxy { get; set; }
        public string FeatureFlags { get; set; }
        public string ProductVariantName { get; set; }
        public bool AllowReferenceConnector { get; set; }

        public static DeployConfig Read(string path)
        {
            // A missing file fails with FileNotFoundException before any parsing, so callers never
            // receive a partly filled config for an absent path.
            if (!File.Exists(path))
                throw new FileNotFoundException($"DeployConfig could not find {path}.");

            var config = new DeployConfig();
            var doc = Xml.CreateSafeXmlDocument();
            doc.Load(path);

            Func<string, string> readValue =( (xPath) =>
            {
                // The null-conditional returns null for an absent node rather than throwing, so
                // every setting is optional in the file.
                return doc.SelectSingleNode(xPath)?.InnerText;
            });
            config.LoggingLevel = readValue("DeployConfig/LoggingLevel");
            // The comparison is exact and case-sensitive, so "True", "1" or an absent element all
            // give false.
            config.LogAPICalls = readValue("DeployConfig/LogAPICalls") == "true";
            config.Proxy = new Proxy();
            config.Proxy.UseProxy = readValue("DeployConfig/Proxy/UseProxy") == "true";
            // When the proxy is off, the address, domain and user stay null. ProxyPassword keeps
            // the empty instance made by its field initializer.
            if (config.Proxy.UseProxy)
            {
                config.Proxy.ProxyAddress = readValue("DeployConfig/Proxy/ProxyAddress");
                config.Proxy.ProxyDomain = readValue("DeployConfig/Proxy/ProxyDomain");
                config.Proxy.ProxyUsername = readValue("DeployConfig/Proxy/ProxyUsername");
                config.Proxy.ProxyPassword = new Proxy.ProxyPasswordClass();
                config.Proxy.ProxyPassword.Value = readValue("DeployConfig/Proxy/ProxyPassword");
                // The password text is stored exactly as read. IsEncrypted only records whether
                // the encrypted attribute is literally "true".
                config.Proxy.ProxyPassword.IsEncrypted =
                    doc.SelectSingleNode("DeployConfig/Proxy/ProxyPassword/@encrypted")?.Value == "true";
            }

            config.ProductVariantName = readValue("DeployConfig/ProductVariantName");
            config.FeatureFlags = readValue("DeployConfig/FeatureFlags");
            config.AllowReferenceConnector = readValue("DeployConfig/AllowReferenceConnector") == "true";

            return config;
        }

       

    }
    
    public class Proxy
    {
        public bool UseProxy;
        public string ProxyAddress;
        public string ProxyUsername;
        public string ProxyDomain;

        /// <summary>
        /// The initializer means a new Proxy never has a null ProxyPassword.
        /// </summary>
        public ProxyPasswordClass ProxyPassword = new ProxyPasswordClass();
        public class ProxyPasswordClass
        {
            [XmlText]
            public string Value;
            [XmlAttribute("encrypted")]
            public bool IsEncrypted;
        }
    }
}
