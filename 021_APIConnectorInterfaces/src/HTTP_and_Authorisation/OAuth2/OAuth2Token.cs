namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    using Newtonsoft.Json;

    public class OAuth2Token
    {
        /// <summary>
        /// E.g. the raw response body from a request for new OAuth2 tokens.
        /// This is an opportunity to store extra data-specific info that
        /// may be universal across the token lifetime. 
        /// 
        /// For example, GoogleBigQuery returns 'token_type' in response body
        /// which we will need for setting authorisation header on data calls, but
        /// that information is not returned if request is made with a refresh token -
        /// so instead we can persist 'token_type' as a property.
        /// </summary>
        public string AssociatedResponse { get; set; }

        /// <summary>
        /// Extra information the UI may need for displaying status.
        /// </summary>
        public string ExtraInfoForUI { get; set; }

        /// <summary>
        /// Snake-case names serialise as they stand, so these are the JSON keys Newtonsoft.Json
        /// writes and reads. ValidateOAuth2Token needs at least one of the two tokens non-empty.
        /// </summary>
        public string access_token { get; set; }
        public string refresh_token { get; set; }

        /// <summary>
        /// Nullable, so an unknown expiry stays distinct from zero seconds.
        /// </summary>
        public int? expires_in_seconds { get; set; }

        public string user_id { get; set; }
    }
}
