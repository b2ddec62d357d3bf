using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using static APIConnectorInterfaces.Helpers;
using System.Xml;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// XML Document that can handle bad syntax - don't use it unless you absolutely have to - it can produce unexpected results.
    /// </summary>
    /// <remarks>
    /// XML is not a great format to use to exchange this kind of data, this is only here to avert a disaster.
    /// </remarks>
    public class XmlDocumentEx : XmlDocument
    {
        /// <summary>
        /// Null when built with the parameterless constructor; the warning on retry is then
        /// skipped.
        /// </summary>
        private readonly IQwcLogger? _logger;

        internal XmlDocumentEx(IQwcLogger logger)
        {
            _logger = logger;
        }

        internal XmlDocumentEx()
        {
        }

        /// <summary>
        /// Loads the XML into the underlying document, removes the BOM and attempts to sanitises and retry if it fails to load, which produces unexpected results.
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="additionalLogInfo"></param>
        public void SanitiseAndLoad(string xml, AdditionalInfo additionalLogInfo = null)
        {
            try
            {
                // The BOM is stripped inside the try, so the sanitised retry also gets BOM-free
                // text.
                xml = xml.RemoveBom();
                LoadXml(xml);
            }
            catch (XmlException ex)
            {
                // Only XmlException triggers the retry; an exception from the second LoadXml
                // propagates to the caller.
                _logger?.Warn(this, ex, "Error loading XML, will attempt to sanitise and retry (" + ex.Message + ")", additionalLogInfo);
                string sanitized = XmlSanitiser.SanitizeForXmlDocument(xml);
                LoadXml(sanitized);
            }
        }
    }
}
