using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.Commands;
using Unity;

namespace Garvovex.Connectors.SDK.Common.JSON
{
    public interface IJsonRequestHandler
    {
        /// <summary>Answers one JSON request with a JSON reply; failures become a reply with success false.</summary>
        string HandleRequest(ICommandContext commandContext, string jsonRequest);
    }

    /// <summary>
    /// A JSON request: {"method": "getTables", "connectionString": "...", "credentialsConnectionString": "...", "params": ["db", "owner"]}.
    /// </summary>
    [DataContract]
    public class JsonRequest
    {
        [DataMember(Name = "method")]
        public string Method { get; set; }

        [DataMember(Name = "connectionString")]
        public string ConnectionString { get; set; }

        [DataMember(Name = "credentialsConnectionString")]
        public string CredentialsConnectionString { get; set; }

        [DataMember(Name = "params")]
        public string[] Parameters { get; set; }
    }

    /// <summary>
    /// Dispatches JSON requests by method name to the commands a connector registers.
    /// </summary>
    public abstract class JsonRequestHandlerBase : IJsonRequestHandler
    {
        private readonly Dictionary<string, KeyValuePair<IConnectorCommand, ICommandParametersFactory>> commands =
            new Dictionary<string, KeyValuePair<IConnectorCommand, ICommandParametersFactory>>();

        protected JsonRequestHandlerBase(IUnityContainer container)
        {
            // This is a virtual call from the base constructor. The override runs before the
            // derived constructor's body, so it cannot use fields that body sets.
            RegisterCommands(container);
        }

        protected JsonRequestHandlerBase(Autofac.IContainer container)
        {
            // The same ordering rule as the Unity constructor applies.
            RegisterCommands(container);
        }

        protected virtual void RegisterCommands(IUnityContainer container)
        {
        }

        protected virtual void RegisterCommands(Autofac.IContainer container)
        {
        }

        /// <summary>Names match as written, case included; a later registration replaces an earlier one.</summary>
        protected void RegisterCommand(string name, IConnectorCommand command, ICommandParametersFactory parametersFactory)
        {
            commands[name] = new KeyValuePair<IConnectorCommand, ICommandParametersFactory>(command, parametersFactory);
        }

        public string HandleRequest(ICommandContext commandContext, string jsonRequest)
        {
            DataContractResponse response;
            try
            {
                var request = JsonUtils.ParseJson<JsonRequest>(jsonRequest);
                // Input that parses to null, such as the JSON literal null, or an unregistered
                // method gives a failure reply instead of an exception.
                if (request?.Method == null || !commands.TryGetValue(request.Method, out var entry))
                {
                    response = new DataContractResponse { Success = false, ErrorMessage = "Unknown method: " + request?.Method };
                }
                else
                {
                    // Missing params become an empty array, so factories never see null. A null
                    // commandContext fails here and lands in the generic catch below.
                    var parameters = entry.Value.Create(request.ConnectionString, commandContext.UserId, request.CredentialsConnectionString, request.Parameters ?? new string[0]);
                    response = entry.Key.Execute(commandContext, parameters);
                }
            }
            catch (UserNotificationException e)
            {
                // User-facing errors keep their title and are not logged.
                response = new DataContractResponse { Success = false, ErrorTitle = e.Title, ErrorMessage = e.Message };
            }
            catch (Exception e)
            {
                LoggingService.GetLog().Error("JSON request failed", e);
                // The innermost exception's message is returned, e.g. the text of the error a
                // wrapper was built around.
                response = new DataContractResponse { Success = false, ErrorMessage = e.GetBaseException().Message };
            }
            // This is outside the try, so a failure to serialize the reply reaches the caller.
            return JsonUtils.ToJson(response);
        }
    }
}
