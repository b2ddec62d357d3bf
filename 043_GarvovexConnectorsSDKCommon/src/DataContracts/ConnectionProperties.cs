using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.SDK.Common.DataContracts
{
    /// <summary>
    /// The values of one connection, one Property per name. JSON form:
    /// {"connectionProperties":[{"name":"..","value":".."}, ...]}.
    /// </summary>
    [DataContract]
    public class ConnectionProperties : IConnectionProperties
    {
        public ConnectionProperties()
        {
            PropertiesList = new List<Property>();
        }

        [DataMember(Name = "connectionProperties")]
        public List<Property> PropertiesList { get; set; }

        /// <summary>The configuration (property set) these values belong to.</summary>
        [DataMember(Name = "setKey", EmitDefaultValue = false)]
        public string SetKey { get; set; }

        /// <summary>The display name of that configuration.</summary>
        [DataMember(Name = "setKeyDisplayName", EmitDefaultValue = false)]
        public string SetKeyDisplayName { get; set; }

        public string UserId { get; set; }

        public Property GetConnectionProperty(string name)
        {
            return PropertiesList?.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public string GetStringValue(string name, string defaultValue = null)
        {
            var property = GetConnectionProperty(name);
            return property?.Value ?? defaultValue;
        }

        /// <summary>The value, or null when the property is missing.</summary>
        public string GetConnectionValue(string name)
        {
            return GetStringValue(name);
        }

        public void SetConnectionValue(string name, string value)
        {
            SetValue(name, value);
        }

        /// <summary>"true" (any case) or "1" is true; a missing or empty value gives the default.</summary>
        public bool GetBoolValue(string name, bool defaultValue = false)
        {
            var value = GetStringValue(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        public void SetValue(string name, bool value)
        {
            SetValue(name, value ? "true" : "false");
        }

        /// <summary>The first property carrying the metadata tag, or null.</summary>
        public Property GetConnectionPropertyByMetadataTag(string tag)
        {
            return PropertiesList?.FirstOrDefault(p => p.HasMetadataTag(tag));
        }

        /// <summary>
        /// The OAuth server from the properties tagged (else named) OAuthServerAuthUrl,
        /// OAuthServerTokenUrl, OAuthClientId, OAuthClientSecret and OAuthScope.
        /// </summary>
        public virtual OAuth.OAuthServer GetOAuthServerSettings()
        {
            Func<string, string> value = key => (GetConnectionPropertyByMetadataTag(key) ?? GetConnectionProperty(key))?.Value;
            return new OAuth.OAuthServer
            {
                AuthorizeUrl = value("OAuthServerAuthUrl"),
                TokenUrl = value("OAuthServerTokenUrl"),
                ClientId = value("OAuthClientId"),
                ClientSecret = value("OAuthClientSecret"),
                RequestScope = value("OAuthScope"),
            };
        }

        /// <summary>
        /// The declared properties: the connector's, then the execution options, then the source
        /// configuration selectors that are not among them yet.
        /// </summary>
        public void Initialize(IList<Property> connectorProperties, IList<Property> executionOptions, IList<Property> selectorProperties)
        {
            PropertiesList = new List<Property>(connectorProperties ?? new Property[0]);
            PropertiesList.AddRange(executionOptions ?? new Property[0]);
            foreach (var selector in selectorProperties ?? new Property[0])
            {
                if (GetConnectionProperty(selector.Name) == null) PropertiesList.Add(selector.Clone());
            }
        }

        /// <summary>Sets each value of the map (name to value).</summary>
        public void ApplyValues(IDictionary<string, string> map)
        {
            foreach (var pair in map ?? new Dictionary<string, string>())
            {
                SetValue(pair.Key, pair.Value);
            }
        }

        /// <summary>Sets the values of a "name=value;" credentials string.</summary>
        public void ApplyCredentialsFromConnectionString(string credentialsConnectionString)
        {
            ApplyValues(GarvovexView.Qvx.QvxLibrary.QvxConnection.ParseConnectionString(credentialsConnectionString));
        }

        /// <summary>Sets the value, adding the property when it is not there yet.</summary>
        public void SetValue(string name, string value)
        {
            var property = GetConnectionProperty(name);
            if (property == null)
            {
                PropertiesList.Add(new Property(name, name) { Value = value });
            }
            else
            {
                property.Value = value;
            }
        }

        /// <summary>"name=value;" for every property with a value; values holding ';' or braces are braced.</summary>
        public virtual string ToSourceConnectionString()
        {
            return Write(false);
        }

        /// <summary>The same "name=value;" form; excludeCredentials leaves out the credential properties (for logs).</summary>
        public virtual string ToGarvovexConnectionString(bool excludeCredentials = false)
        {
            return Write(excludeCredentials);
        }

        private string Write(bool excludeCredentials)
        {
            var builder = new StringBuilder();
            foreach (var property in PropertiesList.Where(p => p.Value != null && !(excludeCredentials && p.IsCredential)))
            {
                builder.Append(property.Name).Append('=').Append(Quote(property.Value)).Append(';');
            }
            return builder.ToString();
        }

        private static string Quote(string value)
        {
            return value.IndexOfAny(new[] { ';', '{', '}' }) < 0 ? value : "{" + value.Replace("}", "}}") + "}";
        }
    }

    /// <summary>
    /// Marks the property of a connection properties class that holds the source configurations
    /// (display name and id) the connection may choose from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SourceConfigurationIdentifierCollectionAttribute : Attribute
    {
    }
}
