using Newtonsoft.Json;



namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1

{

    /// <summary>
    /// This is the data we need from QMC for the connector we are to upgrade
    /// </summary>
    public class OAuth1MetaData

    {

        /// <summary>
        /// Plain public fields, which Newtonsoft.Json reads and writes by default just like
        /// properties.
        /// </summary>
        public string ConsumerKey;



        /// <summary>
        /// Required in redirect to get oauth_verifier in apps that need it,
        /// but not essential for TWitter.

        /// </summary>
        public string RedirectURL;

    }

}
