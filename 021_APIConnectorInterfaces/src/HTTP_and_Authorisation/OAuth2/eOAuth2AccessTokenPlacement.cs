namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    /// <summary>
    /// This is used to decide how to transmit the access token.
    /// </summary>
    public enum eOAuth2AccessTokenPlacement
    {
        /// <summary>
        /// Sends the token as a URL query parameter; the parameter name is set through
        /// SetAccessTokenMode.
        /// </summary>
        InUrlAs_access_token,
        BearerHeader,
        tokenHeader,
        QueryString = InUrlAs_access_token,
        AuthorizationHeaderBearer = BearerHeader,
        AuthorizationHeaderToken = tokenHeader
    }
}
