/*
 * Validates a SAML metadata XML document and returns whether it passed. Warnings and Errors return
 * schema exceptions as mutable lists.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;

namespace SelneTro.Common.Communication.SAML
{
    public interface ISamlValidator
    {
        [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes",
            MessageId = "System.Xml.XmlNode", Justification = "Used by the 3rd party library")]
        bool Validate(XmlDocument samlMetadataXmlDocument);
        List<XmlSchemaException> Warnings();
        List<XmlSchemaException> Errors();
    }
}
