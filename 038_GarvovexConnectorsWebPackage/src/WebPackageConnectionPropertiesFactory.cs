/*
 * Builds WebPackageConnectionProperties from either a JSON payload or a name/value map, and
 * rejects source types that the injected source filter does not allow. CreateFromJson parses the
 * JSON, extracts its values and encrypted name/value string, and hands them to
 * CreateFromPropertyMap. CreateFromPropertyMap checks the source, fills a new instance through the
 * overridden Initialize, and attaches every source configuration whose value is not "default".
 * Initialize chooses a configuration key from the first selector property and loads that
 * configuration's connector and execution-option properties. It then overlays the map and finally
 * resolves credentials and file-upload values, in that order.
 */
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.WebPackage.DataContracts;
using Garvovex.Connectors.WebPackage.QWC;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage
{
    public class WebPackageConnectionPropertiesFactory : DefaultConnectionPropertiesFactory
    {
        private readonly ISourceFilter _sourceFilter;
        private readonly IQwcLogger _logger;

        public WebPackageConnectionPropertiesFactory(IConnectorMetadataService connectorMetadataService, ISourceFilter sourceFilter, IQwcLogger logger) : base(connectorMetadataService)
        {
            _sourceFilter = sourceFilter;
            _logger = logger;
        }

        /// <summary>
        /// The parsed object only carries the JSON's values and its encrypted pairs string;
        /// CreateFromPropertyMap builds a fresh WebPackageConnectionProperties from those values.
        /// </summary>
        public override ConnectionProperties CreateFromJson(string json, string userId, string credentialsConnectionString)
        {
            WebPackageConnectionProperties parsedJsonString = JsonUtils.ParseJson<WebPackageConnectionProperties>(json);
            PropertyValues propValues = GetValues(parsedJsonString);
            string encryptedParamString = propValues.GetEncryptedNameValuePairsString();
            return CreateFromPropertyMap(propValues.Values, userId, credentialsConnectionString, encryptedParamString);
        }

        public override ConnectionProperties CreateFromPropertyMap(IDictionary<string, string> map, string userId, string credentialsConnectionString, string nvpCredentialsString)
        {
            // The source check runs before any metadata lookup, so a disallowed source fails
            // before Initialize touches the metadata service.
            ThrowExceptionIfSourceNotWhitelisted(map);

            WebPackageConnectionProperties properties = new WebPackageConnectionProperties();

            Initialize(properties, map, userId, credentialsConnectionString, nvpCredentialsString);

            // Only configurations whose Value is not the literal "default" are exposed as
            // SourceConfigs.
            properties.SourceConfigs = connectorMetadataService.GetConfigurations().Where(nvp => nvp.Value != "default").ToArray();

            return properties;
        }

        /// <summary>
        /// A map without "sourceType" passes, and "default" passes. A null or empty value raises
        /// QwcException. Any other value must pass _sourceFilter.Allow, or it is handed to
        /// ExceptionHelper.ThrowUnsupportedSourceException.
        /// </summary>
        private void ThrowExceptionIfSourceNotWhitelisted(IDictionary<string, string> map)
        {
            if (map.ContainsKey("sourceType"))
            {
                string sourceId = map["sourceType"];
                if (sourceId == "default") return;

                if (string.IsNullOrEmpty(sourceId))
                {
                    throw new QwcException("No sourceId specified.");
                }

                if (!_sourceFilter.Allow(sourceId))
                {
                    ExceptionHelper.ThrowUnsupportedSourceException(sourceId);
                }
            }
        }

        /// <summary>
        /// Map the connection string or property map to a strongly typed ConnectionProperties class.
        /// </summary>
        protected override void Initialize(ConnectionProperties properties, IDictionary<string, string> map, string userId, string credentialsConnectionString, string nvpCredentialsString)
        {
            // Get SourceConfigurationSelector
            var selectorProperties = connectorMetadataService.GetSourceConfigurationSelectionProperties();
            // Only the first selector property is consulted; with no selector properties the name
            // stays null.
            string selectorPropertyName = (selectorProperties != null && selectorProperties.Any()) ? selectorProperties.First().Name : null;
            // When the selector name is null or absent from the map, configKey is the empty
            // string, and that empty key is passed to every metadata lookup below.
            string configKey = (selectorPropertyName != null && map.ContainsKey(selectorPropertyName)) ? map[selectorPropertyName] : string.Empty;

            // Populate the driver properties list with source properties

            IList<Property> connectorProperties = connectorMetadataService.GetConnectorProperties(configKey);
            IList<Property> executionOptions = connectorMetadataService.GetExecutionOptionsProperties();

            var configuration = connectorMetadataService.GetSourceConfiguration(configKey);
            // If no configuration matches configKey, the display name becomes empty rather than
            // null.
            properties.SetKeyDisplayName = configuration == null ? string.Empty : configuration.DisplayName;

            // The property list is built from metadata first; ApplyValues then overlays the map's
            // values onto it.
            properties.Initialize(connectorProperties, executionOptions, selectorProperties);

            // Initialize any additional values from property map/connection string
            properties.ApplyValues(map);

            // Handle special credential properties, if available use them, else fall back to checking the regular Password property.

            var specialPasswordProperties = properties.PropertiesList.Where(p => p.HasMetadataTag("SpecialFieldPassword"));
            // Credentials are chosen in this order: credentialsConnectionString, then the single
            // SpecialFieldPassword property, then the "Password" key. The special property is used
            // only if exactly one property has the tag, its name is in the map and its InputType
            // is not "oauth". For example, two tagged properties fall through to "Password".
            string passwordString = null;
            if (!string.IsNullOrEmpty(credentialsConnectionString))
            {
                passwordString = credentialsConnectionString;
                _logger.Trace(this, "Initialize: Got credentials from connection string.");
            }
            else if (specialPasswordProperties.Count() == 1 && map.ContainsKey(specialPasswordProperties.First().Name) && specialPasswordProperties.First().InputType != "oauth")
            {
                passwordString = map[specialPasswordProperties.First().Name];
                _logger.Trace(this, "Initialize: Got credentials from special password properties.");
            }
            else if (map.ContainsKey("Password"))
            {
                passwordString = map["Password"];
                _logger.Trace(this, "Initialize: Got credentials from 'Password'.");
            }
            else
            {
                _logger.Trace(this, "Initialize: Actual credentials was null or empty, did not apply credentials.");
            }
            // An empty value picked from the map, such as Password="", applies no credentials.
            if (!string.IsNullOrEmpty(passwordString))
            {
                properties.ApplyCredentialsFromConnectionString(passwordString);
            }

            // handle fileupload properties

            foreach (var fileUploadProperty in properties.PropertiesList.Where(p => p is FileUploadProperty))
            {
                // Only the first name/value pair of each FileUploadProperty becomes its Value;
                // with no pairs, the value from ApplyValues is left alone.
                var nameValuePair = ((FileUploadProperty)fileUploadProperty).NameValuePairs.FirstOrDefault();
                if (nameValuePair != null)
                {
                    fileUploadProperty.Value = nameValuePair.Value;
                    _logger.Trace(this, $"Initialize: set '{fileUploadProperty.Name}' value.");
                }
            }
        }
    }
}
