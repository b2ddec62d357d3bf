/*
 * Binds request command names to command objects resolved from the Unity container.
 * RegisterCommands resolves thirteen commands: eight standard names are written as literals, and
 * five connector-specific names come from CustomCommandNames.
 */
using Unity;
using Garvovex.Connectors.Common.JSON;
using Garvovex.Connectors.Common.JSON.Commands;
using Garvovex.Connectors.DataMarket.DataContracts;
using Garvovex.Connectors.DataMarket.JSON.Commands;

namespace Garvovex.Connectors.DataMarket.JSON
{
    public class JsonRequestHandler : JsonRequestHandlerBase
    {
        public JsonRequestHandler(IUnityContainer container) : base(container)
        {
        }

        protected override void RegisterCommands(IUnityContainer container)
        {
            // Each Resolve runs once here, so each name keeps the one instance the container
            // returned at registration time.
            base.RegisterCommand("getConnectionString", container.Resolve<GetConnectionStringCommand>());
            // GetConnectionInfoCommand is closed over DataMarketConnectionProperties, the type
            // that the connection and metadata classes cast to.
            base.RegisterCommand("getConnectionInfo", container.Resolve<GetConnectionInfoCommand<DataMarketConnectionProperties>>());
            base.RegisterCommand("testConnection", container.Resolve<TestConnectionCommand>());
            base.RegisterCommand("getDatabases", container.Resolve<GetDatabasesCommand>());
            base.RegisterCommand("getOwners", container.Resolve<GetOwnersCommand>());
            base.RegisterCommand("getTables", container.Resolve<GetTablesCommand>());
            base.RegisterCommand("getFields", container.Resolve<GetFieldsCommand>());
            // getPreview and getPreviewData are separate names bound to different command types.
            base.RegisterCommand("getPreview", container.Resolve<GetPreviewCommand>());
            base.RegisterCommand(CustomCommandNames.GetInventoryCommand, container.Resolve<GetInventoryCommand>());
            base.RegisterCommand(CustomCommandNames.GetDatasetInfoCommand, container.Resolve<GetDatasetInfoCommand>());
            base.RegisterCommand(CustomCommandNames.BuildSelectStatementCommand, container.Resolve<BuildSelectStatementCommand>());
            base.RegisterCommand(CustomCommandNames.GetPreviewDataCommand, container.Resolve<GetPreviewDataCommand>());
            base.RegisterCommand(CustomCommandNames.GetLicenseDetailsCommand, container.Resolve<GetLicenseDetailsCommand>());
        }
    }
}
