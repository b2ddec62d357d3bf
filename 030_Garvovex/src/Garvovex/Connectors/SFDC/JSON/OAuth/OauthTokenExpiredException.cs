using System;

namespace Garvovex.Connectors.SFDC.JSON.OAuth
{
    /// <summary>
    /// Exception representing that the oAuth token is expired.
    /// </summary>
    public class OauthTokenExpiredException : Exception
    {
        private const string ExceptionMessage = "Current oAuth token is expired.";

        /// <summary>
        /// Keeps the expired token so a caller can tell which token failed.
        /// </summary>
        public OauthTokenExpiredException(string token) : base(ExceptionMessage)
        {
            Token = token;
        }

        /// <summary>
        /// Access token from the application.
        /// </summary>
        public string Token { get; }
    }
}
