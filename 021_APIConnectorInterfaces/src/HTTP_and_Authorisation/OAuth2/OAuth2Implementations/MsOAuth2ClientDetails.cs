namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.OAuth2Implementations
{
    /// <summary>
    /// Structure to record information required for registering a OAuth2 client with MS OAuth2 server.
    /// </summary>
    public class MsOAuth2ClientDetails
    {
        public readonly string Scope;
        public readonly string PromptValue;

        /// <summary>
        /// The fields are readonly, so the values are fixed once the object is built.
        /// </summary>
        public MsOAuth2ClientDetails(
            string scope,
            string promptValue)
        {
            this.Scope = scope;
            this.PromptValue = promptValue;
        }
    }
}
