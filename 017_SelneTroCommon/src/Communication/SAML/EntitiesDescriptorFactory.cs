/*
 * Creates entities descriptor wrappers, either from a metadata XML element or empty, through the
 * EntitiesDescriptor constructors.
 */
namespace SelneTro.Common.Communication.SAML
{
    using System.Xml;

    public class EntitiesDescriptorFactory : IEntitiesDescriptorFactory
    {
        public IEntitiesDescriptor Create(XmlElement samlMetadataXmlDocument)
        {
            return new EntitiesDescriptor(samlMetadataXmlDocument);
        }

        public IEntitiesDescriptor Create()
        {
            return new EntitiesDescriptor();
        }
    }
}
