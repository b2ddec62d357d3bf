// Stand-in for ComponentSpace.SAML2 (not served): a metadata endpoint (binding and location).
using System.Xml;

namespace ComponentSpace.SAML2.Metadata
{
    public class EndpointType
    {
        public EndpointType()
        {
        }

        public EndpointType(XmlElement element)
        {
            Binding = MetadataXml.Attribute(element, "Binding");
            Location = MetadataXml.Attribute(element, "Location");
        }

        public string Binding { get; set; }

        public string Location { get; set; }

        public virtual XmlElement ToXml(XmlElement parent, string localName)
        {
            var element = MetadataXml.AddChild(parent, localName);
            MetadataXml.SetAttribute(element, "Binding", Binding);
            MetadataXml.SetAttribute(element, "Location", Location);
            return element;
        }
    }

    public class IndexedEndpointType : EndpointType
    {
        public IndexedEndpointType(int index, bool isDefault)
        {
            Index = index;
            IsDefault = isDefault;
        }

        public IndexedEndpointType(XmlElement element) : base(element)
        {
            Index = XmlConvert.ToInt32(element.GetAttribute("index"));
            IsDefault = element.HasAttribute("isDefault") && XmlConvert.ToBoolean(element.GetAttribute("isDefault"));
        }

        public int Index { get; set; }

        public bool IsDefault { get; set; }

        public override XmlElement ToXml(XmlElement parent, string localName)
        {
            var element = base.ToXml(parent, localName);
            element.SetAttribute("index", XmlConvert.ToString(Index));
            element.SetAttribute("isDefault", XmlConvert.ToString(IsDefault));
            return element;
        }
    }

    public class EntityIDType
    {
        public EntityIDType(string uri)
        {
            URI = uri;
        }

        public string URI { get; set; }

        public override string ToString()
        {
            return URI;
        }
    }

    public class RequestedAttribute
    {
        public string Name { get; set; }

        public string NameFormat { get; set; }

        public bool IsRequired { get; set; }
    }
}
