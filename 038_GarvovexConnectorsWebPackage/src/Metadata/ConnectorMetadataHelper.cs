/*
 * Produces the metadata a host needs to list and configure this package's data sources.
 * GetAllConnectors creates every connector the factory knows under one user-independent
 * configuration whose services are in-memory or null implementations. It logs each creation
 * failure instead of stopping. GetConnectorMetadata then turns two connector lists into one
 * SourceConfiguration per id that the ISourceFilter allows: regular connectors, and web storage
 * connectors whose ids get a file-source prefix. Next to these it adds a default "Select
 * source..." entry, a source-type dropdown and fixed date and time type mappings, with
 * CreateConnectionProperties and CreateTypeMapping building the per-source property lists and
 * mapping records.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using APIConnectorEngine.Dalnebex;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Utilities;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.QWC.Services;
using Garvovex.Connectors.WebPackage.Services;
using GarvovexView.Qvx.QvxLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.WebPackage.QWC.Logging;

namespace Garvovex.Connectors.WebPackage.Metadata
{
    public static class ConnectorMetadataHelper
    {
        /// <summary>
        /// Settings are read from connectorSettingsService once, when the config is built. The
        /// delegates create a fresh settings storer, logger, usage tracker, in-memory store or
        /// serialisation service on each call. The cache is always the shared
        /// PlaceholderCache.Default, and one OAuth2 token cache instance serves the whole config.
        /// The fixed UserID and FileSystemAccess.NONE mean no real user identity or file access is
        /// supplied.
        /// </summary>
        public static IList<IAPIConnector> GetAllConnectors(
            ConnectorFactory connectorFactory,
             IConnectorContext connectorContext,
             IConnectorSettingsService connectorSettingsService,
             IEncryptor paramEncryptor,
             IQwcLogger logger
        )
        {
            //Used to get connectors - does not need user credentials
            ConnectorCfg cfg = new ConnectorCfg
            {
                ConnectorContext = connectorContext,
                ConnectorSettings = connectorSettingsService.Get(),
                UserID = "NA_UserIndependentInMemoryList_UserID",
                FileSystemAccess = FileSystemAccess.NONE,

                GetUserSpecificCache = () => PlaceholderCache.Default,
                GetUserSpecificSettingsStorer = () => new InMemorySettingsStorer(logger),
                GetUserSpecificAPICallLogger = () => new APIConnectorInterfaces.Implementations.NullApiUsageTracker(),
                GetLogger = () => new APIConnectorInterfaces.Implementations.NullLogger(),
                GetConnectorAndUserScopedInMemoryStore = () => new APIConnectorInterfaces.Interfaces.Connector_Services.InMemoryStore(),
                GetConnectorScopedInMemoryStore = () => new APIConnectorInterfaces.Interfaces.Connector_Services.InMemoryStore(),
                ParamEncryptor = paramEncryptor,

                GetConnectorAndUserScopedSerializationServiceCreator = (scope) =>
                    new InMemorySerialisationService(scope),
                GetConnectorScopedSerializationServiceCreator = (scope) =>
                    new InMemorySerialisationService(scope),
                OAuth2AccessTokenCachingService = new InMemoryOAuth2AccessTokenCachingService()

            };

            // The factory reports per-connector creation errors through the out dictionary, keyed
            // by connector id. They are only logged here, so the caller gets whatever list the
            // factory returned and never sees the exceptions.
            var connectors = connectorFactory.GetAllConnectors(cfg, out Dictionary<string, Exception> _connectorExceptions);
            if (_connectorExceptions.Any())
                foreach (var connectorException in _connectorExceptions)
                {
                    var connectorId = connectorException.Key;
                    var exception = connectorException.Value;
                    logger.Error(typeof(ConnectorMetadataHelper), exception, "Could not create connector '" + connectorId + "'");
                }

            return connectors;
        }

        /// <summary>
        /// isWsp only switches the package name, id, titles and help file; source configurations
        /// are built from both lists either way. Each allowed source ends up twice: as an option of
        /// the sourceType dropdown and as an entry in SourceConfigurationsDictionary keyed by its
        /// id.
        /// </summary>
        public static ConnectorMetadata GetConnectorMetadata(IList<IAPIConnector> metadataConnectors, IList<IAPIConnector> wspConnectors, ISourceFilter sourceFilter, bool isWsp = false)
        {
            var connectorMetadata = new ConnectorMetadata();
            connectorMetadata.Name = isWsp ? "QvWebStorageProviderConnectorPackage" : "CaldaRix";
            connectorMetadata.Id = isWsp ? "QWSPC" : "QWC";
            connectorMetadata.Title = isWsp ? "Garvovex Web Storage Provider Connectors" : "Garvovex Web Connectors";
            connectorMetadata.TitleFragment = isWsp ? "Garvovex Web Storage Provider Connectors" : "Garvovex Web Connectors";
            connectorMetadata.Version = VersionUtils.GetProductVersion();
            connectorMetadata.VersionTag = "Prototype";
            connectorMetadata.Revision = VersionUtils.GetRevision();
            connectorMetadata.HelpUrl = isWsp ? "WebStorageProviderPackage_CONNECTOR_HELP_FILE.pdf" : "WebPackage_CONNECTOR_HELP_FILE.pdf";
            connectorMetadata.SelectPrerequisiteType = SelectPrerequisiteType.GeneratesStatement;
            connectorMetadata.RequiredSelectProperties = new List<Property>();
            connectorMetadata.ExecutionOptionsProperties = new List<Property>();

            // Each mapping ties a source type name and format to a QVX field type, attribute type
            // and output pattern. Date, time and timestamp use source format "DoNotFormat" with
            // unsigned-integer fields, while int maps to a signed integer with source length 4.
            List<TypeMappingInfo> typeMappings = new List<TypeMappingInfo>();

            typeMappings.Add(CreateTypeMapping("int", 4, null, QvxFieldType.QVX_SIGNED_INTEGER, FieldAttrType.INTEGER, null, "Int32"));
            typeMappings.Add(CreateTypeMapping("date", 0, "DoNotFormat", QvxFieldType.QVX_UNSIGNED_INTEGER, FieldAttrType.DATE, "YYYY-MM-DD", "Date"));
            typeMappings.Add(CreateTypeMapping("time", 0, "DoNotFormat", QvxFieldType.QVX_UNSIGNED_INTEGER, FieldAttrType.TIME, "hh:mm:ss.ffffff", "Time"));
            typeMappings.Add(CreateTypeMapping("timestamp", 0, "DoNotFormat", QvxFieldType.QVX_UNSIGNED_INTEGER, FieldAttrType.TIMESTAMP, "YYYY-MM-DD hh:mm:ss.ffffff", "DateTime"));
            typeMappings.Add(CreateTypeMapping("interval", 0, null, QvxFieldType.QVX_UNSIGNED_INTEGER, FieldAttrType.INTERVAL, "d hh:mm:ss.ffffff", "Interval"));
            connectorMetadata.InitializeDefaultTypeMappings(typeMappings);

            // This single OptionsList is handed to the dropdown property below and only receives
            // the source entries near the end of the method. Because the property holds the same
            // object, those later additions show up in its choices.
            var options = new Garvovex.Connectors.SDK.Common.DataContracts.OptionsList()
            {
                CollectionProperty = ""
            };

            // The "default" option always comes first and matches the "default"
            // SourceConfiguration added below.
            options.Items.Add(new NameValuePair("Select source...", "default"));

            // Two properties share the name "sourceType". This one is the visible select input
            // used as the selection property; the next one is hidden (InputType "none") and sits
            // inside the default configuration.
            var sourceConfigSelectionProperty = new Property("sourceType", "Source type:")
            {
                Value = "",
                Description = "The source selection type used to pick the appropriate source configuration",
                GroupName = "",
                InputType = "select",
                Emit = EmitType.String,
                NativeName = null,
                StyleName = "",
                InputOptions = options,
                SubPropertyList = null,
                AttributeConditionList = null,
                Commands = null,
                IsRequired = false,
                DependencyIndex = 0,
                ValidationRules = null,
                MetadataTag = "",
            };

            List<Property> sourceConfigPropertiesList = new List<Property>();
            sourceConfigPropertiesList.Add(sourceConfigSelectionProperty);
            connectorMetadata.SourceConfigurationSelectionProperties = sourceConfigPropertiesList;

            var sourceTypeProperty = new Property("sourceType", "Source type:")
            {
                Value = "",
                Description = "The source selection type used to pick the appropriate source configuration",
                GroupName = "",
                InputType = "none",
                Emit = EmitType.String,
                NativeName = null,
                StyleName = "",
                SubPropertyList = null,
                AttributeConditionList = null,
                Commands = null,
                IsRequired = false,
                DependencyIndex = 0,
                ValidationRules = null,
                MetadataTag = "",
            };
            List<Property> propertiesList = new List<Property>();
            propertiesList.Add(sourceTypeProperty);

            var defaultSourceConfiguration = new SourceConfiguration(
                "default",
                "Select source...",
                SelectPrerequisiteType.GeneratesStatement,
                false,
                propertiesList)
            {
                CustomMetadata = "",
                RequiredSelectProperties = new List<Property>(),
                SelectScriptCommands = new List<CommandInfo>(),
            };

            // The default configuration goes in before the per-connector ones, which are added
            // afterwards in DisplayName order.
            connectorMetadata.SourceConfigurationsDictionary["default"] = defaultSourceConfiguration;

            // allSources keeps discovery order (regular connectors, then web storage ones) and
            // feeds the dropdown, while sourceConfigurations is keyed by id. A repeated id
            // replaces the earlier configuration in the dictionary but appears twice in
            // allSources.
            List<NameValuePair> allSources = new List<NameValuePair>();
            Dictionary<string, SourceConfiguration> sourceConfigurations = new Dictionary<string, SourceConfiguration>();

            foreach (var connector in metadataConnectors)
            {
                var connectorId = connector.ConnectorId;
                // The filter is checked before any property work, so a disallowed connector adds
                // neither an option nor a configuration.
                if (!sourceFilter.Allow(connectorId))
                    continue;

                var connectorPropertiesList = CreateConnectionProperties(connector, connectorId, sourceFilter);

                allSources.Add(new NameValuePair(connector.Name, connectorId));
                var sourceConfig = new SourceConfiguration( connectorId, connector.Name, SelectPrerequisiteType.GeneratesStatement, false, connectorPropertiesList)
                {
                    CustomMetadata = sourceFilter.IncludeInAddData(connectorId) ? "includeInAddData" : "",
                    RequiredSelectProperties = new List<Property>(),
                    SelectScriptCommands = new List<CommandInfo>()
                };

                sourceConfigurations[connectorId] = sourceConfig;
            }

            foreach (var connector in wspConnectors)
            {
                // The prefixed id is what the filter checks, what the dropdown option carries and
                // what keys the dictionary entry and connection properties.
                var connectorId = QwcIntegratedHelpers.FileSourcePrefix + connector.ConnectorId;
                if (!sourceFilter.Allow(connectorId))
                    continue;

                var connectorPropertiesList = CreateConnectionProperties(connector, connectorId, sourceFilter);

                allSources.Add(new NameValuePair(connector.Name, connectorId));
                var sourceConfig = new SourceConfiguration( connectorId, connector.Name, SelectPrerequisiteType.GeneratesStatement, false, connectorPropertiesList)
                {
                    CustomMetadata = "",
                    RequiredSelectProperties = new List<Property>(),
                    SelectScriptCommands = new List<CommandInfo>()
                };

                sourceConfigurations[connectorId] = sourceConfig;
            }

            // Dropdown options follow allSources order, unsorted, after the "Select source..."
            // entry.
            foreach (var sourceConfig in allSources)
                options.Items.Add(new NameValuePair(sourceConfig.Name, sourceConfig.Value));

            // Unlike the dropdown options, the configurations are added sorted by DisplayName.
            foreach (var sourceConfig in sourceConfigurations.OrderBy(s => s.Value.DisplayName))
                connectorMetadata.SourceConfigurationsDictionary.Add(sourceConfig.Key, sourceConfig.Value);


            return connectorMetadata;
        }

        /// <summary>
        /// The source side gets an empty format-option list and IsBit false. The QVX side
        /// suppresses data for nulls and has target length 0. fieldFormat and targetTypeName are
        /// set on the objects after construction.
        /// </summary>
        private static TypeMappingInfo CreateTypeMapping(
            string sourceType,
            int sourceLength,
            string sourceFormat,
            QvxFieldType fieldType,
            FieldAttrType fieldAttrType,
            string fieldFormat,
            string targetTypeName
            )
        {
            SourceTypeMetadata stm = new SourceTypeMetadata(
                sourceSystemType: sourceType,
                sourceLength: sourceLength,
                sourceFormat: sourceFormat,
                sourceFormatOptions: new List<NameValuePair>()
            );
            stm.IsBit = false;

            QvxTargetTypeMetadata qvxTargetType = new QvxTargetTypeMetadata(
                fieldType: fieldType,
                fieldAttrType: fieldAttrType,
                nullRepresentation: QvxNullRepresentation.QVX_NULL_FLAG_SUPPRESS_DATA,
                targetFieldLength: 0
                );
            qvxTargetType.FieldFormat = fieldFormat;
            return new TypeMappingInfo(stm, qvxTargetType) { QvxTargetTypeConfigurationName = targetTypeName };
        }

        /// <summary>
        /// Returns a hidden sourceType property followed by the connector's connection properties.
        /// When TableMetadataHelper finds no connection table, the list holds only the sourceType
        /// property. sourceId is the configuration's id, including the file-source prefix for web
        /// storage connectors.
        /// </summary>
        private static List<Property> CreateConnectionProperties(
            IAPIConnector connector,
            string sourceId,
            ISourceFilter sourceFilter
            )
        {
            var props = new List<Property>();

            var sourceTypeProperty = new Property("sourceType", "sourceType")
            {
                InputType = "none",
                Value = "",
                Description = "",
                GroupName = "",
                StyleName = "",
                MetadataTag = ""
            };
            props.Add(sourceTypeProperty);

            TableDefinition connectionDefinition = TableMetadataHelper.GetConnectionTable(connector, sourceId, sourceFilter);
            if (connectionDefinition != null)
                props.AddRange(TableMetadataHelper.GetConnectionProperties(connectionDefinition));
            return props;
        }
    }
}
