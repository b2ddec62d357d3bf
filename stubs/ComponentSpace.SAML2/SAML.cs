// Stand-in for ComponentSpace.SAML2 (not served): the namespaces of SAML 2.0 metadata.
namespace ComponentSpace.SAML2
{
    public static class SAML
    {
        public const string MetadataNamespace = "urn:oasis:names:tc:SAML:2.0:metadata";
        public const string MetadataPrefix = "md";
    }
}
