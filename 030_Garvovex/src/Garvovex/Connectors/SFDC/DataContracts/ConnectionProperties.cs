/*
 * Exposes a connection's keyed property bag as typed settings for the connector. Each accessor
 * reads or writes one property key through the base class helpers. Along the way it converts
 * enums, booleans and integers and passes a fallback used when nothing is stored. The enum and API
 * version setters only update properties that already exist, while the other setters go through
 * SetConnectionValue or SetValue. GetOAuthServerSettings starts from the base OAuth settings and
 * points the authorize and token endpoints at the production or test login host, chosen by
 * SFDCEnvironment.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.OAuth;

namespace Garvovex.Connectors.SFDC.DataContracts
{
    public class SFDCPasswords
    {
        public string SfPassword { get; set; }
        public string token { get; set; }
        public string ProxyPassword { get; set; }
    }

    [DataContract]
    public class SFDCConnectionProperties : ConnectionProperties
    {
        public AuthenticationMode Authenticator
        {
            get
            {
                // Parses the authenticator text case-insensitively; a missing property or an
                // unknown name falls back to Salesforce mode.
                if (!Enum.TryParse(GetConnectionProperty("authenticator")?.Value, true, out AuthenticationMode mode))
                {
                    return AuthenticationMode.Salesforce;
                }
                return mode;
            }
            set
            {
                // Stores the lower-case enum name and does nothing when the property is absent, so
                // this setter cannot add the value.
                var property = GetConnectionProperty("authenticator");
                if (property != null)
                {
                    property.Value = Enum.GetName(typeof(AuthenticationMode), value)?.ToLower();
                }
            }
        }

        public string OAuthClientId
        {
            get => GetStringValue("OAuthClientId", null);
            set => SetConnectionValue("OAuthClientId", value);
        }

        public string OAuthClientSecret
        {
            // Found by metadata tag rather than by name; both the getter and the setter need a
            // property carrying that tag.
            get => GetConnectionPropertyByMetadataTag("OAuthClientSecret").Value;
            set => GetConnectionPropertyByMetadataTag("OAuthClientSecret").Value = value;
        }

        public string OAuthEncryptedAccessToken
        {
            // Returns null when no property has the tag, while the setter needs the property to
            // exist.
            get => GetConnectionPropertyByMetadataTag("OAuthEncryptedAccessToken")?.Value;
            set => GetConnectionPropertyByMetadataTag("OAuthEncryptedAccessToken").Value = value;
        }

        public string OAuthEncryptedRefreshToken
        {
            get => GetConnectionPropertyByMetadataTag("OAuthEncryptedRefreshToken")?.Value;
            set => GetConnectionPropertyByMetadataTag("OAuthEncryptedRefreshToken").Value = value;
        }

        public string OAuthId
        {
            get => GetConnectionPropertyByMetadataTag("oAuthId").Value;
            set => GetConnectionPropertyByMetadataTag("oAuthId").Value = value;
        }

        public string UserId
        {
            get => GetStringValue("UserId", null);
            set => SetConnectionValue("UserId", value);
        }

        public string Password
        {
            get => GetConnectionValue("SFpassword");
            set => SetConnectionValue("SFpassword", value);
        }

        public string SecurityToken
        {
            get => GetConnectionValue("sftoken");
            set => SetConnectionValue("sftoken", value);
        }

        public string ProxyPassword
        {
            get => GetConnectionValue("ProxyPass");
            set => SetConnectionValue("ProxyPass", value);
        }

        [Obsolete]
        public string Url
        {
            get => GetConnectionValue("url");
            set => SetConnectionValue("url", value);
        }

        public SFDCEnvironment SFDCEnvironment
        {
            get
            {
                // Case-insensitive parse: "production" and "PRODUCTION" both give Production, and
                // missing or unrecognised text also gives Production.
                if (!Enum.TryParse(GetConnectionProperty("sfEnvironment")?.Value, true, out SFDCEnvironment value))
                {
                    return SFDCEnvironment.Production;
                }
                return value;
            }
            set
            {
                // Same rule as the authenticator setter: it writes the lower-case name only into
                // an existing property.
                var property = GetConnectionProperty("sfEnvironment");
                if (property != null)
                {
                    property.Value = Enum.GetName(typeof(SFDCEnvironment), value)?.ToLower();
                }
            }
        }

        public string ApiVersion
        {
            get
            {
                var version = GetStringValue("apiVersion", null);
                // Blank or whitespace text yields "52.0", so the getter always returns a non-empty
                // version string.
                return !String.IsNullOrWhiteSpace(version) ? version : "52.0";
            }
            set
            {
                // Unlike most setters here, this one only updates an existing property.
                var property = GetConnectionProperty("apiVersion");
                if (property != null)
                {
                    property.Value = value;
                }
            }
        }

        public string Mode
        {
            get => GetStringValue("mode", "Bulk");
            set => SetConnectionValue("mode", value);
        }

        public string SoapOption
        {
            get => GetConnectionValue("soapOption");
            set => SetConnectionValue("soapOption", value);
        }

        public bool PlainQueries
        {
            // Plain queries default to on, while the other flags below default to off.
            get => GetBoolValue("plainQueriesOnly", true);
            set => SetValue("plainQueriesOnly", value);
        }

        public bool ConvertSQLDates
        {
            get => GetBoolValue("convertSQLdates", false);
            set => SetValue("convertSQLdates", value);
        }

        public bool BooleanAsString
        {
            get => GetBoolValue("booleanAsStrings", false);
            set => SetValue("booleanAsStrings", value);
        }

        public bool ConvertUTC
        {
            get => GetBoolValue("convertUTCToLocalTime", false);
            set => SetValue("convertUTCToLocalTime", value);
        }

        public bool PKChunking
        {
            get => GetBoolValue("pkChunking", false);
            set => SetValue("pkChunking", value);
        }

        public int ChunkSize
        {
            // int.Parse throws FormatException when the stored text is not an integer, such as
            // "10k"; the setter writes invariant-culture digits, so 50000 is stored as "50000".
            get => int.Parse(GetStringValue("chunkSize", "100000"));
            set => SetConnectionValue("chunkSize", value.ToString(CultureInfo.InvariantCulture));
        }

        public int NumberOfThread
        {
            // Parsed the same way as ChunkSize, with a fallback of "2".
            get => int.Parse(GetStringValue("threadCount", "2"));
            set => SetConnectionValue("threadCount", value.ToString(CultureInfo.InvariantCulture));
        }

        public string StatusCall
        {
            // Shares the statusCallsInterval key with StatusCallsInterval below, so both
            // properties read and write the same value.
            get => GetConnectionValue("statusCallsInterval");
            set => SetConnectionValue("statusCallsInterval", value);
        }

        public int ProxyAuthentication
        {
            // Stored as text; ProxySettings treats "1" as the switch for explicit proxy
            // credentials, which is what a value of 1 writes.
            get => int.Parse(GetStringValue("ProxyAuthentication", "0"));
            set => SetConnectionValue("ProxyAuthentication", value.ToString(CultureInfo.InvariantCulture));
        }

        public string Timeout
        {
            get => GetStringValue("timeout", null);
            set => SetConnectionValue("timeout", value);
        }

        public string BatchSize
        {
            get => GetStringValue("batchSize", null);
            set => SetConnectionValue("batchSize", value);
        }

        public string ProxyHost
        {
            // This is the key ProxySettings reads as Host; when it is set, it wins over the full
            // Proxy address.
            get => GetStringValue("ProxyHost", null);
            set => SetConnectionValue("ProxyHost", value);
        }

        public string ProxyPort
        {
            get => GetStringValue("ProxyPort", null);
            set => SetConnectionValue("ProxyPort", value);
        }

        public string ProxyUId
        {
            get => GetStringValue("ProxyUId", null);
            set => SetConnectionValue("ProxyUId", value);
        }

        public string StatusCallsInterval
        {
            get => GetStringValue("statusCallsInterval", null);
            set => SetConnectionValue("statusCallsInterval", value);
        }

        public override OAuthServer GetOAuthServerSettings()
        {
            var oAuthServer = base.GetOAuthServerSettings();
            // Production maps to the login host and every other environment maps to the test host;
            // both endpoint URLs follow that choice.
            var environment = SFDCEnvironment == SFDCEnvironment.Production ? "login" : "test";
            oAuthServer.AuthorizeUrl = $"https://{environment}.salesforce.com/services/oauth2/authorize";
            oAuthServer.TokenUrl = $"https://{environment}.salesforce.com/services/oauth2/token";

            return oAuthServer;
        }
    }
}
