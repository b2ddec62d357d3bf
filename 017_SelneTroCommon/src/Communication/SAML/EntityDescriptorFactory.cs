/*
 * Builds entity descriptor wrappers from parsed XML, from raw metadata text, or from scratch for a
 * service provider. Raw text is parsed and routed by its root element. An aggregate of entities
 * must contain exactly one identity provider role, a single entity goes to the XML overload, and
 * anything else gives null. The service provider path assembles library metadata objects through
 * the private helpers (role, then key descriptor, then key info). It hands the finished library
 * descriptor to the wrapper, which reads certificates and locations back out of it.
 */
namespace SelneTro.Common.Communication.SAML
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography.Xml;
    using System.Xml;

    using ComponentSpace.SAML2;
    using ComponentSpace.SAML2.Metadata;

    public class EntityDescriptorFactory : IEntityDescriptorFactory
    {
        public IEntityDescriptor Create(
            XmlElement samlMetadataXmlDocument,
            bool singleLogout = false)
        {
            return new EntityDescriptor(samlMetadataXmlDocument, singleLogout);
        }

        public IEntityDescriptor Create()
        {
            return new EntityDescriptor();
        }

        /// <summary>
        /// Parse errors from LoadXml propagate as exceptions. A null result means well-formed XML
        /// that is neither a valid aggregate with one identity provider role nor a valid single
        /// entity.
        /// </summary>
        public IEntityDescriptor Create(string rawSamlMetadataXml, bool singleLogout = false)
        {
            // Whitespace is kept as written, which signature checks over the metadata depend on.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(rawSamlMetadataXml);

            var element = doc.DocumentElement;

            if (ComponentSpace.SAML2.Metadata.EntitiesDescriptor.IsValid(element))
            {
                var entitiesDescriptor = new ComponentSpace.SAML2.Metadata.EntitiesDescriptor(element);
                var descriptors = entitiesDescriptor.EntityDescriptors;
                var idpssoDescriptorAmount = 0;
                EntityIDType entityId = null;
                // Counts identity provider roles over all entities and remembers the id of the
                // last entity that had any. Example: one identity provider entity plus three
                // service provider entities gives a count of 1 and that entity's id. Two identity
                // provider entities, or one entity with two such roles, gives a count of 2.
                foreach (var descriptor in descriptors)
                {
                    if (descriptor.IDPSSODescriptors.Count > 0)
                    {
                        idpssoDescriptorAmount += descriptor.IDPSSODescriptors.Count;
                        entityId = descriptor.EntityID;
                    }
                }
                // More than one candidate is rejected rather than one being chosen.
                if (idpssoDescriptorAmount > 1)
                {
                    throw new MultipleIdpSsoDescriptorException();
                }
                // With zero roles, as in an aggregate of service providers only, control falls
                // through to the null return.
                if (idpssoDescriptorAmount == 1)
                {
                    // Looks the entity up again by id in the aggregate and wraps the library
                    // object through the wrapper's object constructor.
                    var entityDescriptor = entitiesDescriptor.GetEntityDescriptor(entityId.ToString());
                    return new Common.Communication.SAML.EntityDescriptor(
                        entityDescriptor,
                        singleLogout);
                }
            }
            else if (ComponentSpace.SAML2.Metadata.EntityDescriptor.IsValid(element))
            {
                return Create(element, singleLogout);
            }

            return null;
        }

        /// <summary>
        /// Because the key descriptor built below carries no use attribute, the wrapper puts the
        /// certificate into both its signing and encryption lists. Its locations come from the
        /// assertion consumer services and, when requested, the logout services built below.
        /// </summary>
        public IEntityDescriptor CreateSpEntityDescriptor(
            string entityId,
            string consumerBaseUri,
            X509Certificate2 x509Certificate,
            IEnumerable<RequestedAttribute> requestedAttributes,
            bool singleLogout = false)
        {
            return new EntityDescriptor(
                new ComponentSpace.SAML2.Metadata.EntityDescriptor { EntityID = new EntityIDType(entityId), SPSSODescriptors = { CreateSPSSODescriptor(
                        consumerBaseUri,
                        x509Certificate,
                        entityId,
                        requestedAttributes,
                        singleLogout) } }, singleLogout);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "requestedAttributes", Justification = "it will be used in future")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "attributeServiceName", Justification = "it will be used in future")]
        private static SPSSODescriptor CreateSPSSODescriptor(
            string consumerBaseUri,
            X509Certificate2 x509Certificate,
            string attributeServiceName,
            IEnumerable<RequestedAttribute> requestedAttributes,
            bool singleLogout)
        {
            // Declares SAML 2.0 protocol support and one key descriptor for the given certificate.
            var spssoDescriptor = new SPSSODescriptor { ProtocolSupportEnumeration = "urn:oasis:names:tc:SAML:2.0:protocol" };
            spssoDescriptor.KeyDescriptors.Add(CreateKeyDescriptor(x509Certificate));

            // Both assertion consumer services share one location, the base followed by
            // "/samlauthn/". A base of "app" gives "app/samlauthn/", and a base ending in a slash
            // gives a double slash. Their indices are 1 and 2 from SamlConstants.
            var httpRedirectConsumerService 
                = new IndexedEndpointType(SamlConstants.SSO_HTTP_REDIRECT_ASSERTION_CONSUMER_INDEX, false)
                  {
                      Binding = "urn:oasis:names:tc:SAML:2.0:bindings:HTTP-Redirect",
                      Location = string.Format(CultureInfo.InvariantCulture, "{0}/{1}/", consumerBaseUri, "samlauthn")
                  };
            spssoDescriptor.AssertionConsumerServices.Add(httpRedirectConsumerService);

            var httpPostConsumerService 
                = new IndexedEndpointType(SamlConstants.SSO_HTTP_POST_ASSERTION_CONSUMER_INDEX, true)
                  {
                      Binding = "urn:oasis:names:tc:SAML:2.0:bindings:HTTP-POST", 
                      Location = string.Format(CultureInfo.InvariantCulture, "{0}/{1}/", consumerBaseUri, "samlauthn")
                  };
            spssoDescriptor.AssertionConsumerServices.Add(httpPostConsumerService);

            // Logout services exist only when requested, one per binding, both at the base
            // followed by "/samlauthn/slo/".
            if (singleLogout)
            {
                var httpRedirectLogoutService = new EndpointType
                                                {
                                                    Binding = "urn:oasis:names:tc:SAML:2.0:bindings:HTTP-Redirect",
                                                    Location =
                                                        string.Format(
                                                            CultureInfo.InvariantCulture,
                                                            "{0}/{1}/",
                                                            consumerBaseUri,
                                                            "samlauthn/slo")
                                                };
                spssoDescriptor.SingleLogoutServices.Add(httpRedirectLogoutService);
                var httpPostLogoutService = new EndpointType
                                            {
                                                Binding = "urn:oasis:names:tc:SAML:2.0:bindings:HTTP-POST",
                                                Location =
                                                    string.Format(
                                                        CultureInfo.InvariantCulture,
                                                        "{0}/{1}/",
                                                        consumerBaseUri,
                                                        "samlauthn/slo")
                                            };
                spssoDescriptor.SingleLogoutServices.Add(httpPostLogoutService);
            }

            // Requests transient name identifiers and declares that assertions must be signed and
            // that this provider signs its authentication requests.
            spssoDescriptor.NameIDFormats.Add("urn:oasis:names:tc:SAML:2.0:nameid-format:transient");
            spssoDescriptor.WantAssertionsSigned = true;
            spssoDescriptor.AuthnRequestsSigned = true;

            return spssoDescriptor;
        }

        private static IList<ComponentSpace.SAML2.Metadata.RequestedAttribute> GetRequestedAttributes(
            IEnumerable<RequestedAttribute> requestedAttributes)
        {
            return requestedAttributes.Select(attr => new ComponentSpace.SAML2.Metadata.RequestedAttribute
                                                       {
                                                           Name =
                                                               attr
                                                               .Name,
                                                           IsRequired =
                                                               attr
                                                               .IsRequired,
                                                           NameFormat
                                                               = "urn:oasis:names:tc:SAML:2.0:attrname-format:uri"
                                                       }).ToList();
        }

        /// <summary>
        /// Serializes the key info into the descriptor without setting a use, which the wrapper
        /// reads as valid for both signing and encryption.
        /// </summary>
        private static KeyDescriptor CreateKeyDescriptor(X509Certificate2 x509Certificate)
        {
            var keyDescriptor = new KeyDescriptor();
            var keyInfo = CreateKeyInfo(x509Certificate);
            keyDescriptor.KeyInfo = keyInfo.GetXml();
            return keyDescriptor;
        }

        /// <summary>
        /// Wraps the certificate in a single X509Data clause; CreateKeyDescriptor turns it into the
        /// KeyInfo element with GetXml.
        /// </summary>
        private static KeyInfo CreateKeyInfo(X509Certificate2 x509Certificate)
        {
            var keyInfoX509Data = new KeyInfoX509Data();
            keyInfoX509Data.AddCertificate(x509Certificate);

            var keyInfo = new KeyInfo();
            keyInfo.AddClause(keyInfoX509Data);

            return keyInfo;
        }
    }
}
