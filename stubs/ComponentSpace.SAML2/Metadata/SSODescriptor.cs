// Stand-in for ComponentSpace.SAML2 (not served): the identity and service provider SSO descriptors.
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ComponentSpace.SAML2.Metadata
{
    public abstract class SSODescriptor
    {
        protected SSODescriptor()
        {
        }

        protected SSODescriptor(XmlElement element)
        {
            ProtocolSupportEnumeration = MetadataXml.Attribute(element, "protocolSupportEnumeration");
            KeyDescriptors.AddRange(MetadataXml.Children(element, "KeyDescriptor").Select(child => new KeyDescriptor(child)));
            SingleLogoutServices.AddRange(MetadataXml.Children(element, "SingleLogoutService").Select(child => new EndpointType(child)));
            NameIDFormats.AddRange(MetadataXml.Children(element, "NameIDFormat").Select(child => child.InnerText.Trim()));
        }

        public string ProtocolSupportEnumeration { get; set; }

        public List<KeyDescriptor> KeyDescriptors { get; } = new List<KeyDescriptor>();

        public List<EndpointType> SingleLogoutServices { get; } = new List<EndpointType>();

        public List<string> NameIDFormats { get; } = new List<string>();

        /// <summary>Writes the descriptor in the schema's element order: keys, logout services, name ID formats, then the role's own.</summary>
        public XmlElement ToXml(XmlElement parent, string localName)
        {
            var element = MetadataXml.AddChild(parent, localName);
            MetadataXml.SetAttribute(element, "protocolSupportEnumeration", ProtocolSupportEnumeration);
            KeyDescriptors.ForEach(key => key.ToXml(element));
            SingleLogoutServices.ForEach(service => service.ToXml(element, "SingleLogoutService"));
            NameIDFormats.ForEach(format => MetadataXml.AddChild(element, "NameIDFormat", format));
            WriteRole(element);
            return element;
        }

        protected abstract void WriteRole(XmlElement element);
    }

    public class IDPSSODescriptor : SSODescriptor
    {
        public IDPSSODescriptor()
        {
        }

        public IDPSSODescriptor(XmlElement element) : base(element)
        {
            SingleSignOnServices.AddRange(MetadataXml.Children(element, "SingleSignOnService").Select(child => new EndpointType(child)));
        }

        public List<EndpointType> SingleSignOnServices { get; } = new List<EndpointType>();

        protected override void WriteRole(XmlElement element)
        {
            SingleSignOnServices.ForEach(service => service.ToXml(element, "SingleSignOnService"));
        }
    }

    public class SPSSODescriptor : SSODescriptor
    {
        public SPSSODescriptor()
        {
        }

        public SPSSODescriptor(XmlElement element) : base(element)
        {
            AuthnRequestsSigned = element.GetAttribute("AuthnRequestsSigned") == "true";
            WantAssertionsSigned = element.GetAttribute("WantAssertionsSigned") == "true";
            AssertionConsumerServices.AddRange(MetadataXml.Children(element, "AssertionConsumerService").Select(child => new IndexedEndpointType(child)));
        }

        public bool AuthnRequestsSigned { get; set; }

        public bool WantAssertionsSigned { get; set; }

        public List<IndexedEndpointType> AssertionConsumerServices { get; } = new List<IndexedEndpointType>();

        protected override void WriteRole(XmlElement element)
        {
            element.SetAttribute("AuthnRequestsSigned", XmlConvert.ToString(AuthnRequestsSigned));
            element.SetAttribute("WantAssertionsSigned", XmlConvert.ToString(WantAssertionsSigned));
            AssertionConsumerServices.ForEach(service => service.ToXml(element, "AssertionConsumerService"));
        }
    }
}
