/*
 * Converts between LINQ to XML and the XmlDocument DOM, and pretty-prints XML text. Each
 * conversion goes through a serialized form: ToXmlElement parses the element's string again, and
 * ToXDocument reads the node's subtree through an XPath navigator.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace SelneTro.Logging.Utility
{
    public static class XmlLinqConversionExtensions
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "System.Xml.XmlNode")]
        public static XmlElement ToXmlElement(this XElement xelement)
        {
            if (xelement == null)
            {
                throw new ArgumentNullException("xelement");
            }

            // The returned element belongs to this new document, not to any document the XElement
            // came from.
            var document = new XmlDocument();
            document.LoadXml(xelement.ToString());
            return document.DocumentElement;
        }

        public static XDocument ToXDocument(this XNode xelement)
        {
            return XDocument.Load(xelement.CreateNavigator().ReadSubtree());
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "If fixed, code analysis complains about MemoryStream not being disposed. This seems to work as it is.")]
        public static string FormatXml(string unformattedXml, bool omitXmlHeader)
        {
            if (unformattedXml == null)
            {
                throw new ArgumentNullException("unformattedXml");
            }

            // Any failure, such as text that is not well-formed XML, is caught below, and the
            // input string is then returned unchanged.
            try
            {
                var document = new XmlDocument();
                document.LoadXml(unformattedXml);

                // Indents with tabs, replaces newlines with Environment.NewLine and writes UTF-8
                // without a byte order mark, so the decoded string does not begin with one.
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    IndentChars = "\t",
                    NewLineChars = Environment.NewLine,
                    NewLineHandling = NewLineHandling.Replace,
                    OmitXmlDeclaration = omitXmlHeader,
                    Encoding = new UTF8Encoding(false)
                };

                using (var stream = new MemoryStream())
                {
                    using (var writer = XmlWriter.Create(stream, settings))
                    {
                        document.Save(writer);
                        return Encoding.UTF8.GetString(stream.ToArray());
                    }
                }
            }
            catch (Exception)
            {
                return unformattedXml;
            }
        }
    }
}
