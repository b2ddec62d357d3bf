// Stand-in for ComponentSpace.SAML2 (not served): a metadata EntityDescriptor and EntitiesDescriptor, read from and written to XML.
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ComponentSpace.SAML2.Metadata
{
    public class EntityDescriptor
    {
        public EntityDescriptor()
        {
        }

        public EntityDescriptor(XmlElement element)
        {
            EntityID = new EntityIDType(element.GetAttribute("entityID"));
            IDPSSODescriptors.AddRange(MetadataXml.Children(element, "IDPSSODescriptor").Select(child => new IDPSSODescriptor(child)));
            SPSSODescriptors.AddRange(MetadataXml.Children(element, "SPSSODescriptor").Select(child => new SPSSODescriptor(child)));
        }

        public EntityIDType EntityID { get; set; }

        public List<IDPSSODescriptor> IDPSSODescriptors { get; } = new List<IDPSSODescriptor>();

        public List<SPSSODescriptor> SPSSODescriptors { get; } = new List<SPSSODescriptor>();

        public static bool IsValid(XmlElement element)
        {
            return MetadataXml.Is(element, "EntityDescriptor");
        }

        public XmlElement ToXml()
        {
            var document = new XmlDocument();
            var element = MetadataXml.Create(document, "EntityDescriptor");
            document.AppendChild(element);
            element.SetAttribute("entityID", EntityID?.URI);
            IDPSSODescriptors.ForEach(descriptor => descriptor.ToXml(element, "IDPSSODescriptor"));
            SPSSODescriptors.ForEach(descriptor => descriptor.ToXml(element, "SPSSODescriptor"));
            return element;
        }
    }

    public class EntitiesDescriptor
    {
        public EntitiesDescriptor()
        {
        }

        /// <summary>Reads the entities of nested EntitiesDescriptor elements too.</summary>
        public EntitiesDescriptor(XmlElement element)
        {
            EntityDescriptors.AddRange(MetadataXml.Children(element, "EntityDescriptor").Select(child => new EntityDescriptor(child)));
            EntityDescriptors.AddRange(MetadataXml.Children(element, "EntitiesDescriptor").SelectMany(child => new EntitiesDescriptor(child).EntityDescriptors));
        }

        public List<EntityDescriptor> EntityDescriptors { get; } = new List<EntityDescriptor>();

        public static bool IsValid(XmlElement element)
        {
            return MetadataXml.Is(element, "EntitiesDescriptor");
        }

        public EntityDescriptor GetEntityDescriptor(string entityID)
        {
            return EntityDescriptors.FirstOrDefault(descriptor => descriptor.EntityID?.URI == entityID);
        }
    }
}
