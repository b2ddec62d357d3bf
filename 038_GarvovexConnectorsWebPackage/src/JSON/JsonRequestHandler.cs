/*
 * Builds the table that maps JSON request names to commands. The base class receives the Autofac
 * container. The RegisterCommands override resolves a command object and the factory for its
 * parameters for each of twenty request names, and passes each name with its pair to
 * RegisterCommand. Most commands come from the shared SDK command set. getDataSources,
 * getAuthenticateUrl, getToken and getDirectoryInfo use command types specific to this connector,
 * but still use shared SDK parameter factories.
 */
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.WebPackage.Wsp.Commands;
using Autofac;

namespace Garvovex.Connectors.WebPackage.JSON
{
  public class JsonRequestHandler : JsonRequestHandlerBase
  {
    /// <summary>
    /// The body is empty, so all setup with the container is left to the base class constructor.
    /// </summary>
    public JsonRequestHandler(IContainer container) : base(container)
    {
    }

    /// <summary>
    /// Autofac's Resolve throws when a type is not registered, so one missing registration stops
    /// the whole table from being built. Each command and factory is resolved once per call of this
    /// method.
    /// </summary>
    protected override void RegisterCommands(IContainer container)
    {
      // Uses the connector's own data-source command rather than an SDK one, paired with the
      // shared SDK parameter factory.
      RegisterCommand("getDataSources", container.Resolve<Commands.GetQwcDataSourcesCommand>(),
        container.Resolve<SDK.Common.Commands.GetDataSourcesCommandParametersFactory>());

      RegisterCommand("getConnectionString", container.Resolve<SDK.Common.Commands.GetConnectionStringCommand>(),
        container.Resolve<SDK.Common.Commands.GetConnectionStringCommandParametersFactory>());

      // The shared generic command is closed over this connector's WebPackageConnectionProperties
      // data contract.
      RegisterCommand("getConnectionInfo", container.Resolve<SDK.Common.Commands.GetConnectionInfoCommand<DataContracts.WebPackageConnectionProperties>>(),
        container.Resolve<SDK.Common.Commands.GetConnectionInfoCommandParametersFactory>());

      // The authentication URL and token commands are connector-specific, while their parameter
      // factories are the shared SDK ones.
      RegisterCommand("getAuthenticateUrl", container.Resolve<Commands.GetAuthenticateUrlCommand>(),
        container.Resolve<SDK.Common.Commands.GetAuthenticateUrlCommandParametersFactory>());

      RegisterCommand("getToken", container.Resolve<Commands.GetTokenCommand>(),
        container.Resolve<SDK.Common.Commands.GetTokenCommandParametersFactory>());

      RegisterCommand("testConnection", container.Resolve<SDK.Common.Commands.TestConnectionCommand>(),
        container.Resolve<SDK.Common.Commands.TestConnectionCommandParametersFactory>());

      RegisterCommand("getDatabases", container.Resolve<SDK.Common.Commands.GetDatabasesCommand>(),
        container.Resolve<SDK.Common.Commands.GetDatabasesCommandParametersFactory>());

      RegisterCommand("getOwners", container.Resolve<SDK.Common.Commands.GetOwnersCommand>(),
        container.Resolve<SDK.Common.Commands.GetOwnersCommandParametersFactory>());

      RegisterCommand("getTables", container.Resolve<SDK.Common.Commands.GetTablesCommand>(),
        container.Resolve<SDK.Common.Commands.GetTablesCommandParametersFactory>());

      RegisterCommand("getTablesFromHierarchy", container.Resolve<SDK.Common.Commands.GetTablesFromHierarchyCommand>(),
        container.Resolve<SDK.Common.Commands.GetTablesFromHierarchyCommandParametersFactory>());

      RegisterCommand("getFields", container.Resolve<SDK.Common.Commands.GetFieldsCommand>(),
        container.Resolve<SDK.Common.Commands.GetFieldsCommandParametersFactory>());

      RegisterCommand("getPreview", container.Resolve<SDK.Common.Commands.GetPreviewCommand>(),
        container.Resolve<SDK.Common.Commands.GetPreviewCommandParametersFactory>());

      RegisterCommand("getSelectScript", container.Resolve<SDK.Common.Commands.GetSelectScriptCommand>(),
        container.Resolve<SDK.Common.Commands.GetSelectScriptCommandParametersFactory>());

      RegisterCommand("getRawScript", container.Resolve<SDK.Common.Commands.GetRawScriptCommand>(),
        container.Resolve<SDK.Common.Commands.GetRawScriptCommandParametersFactory>());

      RegisterCommand("getConnectorCapabilities", container.Resolve<SDK.Common.Commands.GetConnectorCapabilitiesCommand>(),
        container.Resolve<SDK.Common.Commands.GetConnectorCapabilitiesCommandParametersFactory>());

      RegisterCommand("getSelectInfo", container.Resolve<SDK.Common.Commands.GetSelectInfoCommand>(),
        container.Resolve<SDK.Common.Commands.GetSelectInfoCommandParametersFactory>());

      RegisterCommand("getGeneratedScript", container.Resolve<SDK.Common.Commands.GetGeneratedScriptCommand>(),
        container.Resolve<SDK.Common.Commands.GetGeneratedScriptCommandParametersFactory>());

      RegisterCommand("getInputOptions", container.Resolve<SDK.Common.Commands.GetInputOptionsCommand>(),
        container.Resolve<SDK.Common.Commands.GetInputOptionsCommandParametersFactory>());

      RegisterCommand("executeCommand", container.Resolve<SDK.Common.Commands.ExecuteCommandCommand>(),
        container.Resolve<SDK.Common.Commands.ExecuteCommandCommandParametersFactory>());

      // GetDirectoryInfoCommand is unqualified, so it resolves through the file's using directives
      // rather than SDK.Common.Commands like its factory.
      RegisterCommand("getDirectoryInfo", container.Resolve<GetDirectoryInfoCommand>(),
        container.Resolve<SDK.Common.Commands.GetDirectoryInfoCommandParametersFactory>());
    }
  }
}
