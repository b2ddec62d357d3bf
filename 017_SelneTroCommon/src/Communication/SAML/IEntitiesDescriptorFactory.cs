/*
 * Creates entities descriptors, either from a SAML metadata XML element or with no input. The
 * suppression attribute keeps the analyzer from flagging the XmlElement parameter.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace SelneTro.Common.Communication.SAML
{
    public interface IEntitiesDescriptorFactory
    {
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes",
            MessageId = "System.Xml.XmlNode", Justification = "3rd party library is using XMLElement")]
        IEntitiesDescriptor Create(XmlElement samlMetadataXmlDocument);

        IEntitiesDescriptor Create();
    }
}
