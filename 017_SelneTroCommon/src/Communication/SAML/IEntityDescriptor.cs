/*
 * Describes one SAML entity. It can validate a metadata XML element and render itself back to XML.
 * It exposes its entity ID, signing and encryption certificates, and the HTTP redirect, POST and
 * single-logout redirect locations.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace SelneTro.Common.Communication.SAML
{
    public interface IEntityDescriptor
    {
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes",
            MessageId = "System.Xml.XmlNode",
            Justification = "3rd party library is using XMLElement")]
        bool IsValid(XmlElement samlMetadataXmlDocument);
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes",
            MessageId = "System.Xml.XmlNode",
            Justification = "3rd party library is using XMLElement")]
        XmlElement ToXml();
        /// <summary>
        /// Signing and encryption certificates are kept as separate lists, so one entity can carry
        /// several of each.
        /// </summary>
        IList<X509Certificate2> SigningCertificates { get; }
        IList<X509Certificate2> EncryptionCertificates { get; }
        string EntityId { get; }
        string HttpRedirectLocation { get; }
        string HttpPostLocation { get; }
        string HttpRedirectLocationSingleLogout { get; }
    }
}
