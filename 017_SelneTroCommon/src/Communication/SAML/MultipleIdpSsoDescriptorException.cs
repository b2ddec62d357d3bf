namespace SelneTro.Common.Communication.SAML
{
    using System;

    /// <summary>
    /// Metadata holds more than one identity provider SSO descriptor.
    /// </summary>
    [Serializable]
    public class MultipleIdpSsoDescriptorException : Exception
    {
        public MultipleIdpSsoDescriptorException() : base("The metadata holds more than one IDPSSODescriptor")
        {
        }
    }
}
