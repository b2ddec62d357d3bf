/*
 * Static helpers that flatten connection properties into the NameValueCollection that Qwc
 * connectors consume, and that run a validation request. GetAllParameters walks PropertiesList and
 * skips emitted properties. Each OAuth placeholder property contributes its two encrypted token
 * settings, and properties named after those token keys are skipped, so the tokens enter only
 * through a placeholder. SetParameterValues overlays non-empty values by name.
 * ValidateAndSaveParameters builds a request package with a TestConnectionTableWriter, saves
 * settings and then calls OnValidateTable.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.QWC.TableWriters;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage
{
    public static class WebPackageConnectorHelper
    {
        /// <summary>
        /// Returns the first property whose name equals OAUTH1_DEFAULT_PARAM_KEY and that carries
        /// the SpecialFieldPassword tag, or null if none does.
        /// </summary>
        public static Property GetOAuth1Property(ICollection<Property> properties)
        {
            foreach (Property property in properties)
            {
                if (IsOAuth1(property)) return property;
            }

            return null;
        }

        /// <summary>
        /// Same search as GetOAuth1Property, but for OAUTH2_DEFAULT_PARAM_KEY.
        /// </summary>
        public static Property GetOAuth2Property(ICollection<Property> properties)
        {
            foreach (Property property in properties)
            {
                if (IsOAuth2(property)) return property;
            }

            return null;
        }

        /// <summary>
        /// A null property is never treated as OAuth, so callers may pass null entries safely
        /// through these checks.
        /// </summary>
        private static bool IsOAuth1(Property property)
        {
            return (property != null) && property.Name == CONSTS.OAUTH1_DEFAULT_PARAM_KEY &&
                   property.HasMetadataTag("SpecialFieldPassword");
        }

        private static bool IsOAuth2(Property property)
        {
            return (property != null) && property.Name == CONSTS.OAUTH2_DEFAULT_PARAM_KEY &&
                   property.HasMetadataTag("SpecialFieldPassword");
        }

        /// <summary>
        /// NameValueCollection.Add appends, so two properties with the same name give a
        /// comma-joined value when read through the indexer.
        /// </summary>
        public static NameValueCollection GetAllParameters(
            this IConnectionProperties connectionProperties)
        {
            NameValueCollection parameters = new NameValueCollection();

            foreach (Property property in connectionProperties.PropertiesList)
            {
                AddParameters(parameters, property, connectionProperties);
            }

            return parameters;
        }

        private static void AddParameters(NameValueCollection parameters,
            Property property,
            IConnectionProperties connectionProperties)
        {
            // Properties marked true_Changed or true_Unchanged are left out of the parameters.
            if ((property.Emit == EmitType.true_Changed) || (property.Emit == EmitType.true_Unchanged))
            {
                return;
            }

            if (IsOAuth1(property))
            {
                // The token values come from the connection properties by their well-known keys,
                // not from the placeholder property's own value.
                parameters.Add(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_ENCRYPTED,
                    connectionProperties
                        .GetConnectionProperty(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_ENCRYPTED).Value);
                parameters.Add(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_SECRET_ENCRYPTED,
                    connectionProperties
                        .GetConnectionProperty(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_SECRET_ENCRYPTED).Value);
            }

            if (IsOAuth2(property))
            {
                parameters.Add(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_ACCESS_TOKEN,
                    connectionProperties
                        .GetConnectionProperty(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_ACCESS_TOKEN).Value);
                parameters.Add(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN,
                    connectionProperties
                        .GetConnectionProperty(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN).Value);
            }

            // These four name checks stop the encrypted-token properties from adding their keys a
            // second time after a placeholder has added them.
            if (property.Name == CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_ENCRYPTED)
            {
                return;
            }

            if (property.Name == CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_SECRET_ENCRYPTED)
            {
                return;
            }

            if (property.Name == CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_ACCESS_TOKEN)
            {
                return;
            }

            if (property.Name == CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN)
            {
                return;
            }

            parameters.Add(property.Name, property.Value);
        }

        public static void SetParameterValues(NameValueCollection parameters, ICollection<Property> properties)
        {
            // The indexer set replaces any existing values for the name. Null or empty values are
            // skipped, so they never clear a connection-level parameter.
            properties.Where(property => !string.IsNullOrEmpty(property.Value))
                .ToList()
                .ForEach(property => { parameters[property.Name] = property.Value; });
        }

        /// <summary>
        /// Uses the Helix response format, the preview environment and a TableHelper created
        /// without a table name. A TestConnectionTableWriter receives any output.
        /// </summary>
        public static void ValidateAndSaveParameters(ISourceFilter sourceFilter, IAPIConnectorWrapper connectorWrapper, IEncryptor paramEncryptor,
            string connectorId, string sourceId, ConnectionProperties connectionProperties, EngineCallContext engineCallContext,
            IQwcLogger logger)
        {
            QwcProgress qwcProgress = new QwcProgress(connectorId, logger);
            TestConnectionTableWriter tableWriter =
                new TestConnectionTableWriter(logger);

            var parameters = GetAllParameters(connectionProperties);

            TableHelper tableHelper = TableHelper.Create(sourceFilter, connectorWrapper.Connector, sourceId, parameters,
                paramEncryptor, eEnvironment.eLoadContextPreview);

            RequestPackage requestPackage = tableHelper.BuildRequestPackage(engineCallContext.AppId,
                APIConnectorInterfaces.Interfaces.Connector_Interfaces.eResponseFormat.Helix, tableWriter,
                qwcProgress);

            // Settings are saved before OnValidateTable, matching the order used for table loads.
            tableHelper.SaveSettings(connectorWrapper.ConnectorServices.Settings);
            connectorWrapper.Connector.OnValidateTable(requestPackage);
        }
    }
}
