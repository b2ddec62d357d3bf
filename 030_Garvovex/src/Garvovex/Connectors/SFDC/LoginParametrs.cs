/*
 * Reads Salesforce login settings from connection properties at construction and checks the
 * required ones on demand. The constructor looks up each value by key through GetPropertyValue and
 * falls back to a default SOAP login URL. Construction does not check credentials, so Validate
 * must be called separately.
 */
using System;
using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.SFDC
{
    public class LoginParametrs
    {
        /// <summary>
        /// A property that is absent yields an empty string instead of null.
        /// </summary>
        private static string GetPropertyValue(IConnectionProperties properties, string propertyName)
        {
            var connectionProperty = properties.GetConnectionProperty(propertyName);
            if (connectionProperty != null)
            {
                return connectionProperty.Value;
            }
            return string.Empty;
        }

        public LoginParametrs(IConnectionProperties properties)
        {
            UserId = GetPropertyValue(properties, "UserId");
            Password = GetPropertyValue(properties, "SFpassword");
            Token = GetPropertyValue(properties, "sftoken");
            Url = GetPropertyValue(properties, "url");
            // A blank or whitespace-only url falls back to the default endpoint, and Trim then
            // strips surrounding spaces from a supplied one.
            if (String.IsNullOrWhiteSpace(Url))
            {
                Url = "https://login.salesforce.com/services/Soap/u/45.0";
            }
            Url = Url.Trim();
        }

        public string UserId
        { get; private set; }

        public string Password
        { get; private set; }

        public string Token
        { get; private set; }

        public string Url { get; set; }

        /// <summary>
        /// Only the user name and password are required, so an empty token passes.
        /// </summary>
        public void Validate()
        {
            if (string.IsNullOrWhiteSpace(UserId))
            {
                throw new Exception(string.Format(LocalizationResources.parameter_can_not_be_empty, "User name"));
            }
            if (string.IsNullOrWhiteSpace(Password))
            {
                throw new Exception(string.Format(LocalizationResources.parameter_can_not_be_empty, "Password"));
            }
        }
    }
}
