// Stand-in for ComponentSpace.SAML2 (not served): reading and writing metadata elements.
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ComponentSpace.SAML2.Metadata
{
    internal static class MetadataXml
    {
        public static bool Is(XmlElement element, string localName)
        {
            return element != null && element.LocalName == localName && element.NamespaceURI == SAML.MetadataNamespace;
        }

        public static IEnumerable<XmlElement> Children(XmlElement element, string localName)
        {
            return element.ChildNodes.OfType<XmlElement>().Where(child => Is(child, localName));
        }

        public static XmlElement Create(XmlDocument document, string localName)
        {
            return document.CreateElement(SAML.MetadataPrefix, localName, SAML.MetadataNamespace);
        }

        public static string Attribute(XmlElement element, string name)
        {
            return element.HasAttribute(name) ? element.GetAttribute(name) : null;
        }

        public static void SetAttribute(XmlElement element, string name, string value)
        {
            if (value != null)
            {
                element.SetAttribute(name, value);
            }
        }

        public static XmlElement AddChild(XmlElement parent, string localName, string text = null)
        {
            var child = Create(parent.OwnerDocument, localName);
            if (text != null)
            {
                child.InnerText = text;
            }
            parent.AppendChild(child);
            return child;
        }
    }
}
