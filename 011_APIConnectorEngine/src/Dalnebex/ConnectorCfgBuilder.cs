using APIConnectorEngine.Dalnebex.Connector_Services;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Implementations;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex
{
    using static QwcHelpers;

    public static class ConnectorCfgBuilder
    {
        /// <summary>
        /// Every service except the context, settings and encryptor is a null or in-memory version,
        /// so nothing is cached, logged or written to disk.
        /// </summary>
        public static ConnectorCfg BuildCfg(string userId, IConnectorContext connectorContext, IConnectorSettings connectorSettings)
        {
#pragma warning disable IDE0067, CA2000
            // The objects created here are handed to the config, so the disposal warnings are
            // turned off.
            return new ConnectorCfg
            {
                UserID = userId,
                GetUserSpecificCache = () => NotACache.Default,
                GetUserSpecificSettingsStorer = () => new NullSettingsStorer(),
                GetUserSpecificAPICallLogger = () => new NullApiUsageTracker(),
                GetLogger = () => new NullLogger(),
                GetConnectorAndUserScopedInMemoryStore = () => new InMemoryStore(),
                GetConnectorScopedInMemoryStore = () => new InMemoryStore(),
                FileSystemAccess = FileSystemAccess.NONE,
                GetConnectorAndUserScopedSerializationServiceCreator = (scope) => new InMemorySerialisationService(scope),
                GetConnectorScopedSerializationServiceCreator = (scope) => new InMemorySerialisationService(scope),
                OAuth2AccessTokenCachingService = new InMemoryOAuth2AccessTokenCachingService(),
                ConnectorContext = connectorContext,
                ConnectorSettings = connectorSettings,
                ParamEncryptor = GetUserSettingsEncryptor()
            };
#pragma warning restore IDE0067, CA2000
        } // BuildCfg()

        /// <summary>
        /// Builds a general-purpose connector config that is independent of the connector and user who is running it.
        /// This is appropriate for things that are connector and user-independent such as getting a list of available connectors.
        /// </summary>
        public static ConnectorCfg BuildInstalledConnectorsCfg(IConnectorContext connectorContext, IConnectorSettings connectorSettings)
        {
            // Fixed placeholder user id; user-scoped services here are in-memory or null, so no
            // real user's data is involved.
            var listingInstalledConnectorsUserId = "NA_UserIndependentInMemoryList_UserID";
            return BuildCfg(listingInstalledConnectorsUserId, connectorContext, connectorSettings);
        }

        /// <summary>
        /// Configurations for listing connectors outside a host: dummy settings, standalone or
        /// integrated in Sense.
        /// </summary>
        public static ConnectorCfg StandaloneTestServices => BuildCfg("TestUser", ConnectorContext.Standalone, new NullConnectorSettings());

        public static ConnectorCfg SenseIntegratedTestServices => BuildCfg("TestUser", ConnectorContext.QSEoW_Metadata, new NullConnectorSettings());
    }
} // APIConnectorEngine.Qwc
