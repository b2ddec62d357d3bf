// Stand-in for ComponentSpace.SAML2 (not served): a metadata KeyDescriptor holding a ds:KeyInfo.
using System.Linq;
using System.Xml;

namespace ComponentSpace.SAML2.Metadata
{
    public class KeyDescriptor
    {
        public KeyDescriptor()
        {
        }

        public KeyDescriptor(XmlElement element)
        {
            Use = MetadataXml.Attribute(element, "use");
            KeyInfo = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(child => child.LocalName == "KeyInfo");
        }

        /// <summary>"signing", "encryption" or null for both.</summary>
        public string Use { get; set; }

        public XmlElement KeyInfo { get; set; }

        public XmlElement ToXml(XmlElement parent)
        {
            var element = MetadataXml.AddChild(parent, "KeyDescriptor");
            MetadataXml.SetAttribute(element, "use", Use);
            if (KeyInfo != null)
            {
                element.AppendChild(parent.OwnerDocument.ImportNode(KeyInfo, true));
            }
            return element;
        }
    }
}
