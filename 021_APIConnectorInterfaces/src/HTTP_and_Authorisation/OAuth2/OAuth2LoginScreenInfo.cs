namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    /// <summary>
    /// Class representing the information needed to present an OAuth2 grant flow
    /// to the user.
    /// </summary>
    public class OAuth2LoginScreenInfo
    {
        /// <summary>
        /// Private setters keep both values fixed once constructed.
        /// </summary>
        public bool UsePopup { get; private set; }

        public string UrlLoginScreen { get; private set; }

        public OAuth2LoginScreenInfo(bool usePopup, string urlLoginScreen)
        {
            this.UsePopup = usePopup;
            this.UrlLoginScreen = urlLoginScreen;
        }
    }
}
