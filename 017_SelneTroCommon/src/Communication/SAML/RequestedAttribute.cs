namespace SelneTro.Common.Communication.SAML
{
    /// <summary>
    /// An attribute a service provider asks the identity provider for.
    /// </summary>
    public class RequestedAttribute
    {
        public string Name { get; set; }

        public bool IsRequired { get; set; }
    }
}
