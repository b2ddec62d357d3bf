namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
    using Newtonsoft.Json;

    public class UpgradedTokenAndTokenSecret
    {
        /// <summary>
        /// ValidateOAuth1TokenInfo rejects this object when Token or TokenSecret is null or empty.
        /// </summary>
        public string Token { get; set; }

        public string TokenSecret { get; set; }

        /// <summary>
        /// Nullable, so an unset expiry stays distinct from zero seconds.
        /// </summary>
        public int? ExpiresInSeconds { get; set; }

        /// <summary>
        /// Extra information the UI may need for displaying status.
        /// </summary>
        public string ExtraInfoForUI { get; set; }

        /// <summary>
        /// Set by the access token method
        /// </summary>
        public string user_id { get; set; }
    }
}
