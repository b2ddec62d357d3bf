namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
    using Newtonsoft.Json;

    /// <summary>
    /// Container class for OAuth1Tokens.
    /// 
    /// https://dev.twitter.com/oauth/pin-based
    /// </summary>
    public class TokenAndTokenSecret
    {
        /// <summary>
        /// Token and secret are used as a pair; the secret forms the second half of the signing
        /// key.
        /// </summary>
        public string Token { get; set; }
        public string TokenSecret { get; set; }
    }
}
