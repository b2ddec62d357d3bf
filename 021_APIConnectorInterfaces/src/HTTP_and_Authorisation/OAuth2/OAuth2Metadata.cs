namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    using static Helpers;

    /// <summary>
    /// This is the data we need from QMC for the connector we are to upgrade
    /// </summary>
    public class OAuth2MetaData
    {
        /// <summary>
        /// ClientKey vs ClientSecret not so straight
        /// Sometimes that's the issue, e.g. Google Books -> ClientKey          is what gets set into HTTP param
        /// Sometimes its  the opposite - e.g. Google Tasks -> ClientSecret is what gets set into HTTP param

        /// GoogleCalendarBeta20012   - Client Key
        /// GoogleBigQuery            - Client Id and Client Key
        /// GoogleAdwords             - Client Id
        /// GoogleAnalytics           - Client Id
        /// GoogleAnalyticsNew        - Client Id
        /// GoogleContacts            - Client Id and Client Key
        /// GoogleDrive               - Client Id
        /// DynamicsNAV               - Client Id
        /// Vimeo                     - Client Id
        /// QuickBooks                - Client Key ( !!! FROM PARAM_ONESTUBKEY !!! )
        /// QuickBooks2019            - Client Key ( !!! FROM PARAM_ONESTUBKEY !!! )
        /// QuickBooks2021            - Client Key ( !!! FROM PARAM_ONESTUBKEY !!! )
        /// Xero2                     - Client Id
        /// Shopify2                  - Client Key
        /// Constant Contact 2        - Client Key

        /// So just remove the two separate options.
        /// 
        /// </summary>
        public string ClientID { get; set; }


        /// <summary>
        /// Only used by Google Tasks which uses a redirect_uri, and redirects to http://localhost
        /// </summary>
        public string RedirectURL { get; set; }

        /// <summary>
        /// Plain bools read false when a connector leaves them unset.
        /// </summary>
        public bool UsesRefreshToken { get; set; }

        public bool PreventEmbeddingTokenInRequestUrl { get; set; }

        /// <summary>
        /// Nullable, which keeps an unset value distinct from an explicit false.
        /// </summary>
        public bool? AllowsMultipleRedirectURLs { get; set; }

        /// <summary>
        /// Use Proof Key for Code for Exchange - PKCE
        /// https://tools.ietf.org/html/rfc7636
        /// https://auth0.com/docs/flows/concepts/auth-code-pkce
        /// </summary>
        public bool UsePkce { get; set; }
    }
}
