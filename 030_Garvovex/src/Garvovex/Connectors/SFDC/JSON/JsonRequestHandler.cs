/*
 * Maps the JSON command names this connector answers to the command objects and parameter
 * factories that serve them. RegisterCommands resolves each command and its parameters factory
 * from the Autofac container and registers the pair under a fixed name. The container must
 * therefore hold a registration for every type listed. Connection info is typed with the
 * connector's own connection properties. The authenticate-URL and token commands are the
 * connector's own classes.
 */
using Autofac;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SFDC.DataContracts;

namespace Garvovex.Connectors.SFDC.JSON
{
    public class JsonRequestHandler : JsonRequestHandlerBase
    {
        public JsonRequestHandler(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// Resolution is eager: a type missing from the container makes Resolve throw here, while
        /// the handler registers its commands.
        /// </summary>
        protected override void RegisterCommands(IContainer container)
        {
            // Each call pairs a command name with a command instance and the factory that builds
            // its parameters; changing a name string changes the name the command is registered
            // under.
            RegisterCommand(
                "getDataSources",
                container.Resolve<GetDataSourcesCommand>(),
                container.Resolve<GetDataSourcesCommandParametersFactory>());

            RegisterCommand(
                "getConnectionString",
                container.Resolve<GetConnectionStringCommand>(),
                container.Resolve<GetConnectionStringCommandParametersFactory>());

            // The generic argument ties this command to the connector's own connection properties
            // type.
            RegisterCommand(
                "getConnectionInfo",
                container.Resolve<GetConnectionInfoCommand<SFDCConnectionProperties>>(),
                container.Resolve<GetConnectionInfoCommandParametersFactory>());

            RegisterCommand(
                "testConnection",
                container.Resolve<TestConnectionCommand>(),
                container.Resolve<TestConnectionCommandParametersFactory>());

            RegisterCommand(
                "getDatabases",
                container.Resolve<GetDatabasesCommand>(),
                container.Resolve<GetDatabasesCommandParametersFactory>());

            RegisterCommand(
                "getOwners",
                container.Resolve<GetOwnersCommand>(),
                container.Resolve<GetOwnersCommandParametersFactory>());

            RegisterCommand(
                "getTables",
                container.Resolve<GetTablesCommand>(),
                container.Resolve<GetTablesCommandParametersFactory>());

            RegisterCommand(
                "getFields",
                container.Resolve<GetFieldsCommand>(),
                container.Resolve<GetFieldsCommandParametersFactory>());

            RegisterCommand(
                "getPreview",
                container.Resolve<GetPreviewCommand>(),
                container.Resolve<GetPreviewCommandParametersFactory>());

            RegisterCommand(
                "getSelectScript",
                container.Resolve<GetSelectScriptCommand>(),
                container.Resolve<GetSelectScriptCommandParametersFactory>());

            RegisterCommand(
                "getRawScript",
                container.Resolve<GetRawScriptCommand>(),
                container.Resolve<GetRawScriptCommandParametersFactory>());

            RegisterCommand(
                "getConnectorCapabilities",
                container.Resolve<GetConnectorCapabilitiesCommand>(),
                container.Resolve<GetConnectorCapabilitiesCommandParametersFactory>());

            RegisterCommand(
                "getSelectInfo",
                container.Resolve<GetSelectInfoCommand>(),
                container.Resolve<GetSelectInfoCommandParametersFactory>());

            RegisterCommand(
                "executeCommand",
                container.Resolve<ExecuteCommandCommand>(),
                container.Resolve<ExecuteCommandCommandParametersFactory>());

            RegisterCommand("evaluatePropertyChange",
                container.Resolve<EvaluatePropertyChangeCommand>(),
                container.Resolve<EvaluatePropertyChangeCommandParametersFactory>());

            RegisterCommand("getGeneratedScript",
                container.Resolve<GetGeneratedScriptCommand>(),
                container.Resolve<GetGeneratedScriptCommandParametersFactory>());

            // Qualified with JSON.Commands to resolve the connector's own command class, which
            // builds the authorize URL from environment-specific settings.
            RegisterCommand("getAuthenticateUrl",
                container.Resolve<JSON.Commands.GetAuthenticateUrlCommand>(),
                container.Resolve<GetAuthenticateUrlCommandParametersFactory>());

            // This is likewise the connector's own token command, which also encrypts the returned
            // id URL.
            RegisterCommand("getToken",
                container.Resolve<JSON.Commands.GetTokenCommand>(),
                container.Resolve<GetTokenCommandParametersFactory>());
        }
    }
}
