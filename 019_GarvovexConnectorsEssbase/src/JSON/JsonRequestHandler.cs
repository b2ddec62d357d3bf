/*
 * Links each request method name to a command object and the factory that builds that command's
 * parameters. Both are resolved from the Unity container passed to the constructor. Every command
 * comes from the SDK command namespace, and connection info is typed to
 * EssbaseConnectionProperties. So its result carries the data sources and server locales that this
 * connector adds to the connection properties.
 */
using Unity;
using Garvovex.Connectors.Essbase.DataContracts;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.JSON;

namespace Garvovex.Connectors.Essbase.JSON
{
    public class JsonRequestHandler : JsonRequestHandlerBase
    {
        /// <summary>
        /// Creates an instance of JsonRequestHandler class
        /// </summary>
        /// <param name="container">The Unity container</param>
        public JsonRequestHandler(IUnityContainer container)
            : base(container) { }

        /// <summary>
        /// Each call registers three things: the name a request uses, the resolved command instance
        /// and its matching parameter factory. Adding a request means adding a line here with all
        /// three. The container is the one handed to this method, so any type listed here must be
        /// resolvable from it.
        /// </summary>
        protected override void RegisterCommands(IUnityContainer container)
        {
            RegisterCommand("getConnectionString", container.Resolve<GetConnectionStringCommand>(), container.Resolve<GetConnectionStringCommandParametersFactory>());
            // The command is closed over EssbaseConnectionProperties, not the base properties
            // type, so the Essbase-specific dataSources and serverLocales members belong to its
            // contract.
            RegisterCommand("getConnectionInfo", container.Resolve<GetConnectionInfoCommand<EssbaseConnectionProperties>>(), container.Resolve<GetConnectionInfoCommandParametersFactory>());
            RegisterCommand("testConnection", container.Resolve<TestConnectionCommand>(), container.Resolve<TestConnectionCommandParametersFactory>());
            RegisterCommand("getDatabases", container.Resolve<GetDatabasesCommand>(), container.Resolve<GetDatabasesCommandParametersFactory>());
            RegisterCommand("getOwners", container.Resolve<GetOwnersCommand>(), container.Resolve<GetOwnersCommandParametersFactory>());
            RegisterCommand("getTables", container.Resolve<GetTablesCommand>(), container.Resolve<GetTablesCommandParametersFactory>());
            RegisterCommand("getTablesFromHierarchy", container.Resolve<GetTablesFromHierarchyCommand>(), container.Resolve<GetTablesFromHierarchyCommandParametersFactory>());
            RegisterCommand("getFields", container.Resolve<GetFieldsCommand>(), container.Resolve<GetFieldsCommandParametersFactory>());
            RegisterCommand("getPreview", container.Resolve<GetPreviewCommand>(), container.Resolve<GetPreviewCommandParametersFactory>());
            RegisterCommand("getSelectScript", container.Resolve<GetSelectScriptCommand>(), container.Resolve<GetSelectScriptCommandParametersFactory>());
            RegisterCommand("getSelectInfo", container.Resolve<GetSelectInfoCommand>(), container.Resolve<GetSelectInfoCommandParametersFactory>());
            RegisterCommand("getGeneratedScript", container.Resolve<GetGeneratedScriptCommand>(), container.Resolve<GetGeneratedScriptCommandParametersFactory>());
            RegisterCommand("executeCommand", container.Resolve<ExecuteCommandCommand>(), container.Resolve<ExecuteCommandCommandParametersFactory>());
            // This name starts with a capital letter, unlike the other names here, and a request
            // has to use it exactly as written.
            RegisterCommand("ExecuteSql", container.Resolve<ExecuteSqlCommand>(), container.Resolve<ExecuteSqlCommandParametersFactory>());
        }
    }
}
