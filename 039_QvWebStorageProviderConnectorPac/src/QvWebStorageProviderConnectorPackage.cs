/*
 * Adapts a generic web connector package to file-storage sources by overriding a few SDK pieces
 * and wiring up its commands. JsonRequestHandlerStorageProvider dispatches requests by name,
 * resolving each command and its parameter factory from the Autofac container. For the mock
 * storage source, the authenticate-URL, token and test-connection overrides return fixed answers
 * instead of calling the base implementation. Every other source falls through to the base class.
 * The properties factory strips a "File_" prefix from the source type and keeps the result as the
 * redirect source id, and the query parser turns load statements into binary-file table
 * descriptors.
 */
using Autofac;
using Autofac.Core;
using Autofac.Features.AttributeFilters;
using Newtonsoft.Json;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.WebPackage;
using Garvovex.Connectors.WebPackage.Commands;
using Garvovex.Connectors.WebPackage.DataContracts;
using GarvovexView.Qvx.QvxLibrary;
using System;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;

namespace QvWebStorageProviderConnectorPackage
{
    /// <summary>
    /// Command override registered for getAuthenticateUrl; it changes behaviour only for the mock
    /// storage source.
    /// </summary>
    public class GetAuthenticateUrlCommandStorageProvider : GetAuthenticateUrlCommand
    {
        public GetAuthenticateUrlCommandStorageProvider(IConnectionPropertiesFactory connectionPropertiesFactory,
            ISourceMetadataService sourceMetadataService,
            IConnectorMetadataService connectorMetadataService,
            IOAuthFlowStateMgr oauthFlowStateMgr,
            APIConnectorInterfaces.Interfaces.Connector_Services.IQwcLogger logger,
            Garvovex.Connectors.WebPackage.QWC.IQwcConnectorFactory qwc)
            : base(connectionPropertiesFactory, sourceMetadataService, connectorMetadataService, oauthFlowStateMgr, logger, qwc)
        {
        }

        /// <summary>
        /// Mock storage gets a redirect URL built from application configuration, so no real OAuth
        /// provider is contacted; other sources use the base URL logic unchanged.
        /// </summary>
        public override string GetUrl(
            ICommandContext commandContext,
            string sourceId,
            ConnectionProperties properties)
        {
            if (sourceId == StorageProviderSourceIds.MockStorage)
            {
                // Read from the appSettings section on every call; a missing key gives null, which
                // the blank check below treats like an empty value.
                string mockStorageProviderOAuthRedirectUrlBase = System.Configuration.ConfigurationManager.AppSettings.Get("MockStorageProviderOAuthRedirectUrlBase");
                if (!string.IsNullOrWhiteSpace(mockStorageProviderOAuthRedirectUrlBase))
                {
                    // Plain concatenation with no separator handling, so a configured base ending
                    // in '/' yields '//' before customdata.
                    string redirectUrl = mockStorageProviderOAuthRedirectUrlBase + "/customdata/64/QvWebStorageProviderConnectorPackage/web/MockRedirectPage.html";
                    return redirectUrl;
                }
                else
                {
                    // Fallback used when the setting is absent, empty or whitespace-only.
                    return "http://storage-vendor.example";
                }
            }

            return base.GetUrl(commandContext, sourceId, properties);
        }
    }


    /// <summary>
    /// Command override registered for getToken; mock storage receives a canned token instead of
    /// exchanging pinOrCode.
    /// </summary>
    public class GetTokenCommandStorageProvider : GetTokenCommand
    {
        /// <summary>
        /// The encryptor is chosen by the "ParamEncryptor" key through Autofac's KeyFilter
        /// attribute, which takes effect only if this type's registration enables attribute
        /// filtering.
        /// </summary>
        public GetTokenCommandStorageProvider(
            [KeyFilter("ParamEncryptor")] APIConnectorInterfaces.Interfaces.Connector_Services.IEncryptor paramEncryptor,
            IConnectionPropertiesFactory connectionPropertiesFactory,
            IOAuthFlowStateMgr oauthFlowStateMgr,
            APIConnectorInterfaces.Interfaces.Connector_Services.IQwcLogger logger,
            Garvovex.Connectors.WebPackage.QWC.IQwcConnectorFactory qwc)
            : base(paramEncryptor, connectionPropertiesFactory, oauthFlowStateMgr, logger, qwc)
        {

        }
        public override string GetToken(
            ICommandContext commandContext,
            string sourceId,
            ConnectionProperties properties,
            string pinOrCode)
        {
            if (sourceId == StorageProviderSourceIds.MockStorage)
            {
                // Fixed JSON token object with oAuthLevel 2 and null refreshToken, token and
                // tokenSecret; pinOrCode and the connection properties are ignored.
                string result = @"{""accessToken"":""ACCESS_TOKEN_PLACEHOLDER"",""createdDate"":""07 Mar 2017 18:29:18"",""expirationDate"":"""",""extraInfoForUI"":""User: mock.user@mail.example"",""oAuthLevel"":2,""refreshToken"":null,""token"":null,""tokenSecret"":null}";
                return result;
            }
            return base.GetToken(commandContext, sourceId, properties, pinOrCode);
        }
    }

    /// <summary>
    /// Maps JSON request command names to the command objects and parameter factories that serve
    /// them.
    /// </summary>
    public class JsonRequestHandlerStorageProvider : JsonRequestHandlerBase
    {
        public JsonRequestHandlerStorageProvider(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// Each command and its parameter factory are resolved from the container when this method
        /// runs, and are handed to RegisterCommand as instances.
        /// </summary>
        protected override void RegisterCommands(IContainer container)
        {
            this.RegisterCommand("getConnectionString", (IConnectorCommand)container.Resolve<GetConnectionStringCommand>(), (ICommandParametersFactory)container.Resolve<GetConnectionStringCommandParametersFactory>(), false);
            this.RegisterCommand("getConnectionInfo", (IConnectorCommand)container.Resolve<GetConnectionInfoCommand<WebPackageConnectionProperties>>(), (ICommandParametersFactory)container.Resolve<GetConnectionInfoCommandParametersFactory>(), false);
            // The storage-provider override is resolved here instead of the base
            // GetAuthenticateUrlCommand; this entry and getToken are the only registrations
            // passing true as the last argument.
            this.RegisterCommand("getAuthenticateUrl", (IConnectorCommand)container.Resolve<GetAuthenticateUrlCommandStorageProvider>(), (ICommandParametersFactory)container.Resolve<GetAuthenticateUrlCommandParametersFactory>(), true);
            // Resolving GetTokenCommandStorageProvider is what routes mock storage to the canned
            // token.
            this.RegisterCommand("getToken", (IConnectorCommand)container.Resolve<GetTokenCommandStorageProvider>(), (ICommandParametersFactory)container.Resolve<GetTokenCommandParametersFactory>(), true);
            this.RegisterCommand("testConnection", (IConnectorCommand)container.Resolve<TestConnectionCommand>(), (ICommandParametersFactory)container.Resolve<TestConnectionCommandParametersFactory>(), false);
            this.RegisterCommand("getDatabases", (IConnectorCommand)container.Resolve<GetDatabasesCommand>(), (ICommandParametersFactory)container.Resolve<GetDatabasesCommandParametersFactory>(), false);
            this.RegisterCommand("getOwners", (IConnectorCommand)container.Resolve<GetOwnersCommand>(), (ICommandParametersFactory)container.Resolve<GetOwnersCommandParametersFactory>(), false);
            this.RegisterCommand("getTables", (IConnectorCommand)container.Resolve<GetTablesCommand>(), (ICommandParametersFactory)container.Resolve<GetTablesCommandParametersFactory>(), false);
            this.RegisterCommand("getTablesFromHierarchy", (IConnectorCommand)container.Resolve<GetTablesFromHierarchyCommand>(), (ICommandParametersFactory)container.Resolve<GetTablesFromHierarchyCommandParametersFactory>(), false);
            this.RegisterCommand("getFields", (IConnectorCommand)container.Resolve<GetFieldsCommand>(), (ICommandParametersFactory)container.Resolve<GetFieldsCommandParametersFactory>(), false);
            this.RegisterCommand("getPreview", (IConnectorCommand)container.Resolve<GetPreviewCommand>(), (ICommandParametersFactory)container.Resolve<GetPreviewCommandParametersFactory>(), false);
            this.RegisterCommand("getSelectScript", (IConnectorCommand)container.Resolve<GetSelectScriptCommand>(), (ICommandParametersFactory)container.Resolve<GetSelectScriptCommandParametersFactory>(), false);
            this.RegisterCommand("getRawScript", (IConnectorCommand)container.Resolve<GetRawScriptCommand>(), (ICommandParametersFactory)container.Resolve<GetRawScriptCommandParametersFactory>(), false);
            this.RegisterCommand("getSelectInfo", (IConnectorCommand)container.Resolve<GetSelectInfoCommand>(), (ICommandParametersFactory)container.Resolve<GetSelectInfoCommandParametersFactory>(), false);
            this.RegisterCommand("getGeneratedScript", (IConnectorCommand)container.Resolve<GetGeneratedScriptCommand>(), (ICommandParametersFactory)container.Resolve<GetGeneratedScriptCommandParametersFactory>(), false);
            this.RegisterCommand("getInputOptions", (IConnectorCommand)container.Resolve<GetInputOptionsCommand>(), (ICommandParametersFactory)container.Resolve<GetInputOptionsCommandParametersFactory>(), false);
            this.RegisterCommand("executeCommand", (IConnectorCommand)container.Resolve<ExecuteCommandCommand>(), (ICommandParametersFactory)container.Resolve<ExecuteCommandCommandParametersFactory>(), false);
            // Resolves this package's own GetDirectoryInfoCommand, paired with the SDK parameter
            // factory.
            this.RegisterCommand("getDirectoryInfo", (IConnectorCommand)container.Resolve<QvWebStorageProviderConnectorPackage.Commands.GetDirectoryInfoCommand>(), (ICommandParametersFactory)container.Resolve<GetDirectoryInfoCommandParametersFactory>(), false);
        }

    }


    /// <summary>
    /// Connection test that accepts mock storage without opening a source connection.
    /// </summary>
    public class TestConnectionServiceStorageProvider : DefaultTestConnectionService
    {
        public TestConnectionServiceStorageProvider(ISourceConnectionFactory sourceConnectionFactory)
            : base(sourceConnectionFactory)
        {
        }
        public override bool Test(IConnectionProperties properties, out string message, out string detailMessage, EngineCallContext engineCallContext)
        {
            // A missing sourceType property gives null here and falls through to the base test.
            Property sn = properties.GetConnectionProperty("sourceType");
            // Compared with the prefixed id "File_MockStorageConnector", not the stripped form.
            if ((sn != null) && (sn.Value == StorageProviderSourceIds.MockStorage))
            {
                message = string.Empty;
                detailMessage = string.Empty;
                return true;
            }
            return base.Test(properties, out message, out detailMessage, engineCallContext);
        }
    }

    /// <summary>
    /// Builds WebPackageConnectionProperties from a request's property map, adding the source
    /// configurations and the redirect source id.
    /// </summary>
    public class WebStorageProviderPackageConnectionPropertiesFactory : WebPackageConnectionPropertiesFactory
    {
        public WebStorageProviderPackageConnectionPropertiesFactory(IConnectorMetadataService connectorMetadataService, APIConnectorInterfaces.Interfaces.Connector_Services.IQwcLogger logger)
            : base(connectorMetadataService, logger)
        {
        }

        public override ConnectionProperties CreateFromPropertyMap(
            System.Collections.Generic.IDictionary<string, string> map,
            string userId,
            string credentialsConnectionString)
        {
            var connectionProperties = new WebPackageConnectionProperties();
            // Initialize runs before GetRedirectSourceId, so it still sees sourceType with its
            // "File_" prefix.
            Initialize(connectionProperties, map, userId, credentialsConnectionString);
            // Configuration entries whose Value is exactly "default" are dropped, and the rest are
            // copied into an array.
            connectionProperties.SourceConfigs = connectorMetadataService.GetConfigurations().Where(nvp => nvp.Value != "default").ToArray();
            string redirectSourceId = GetRedirectSourceId(map);
            connectionProperties.RedirectSourceId = redirectSourceId;
            return connectionProperties;
        }

        /// <summary>
        /// Returns sourceType with "File_" removed, or null when the key is missing or lacks the
        /// prefix. As a side effect it rewrites map["sourceType"] in place, so the caller's
        /// dictionary changes too.
        /// </summary>
        private static string GetRedirectSourceId(System.Collections.Generic.IDictionary<string, string> map)
        {
            string redirectSourceId = null;
            // Case-sensitive prefix check; a lowercase "file_" is left untouched and gives null.
            if (map.ContainsKey("sourceType") && map["sourceType"].StartsWith("File_"))
            {
                redirectSourceId = map["sourceType"] = map["sourceType"].Remove(0, "File_".Length); // Change from e.g. File_DropboxConnector to DropboxConnector
            }
            return redirectSourceId;
        }
    }

    /// <summary>
    /// Interprets a load-script query as a reference to a single binary file.
    /// </summary>
    public class WebStorageProviderQueryParserService : IQueryParserService
    {
        public Garvovex.Connectors.SDK.Common.Source.SourceQueryDescriptor Parse(
            Garvovex.Connectors.SDK.Common.Source.ISourceConnection sourceConnection,
            string query,
            EngineCallContext engineCallContext,
            GetTableMetadataParameters tableMetadataParameters = null)
        {
            // Extracts the file path and name from the query text alone; the connection, call
            // context and table metadata parameters are not used.
            var result = Garvovex.Connectors.SDK.Common.Utilities.LoadFileStatementParserUtils.ExtractFileInfo(query);
            if (!result.Success)
            {
                // Queries that cannot be parsed are reported to the engine as table-not-found,
                // with the query text in the message.
                throw new QvxPleaseSendReplyException(QvxResult.QVX_TABLE_NOT_FOUND, string.Format("Invalid query: {0}", query));
            }

            // The descriptor keeps the full query alongside the extracted path and name.
            return Garvovex.Connectors.SDK.Common.Source.SourceQueryDescriptor.CreateBinaryFileTableDescriptor(query, result.FilePath, result.FileName);
        }
    }


}
