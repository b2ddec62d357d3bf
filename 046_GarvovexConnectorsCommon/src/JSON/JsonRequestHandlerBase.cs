using Garvovex.Connectors.Common.DataContracts;
using Unity;
using Sdk = Garvovex.Connectors.SDK.Common;

namespace Garvovex.Connectors.Common.JSON
{
    public interface IJsonRequestHandler : Sdk.JSON.IJsonRequestHandler
    {
    }

    /// <summary>A connector's own JSON command: user parameters are the request's "params".</summary>
    public interface IJsonRequestCommand
    {
        DataContractResponse Execute(string connectionString, string userId, string credentialsConnectionString, string[] userParameters);
    }

    /// <summary>Dispatches JSON requests by method name (see the new SDK's) to the commands a connector registers.</summary>
    public abstract class JsonRequestHandlerBase : Sdk.JSON.JsonRequestHandlerBase, IJsonRequestHandler
    {
        protected JsonRequestHandlerBase(IUnityContainer container) : base(container)
        {
        }

        protected void RegisterCommand(string name, IJsonRequestCommand command)
        {
            RegisterCommand(name, new JsonRequestCommandAdapter(command));
        }

        protected void RegisterCommand(string name, Sdk.Commands.IConnectorCommand command)
        {
            RegisterCommand(name, command, new Sdk.Commands.CommandParametersFactoryBase());
        }
    }

    public static class JsonUtils
    {
        public static T ParseJson<T>(string json)
        {
            return Sdk.JSON.JsonUtils.ParseJson<T>(json);
        }
    }
}
