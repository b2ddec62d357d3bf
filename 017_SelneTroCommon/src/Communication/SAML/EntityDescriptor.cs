/*
 * Wraps a ComponentSpace SAML metadata entity descriptor and, when it is built from metadata,
 * copies its certificates and endpoint locations into flat properties. Both metadata-based
 * constructors take the library object's entity id and then run SetupCertificates followed by
 * SetupLocations. These two fill the certificate lists and location properties once, and nothing
 * recomputes them later. The parameterless constructor leaves every property null and both lists
 * empty. IsValid and ToXml pass straight through to the library.
 */
namespace SelneTro.Common.Communication.SAML
{
    using ComponentSpace.SAML2;
    using ComponentSpace.SAML2.Metadata;

    using SelneTro.ExtendedFramework.Extensions;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography.Xml;
    using System.Xml;

    public class EntityDescriptor : IEntityDescriptor
    {
        /// <summary>
        /// Filled only by SetupCertificates with certificates whose key use is signing or
        /// unspecified. The property hands out this same list instance, so callers see it and can
        /// change it.
        /// </summary>
        private readonly IList<X509Certificate2> _signingCertificates = new List<X509Certificate2>();

        /// <summary>
        /// Same as the signing list but for key use encryption or unspecified, so a certificate
        /// with no use ends up in both lists.
        /// </summary>
        private readonly IList<X509Certificate2> _encryptionCertificates = new List<X509Certificate2>();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "System.Xml.XmlNode", Justification = "3rd party library is using XMLElement")]
        public EntityDescriptor(XmlElement samlMetadataXmlDocument, bool singleLogout = false)
        {
            _entityDescriptor = new ComponentSpace.SAML2.Metadata.EntityDescriptor(samlMetadataXmlDocument);
            EntityId = _entityDescriptor.EntityID.URI;
            SetupCertificates();
            SetupLocations(singleLogout);
        }

        public EntityDescriptor()
        {
            _entityDescriptor = new ComponentSpace.SAML2.Metadata.EntityDescriptor();
        }

        /// <summary>
        /// Used by the factory when the library object already exists, either picked out of an
        /// aggregate document or assembled for a service provider.
        /// </summary>
        public EntityDescriptor(ComponentSpace.SAML2.Metadata.EntityDescriptor entityDescriptor, bool singleLogout = false)
        {
            _entityDescriptor = entityDescriptor;
            EntityId = _entityDescriptor.EntityID.URI;
            SetupCertificates();
            SetupLocations(singleLogout);
        }

        /// <summary>
        /// Static check through the library; it does not depend on or change this instance.
        /// </summary>
        public bool IsValid(XmlElement samlMetadataXmlDocument)
        {
            return ComponentSpace.SAML2.Metadata.EntityDescriptor.IsValid(samlMetadataXmlDocument);
        }

        public XmlElement ToXml()
        {
            return _entityDescriptor.ToXml();
        }

        public IList<X509Certificate2> SigningCertificates
        {
            get
            {
                return _signingCertificates;
            }
        }

        public IList<X509Certificate2> EncryptionCertificates
        {
            get
            {
                return _encryptionCertificates;
            }
        }

        public string EntityId { get; private set; }

        /// <summary>
        /// Each location property holds the endpoint chosen by SetupLocations, or null when nothing
        /// matched or the single logout flag was off.
        /// </summary>
        public string HttpRedirectLocation { get; private set; }

        public string HttpPostLocation { get; private set; }

        public string HttpRedirectLocationSingleLogout { get; private set; }

        public string HttpPostLocationSingleLogout { get; private set; }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Will use it later on")]
        private readonly ComponentSpace.SAML2.Metadata.EntityDescriptor _entityDescriptor;

        private void SetupCertificates()
        {
            if (_entityDescriptor == null)
            {
                return;
            }

            // Parses the key descriptor's KeyInfo XML and walks only its X509Data clauses. Each
            // certificate is sorted by key use, compared case-insensitively: no use goes to both
            // lists, "signing" or "encryption" goes to one list, and any other value is dropped. A
            // certificate appearing in several key descriptors is added once per appearance.
            Action<KeyDescriptor> certCreatorAction = keyDescriptor =>
            {
                var keyInfo = new KeyInfo();
                keyInfo.LoadXml(keyDescriptor.KeyInfo);
                var enumerator = keyInfo.GetEnumerator(typeof(KeyInfoX509Data));

                while (enumerator.MoveNext())
                {
                    var data = (KeyInfoX509Data)enumerator.Current;

                    foreach (X509Certificate2 cert in data.Certificates)
                    {
                        if (keyDescriptor.Use == null)
                        {
                            _signingCertificates.Add(cert);
                            _encryptionCertificates.Add(cert);
                        }
                        else if (keyDescriptor.Use.ToLowerInvariant() == "signing")
                        {
                            _signingCertificates.Add(cert);
                        }
                        else if (keyDescriptor.Use.ToLowerInvariant()
                                 == "encryption")
                        {
                            _encryptionCertificates.Add(cert);
                        }
                    }
                }
            };

            // Identity provider roles are read before service provider roles, so the list order
            // follows that. An entity with both roles contributes certificates from both.
            _entityDescriptor.IDPSSODescriptors.ForEach(
                descriptor => descriptor.KeyDescriptors.ForEach(certCreatorAction));

            _entityDescriptor.SPSSODescriptors.ForEach(
                descriptor => descriptor.KeyDescriptors.ForEach(certCreatorAction));
        }

        /// <summary>
        /// Picks endpoint URLs by binding. Identity provider roles take precedence, and service
        /// provider roles are read only when no identity provider role exists. Within one role
        /// descriptor the first endpoint with a matching binding wins, compared case-insensitively.
        /// Across several descriptors each later match overwrites the earlier one, so the last
        /// descriptor with a match decides. Example: two identity provider descriptors that both
        /// list a redirect sign-on service leave HttpRedirectLocation holding the second one's
        /// location.
        /// </summary>
        private void SetupLocations(bool singleLogout)
        {
            if (_entityDescriptor == null)
            {
                return;
            }

            if (_entityDescriptor.IDPSSODescriptors.Count > 0)
            {
                _entityDescriptor.IDPSSODescriptors.ForEach(
                    descriptor =>
                    {
                        // For an identity provider, the sign-on locations come from its single
                        // sign-on services.
                        var endpoint = descriptor.SingleSignOnServices.FirstOrDefault(
                            service =>
                            string.Equals(
                                service.Binding,
                                SamlConstants.HTTP_REDIRECT_BINDING_URI,
                                StringComparison.OrdinalIgnoreCase));
                        if (endpoint != null)
                        {
                            HttpRedirectLocation = endpoint.Location;
                        }

                        endpoint = descriptor.SingleSignOnServices.FirstOrDefault(
                            service =>
                            string.Equals(
                                service.Binding,
                                SamlConstants.HTTP_POST_BINDING_URI,
                                StringComparison.OrdinalIgnoreCase));
                        if (endpoint != null)
                        {
                            HttpPostLocation = endpoint.Location;
                        }

                        // Only the redirect logout binding is read for an identity provider, so
                        // HttpPostLocationSingleLogout stays null in this branch.
                        if (singleLogout)
                        {
                            endpoint = descriptor.SingleLogoutServices.FirstOrDefault(
                            service =>
                            string.Equals(
                                service.Binding,
                                SamlConstants.HTTP_REDIRECT_BINDING_URI,
                                StringComparison.OrdinalIgnoreCase));
                            if (endpoint != null)
                            {
                                HttpRedirectLocationSingleLogout = endpoint.Location;
                            }
                        }
                    });
            }
            else if (_entityDescriptor.SPSSODescriptors.Count > 0)
            {
                _entityDescriptor.SPSSODescriptors.ForEach(
                    descriptor =>
                    {
                        // For a service provider, the sign-on locations come from its assertion
                        // consumer services instead.
                        EndpointType endpoint = descriptor.AssertionConsumerServices.FirstOrDefault(
                            service =>
                            string.Equals(
                                service.Binding,
                                SamlConstants.HTTP_REDIRECT_BINDING_URI,
                                StringComparison.OrdinalIgnoreCase));
                        if (endpoint != null)
                        {
                            HttpRedirectLocation = endpoint.Location;
                        }

                        endpoint = descriptor.AssertionConsumerServices.FirstOrDefault(
                            service =>
                            string.Equals(
                                service.Binding,
                                SamlConstants.HTTP_POST_BINDING_URI,
                                StringComparison.OrdinalIgnoreCase));
                        if (endpoint != null)
                        {
                            HttpPostLocation = endpoint.Location;
                        }

                        // Both the redirect and the POST logout bindings are read here.
                        if (singleLogout)
                        {
                            endpoint = descriptor.SingleLogoutServices.FirstOrDefault(
                            service =>
                            string.Equals(
                                service.Binding,
                                SamlConstants.HTTP_REDIRECT_BINDING_URI,
                                StringComparison.OrdinalIgnoreCase));
                            if (endpoint != null)
                            {
                                HttpRedirectLocationSingleLogout = endpoint.Location;
                            }

                            endpoint = descriptor.SingleLogoutServices.FirstOrDefault(
                            service =>
                            string.Equals(
                                service.Binding,
                                SamlConstants.HTTP_POST_BINDING_URI,
                                StringComparison.OrdinalIgnoreCase));
                            if (endpoint != null)
                            {
                                HttpPostLocationSingleLogout = endpoint.Location;
                            }
                        }
                    });
            }
        }
    }
}
