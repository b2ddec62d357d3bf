/*
 * Binds each JSON command name to a command instance and a parameters factory, both resolved from
 * the Autofac container passed to the constructor. Most entries use stock SDK commands and
 * factories. getInputOptions, getTables, getFields and getPreview pair a stock command with a
 * custom factory that rewrites the connection string. getSelectInfo, getDatabases and
 * executeCommand use custom commands.
 */
using Autofac;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.JSON.Commands;


namespace Garvovex.Connectors.Odbc.JSON
{
    public class JsonRequestHandler : JsonRequestHandlerBase
    {
        /// <summary>
        /// The container goes to the base handler, which receives it for RegisterCommands.
        /// </summary>
        public JsonRequestHandler(IContainer container) : base(container)
        {
            // Intentionally left blank
        }

        /// <summary>
        /// Resolve throws if a type isn't registered in the container. Names must match the command
        /// strings callers send exactly.
        /// </summary>
        protected override void RegisterCommands(IContainer container)
        {
            RegisterCommand("getDataSources",
                container.Resolve<GetDataSourcesCommand>(),
                container.Resolve<GetDataSourcesCommandParametersFactory>());
            RegisterCommand("evaluatePropertyChange",
                container.Resolve<EvaluatePropertyChangeCommand>(),
                container.Resolve<EvaluatePropertyChangeCommandParametersFactory>());
            // getOdbcDrivers uses the base parameters factory rather than a command-specific one.
            RegisterCommand("getOdbcDrivers",
                container.Resolve<GetOdbcDriversCommand>(),
                container.Resolve<CommandParametersFactoryBase>());
            RegisterCommand("getConnectionString",
                container.Resolve<GetConnectionStringCommand>(),
                container.Resolve<GetConnectionStringCommandParametersFactory>());
            RegisterCommand("getConnectionInfo",
                container.Resolve<GetConnectionInfoCommand<OdbcConnectionProperties>>(),
                container.Resolve<GetConnectionInfoCommandParametersFactory>());
            RegisterCommand("testConnection",
                container.Resolve<TestConnectionCommand>(),
                container.Resolve<TestConnectionCommandParametersFactory>());
            // This factory must produce the parameter type that CustomGetSelectInfoCommand casts
            // to.
            RegisterCommand("getSelectInfo",
                container.Resolve<CustomGetSelectInfoCommand>(),
                container.Resolve<CustomGetSelectInfoCommandParametersFactory>());
            // The stock command with the custom factory, which applies the role override from
            // index 0.
            RegisterCommand("getInputOptions",
                container.Resolve<GetInputOptionsCommand>(),
                container.Resolve<CustomGetInputOptionsCommandParametersFactory>());
            RegisterCommand("getDatabases",
                container.Resolve<CustomGetDatabasesCommand>(),
                container.Resolve<CustomGetDatabasesCommandParametersFactory>());
            RegisterCommand("getOwners",
                container.Resolve<GetOwnersCommand>(),
                container.Resolve<GetOwnersCommandParametersFactory>());
            // The role is read from user parameter index 2 here and from index 5 for getFields and
            // getPreview.
            RegisterCommand("getTables",
                container.Resolve<GetTablesCommand>(),
                container.Resolve<CustomGetTablesCommandParametersFactory>());
            RegisterCommand("getFields",
                container.Resolve<GetFieldsCommand>(),
                container.Resolve<CustomGetFieldsCommandParametersFactory>());
            RegisterCommand("getPreview",
                container.Resolve<GetPreviewCommand>(),
                container.Resolve<CustomGetPreviewCommandParametersFactory>());
            RegisterCommand("getSelectScript",
                container.Resolve<GetSelectScriptCommand>(),
                container.Resolve<GetSelectScriptCommandParametersFactory>());
            RegisterCommand("getRawScript",
                container.Resolve<GetRawScriptCommand>(),
                container.Resolve<GetRawScriptCommandParametersFactory>());
            RegisterCommand("getConnectorCapabilities",
                container.Resolve<GetConnectorCapabilitiesCommand>(),
                container.Resolve<GetConnectorCapabilitiesCommandParametersFactory>());
            // The custom factory requires at least three user parameters.
            RegisterCommand("executeCommand",
                container.Resolve<CustomExecuteCommand>(),
                container.Resolve<CustomExecuteCommandParametersFactory>());
            RegisterCommand("getAuthenticateUrl",
                container.Resolve<GetAuthenticateUrlCommand>(),
                container.Resolve<GetAuthenticateUrlCommandParametersFactory>());
            RegisterCommand("getToken",
                container.Resolve<GetTokenCommand>(),
                container.Resolve<GetTokenCommandParametersFactory>());
            // Resolves the nested DummyGetGeneratedScriptCommand type as the handler for this
            // name.
            RegisterCommand("getGeneratedScript",
                container.Resolve<GetGeneratedScriptCommand.DummyGetGeneratedScriptCommand>(),
                container.Resolve<GetGeneratedScriptCommandParametersFactory>());
        }
    }
}
