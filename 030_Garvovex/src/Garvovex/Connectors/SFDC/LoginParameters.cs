/*
 * Builds the Salesforce SOAP login user, password, token and endpoint from SFDC connection
 * properties, and checks that credentials are present before login. When no URL is set, it
 * composes one from the environment and API version. When a URL is set, it parses the URL and
 * writes the environment and API version back into the properties object, so the constructor
 * changes its argument. Validate throws on a blank user or password.
 */
namespace Garvovex.Connectors.SFDC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Garvovex.Connectors.SDK.Common.Metadata;
    using Garvovex.Connectors.SFDC.DataContracts;

    public class LoginParameters
    {
        public LoginParameters(SFDCConnectionProperties properties)
        {
            this.UserId = properties.UserId;
            this.Password = properties.Password;
            this.Token = properties.SecurityToken;
            if (string.IsNullOrWhiteSpace(properties.Url))
            {
                string environment = properties.SFDCEnvironment == SFDCEnvironment.Production ? "login" : "test";
                this.Url = "https://" + environment + ".salesforce.com/services/Soap/u/" + properties.ApiVersion;
            }
            else
            {
                this.Url = properties.Url;
                List<string> urls = this.Url.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (urls.Count > 1)
                {
                    // Only the first host label is checked, so any host not starting with "login"
                    // is treated as Sandbox.
                    properties.SFDCEnvironment = "login" == urls[1].Split('.')[0] ? SFDCEnvironment.Production : SFDCEnvironment.Sandbox;
                }

                if (urls.Count > 5)
                {
                    // Overwrites the caller's ApiVersion with the sixth path segment, whatever
                    // text it holds.
                    properties.ApiVersion = urls[5];
                }
            }
        }

        public string UserId { get; private set; }

        public string Password { get; private set; }

        public string Token { get; private set; }

        public string Url { get; set; }

        /// <summary>
        /// Test-connect mode reports which field is blank; a full connect gives one combined
        /// credentials message.
        /// </summary>
        public void Validate(bool testConnectOnly)
        {
            if (testConnectOnly)
            {
                if (string.IsNullOrWhiteSpace(this.UserId))
                {
                    throw new Exception(
                        string.Format(LocalizationResources.parameter_can_not_be_empty, "User name"));
                }

                if (string.IsNullOrWhiteSpace(this.Password))
                {
                    throw new Exception(
                        string.Format(LocalizationResources.parameter_can_not_be_empty, "Password"));
                }
            }
            else if (string.IsNullOrWhiteSpace(this.UserId) || string.IsNullOrWhiteSpace(this.Password))
            {
                throw new Exception(LocalizationResources.Missing_User_Credentials);
            }
        }

        private static string GetPropertyValue(IConnectionProperties properties, string propertyName)
        {
            var prop = properties.GetConnectionProperty(propertyName);
            // An absent property yields an empty string rather than null.
            return prop != null ? prop.Value : string.Empty;
        }
    }
}
