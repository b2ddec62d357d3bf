/*
 * Checks a SAML metadata XML element and returns whether it is valid. The attribute stops the
 * analyzer from flagging the XmlElement parameter.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace SelneTro.Common.Communication.SAML
{
    public interface IEntitiesDescriptor
    {
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes",
            MessageId = "System.Xml.XmlNode",
            Justification = "3rd party library is using XMLElement")]
        bool IsValid(XmlElement samlMetadataXmlDocument);
    }
}
