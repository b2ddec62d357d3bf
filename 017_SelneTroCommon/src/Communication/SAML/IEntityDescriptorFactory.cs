/*
 * Creates entity descriptors from a parsed XML element, from raw XML text or with no input.
 * CreateSpEntityDescriptor builds one from an entity ID, consumer base URI, certificate and
 * requested attributes.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace SelneTro.Common.Communication.SAML
{
    public interface IEntityDescriptorFactory
    {
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes",
            MessageId = "System.Xml.XmlNode", Justification = "3rd party library is using XMLElement")]
        IEntityDescriptor Create(XmlElement samlMetadataXmlDocument, bool singleLogout = false);
        /// <summary>
        /// In each overload that takes it, singleLogout defaults to false.
        /// </summary>
        IEntityDescriptor Create(string rawSamlMetadataXml, bool singleLogout = false);
        IEntityDescriptor Create();

        IEntityDescriptor CreateSpEntityDescriptor(string entityId, string consumerBaseUri,
            X509Certificate2 x509Certificate, IEnumerable<RequestedAttribute> requestedAttributes, bool singleLogout = false);
    }
}
