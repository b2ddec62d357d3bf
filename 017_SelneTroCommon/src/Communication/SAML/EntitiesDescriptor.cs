namespace SelneTro.Common.Communication.SAML
{
    using System.Xml;

    /// <summary>
    /// Wraps a SAML metadata EntitiesDescriptor.
    /// </summary>
    public class EntitiesDescriptor : IEntitiesDescriptor
    {
        private readonly ComponentSpace.SAML2.Metadata.EntitiesDescriptor _entitiesDescriptor;

        public EntitiesDescriptor(XmlElement samlMetadataXmlDocument)
        {
            _entitiesDescriptor = new ComponentSpace.SAML2.Metadata.EntitiesDescriptor(samlMetadataXmlDocument);
        }

        /// <summary>
        /// Starts with an empty descriptor rather than parsed metadata.
        /// </summary>
        public EntitiesDescriptor()
        {
            _entitiesDescriptor = new ComponentSpace.SAML2.Metadata.EntitiesDescriptor();
        }

        /// <summary>
        /// Static check on the given XML. It neither reads nor changes the wrapped descriptor, so
        /// every instance gives the same answer.
        /// </summary>
        public bool IsValid(XmlElement samlMetadataXmlDocument)
        {
            return ComponentSpace.SAML2.Metadata.EntitiesDescriptor.IsValid(samlMetadataXmlDocument);
        }
    }
}
