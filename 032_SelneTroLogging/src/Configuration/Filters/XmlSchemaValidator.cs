/*
 * Checks the loaded configuration element against an XSD held as an embedded resource string, and
 * records any failure on the shared LogConfiguration. It runs only while IsLocalConfigValid is
 * still true.
 */
using SelneTro.Logging.Configuration.Filters;
using SelneTro.Logging.Properties;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace SelneTro.Logging.Configuration.Filters
{
    public class XmlSchemaValidator : IXmlSchemaValidator
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void Process(LogConfiguration data)
        {
            if (!data.IsLocalConfigValid)
            {
                return;
            }
            if (data.ConfigurationElement == null)
            {
                // A valid flag with no element to check is treated as invalid, and no ErrorMessage
                // is set.
                data.IsLocalConfigValid = false;
                return;
            }
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                using (StringReader schemaReader = new StringReader(Resources.ConfigXmlSchema))
                {
                    settings.Schemas.Add(null, XmlReader.Create(schemaReader));
                }
                settings.ValidationType = ValidationType.Schema;
                // The element is serialized back to text because XmlReaderSettings validation
                // works through an XmlReader, not on an XElement.
                using (StringReader txtReader = new StringReader(data.ConfigurationElement.ToString()))
                {
                    XmlReader objXmlReader = XmlReader.Create(txtReader, settings);
                    // The empty loop only drives the reader to the end; with no validation handler
                    // set, schema errors surface as exceptions during Read.
                    while (objXmlReader.Read())
                    {
                    }
                }
            }
            catch (XmlSchemaValidationException ex)
            {
                data.IsLocalConfigValid = false;
                data.ErrorMessage = "The XML document does not conform to the XSD. " + ex.Message;
            }
        }
    }
}
