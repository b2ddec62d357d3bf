using System.Collections.Generic;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Services;
using Newtonsoft.Json.Linq;

namespace Garvovex.Connectors.SDK.Common.Commands
{
    /// <summary>
    /// getInputOptions: user parameter 0 the dialog's current values (a JSON object of name/value,
    /// or a JSON array of properties), 1 the property whose choices are asked, 2 the table key.
    /// </summary>
    public class GetInputOptionsCommandParameters : CommandParametersBase
    {
        public GetInputOptionsCommandParameters(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
            : base(connectionString, userId, credentialsConnectionString, userParameters)
        {
        }

        public ConnectionProperties ConnectionProperties { get; set; }
        /// <summary>
        /// Index 1: the property whose choices are asked.
        /// </summary>
        public string PropertyName => GetUserParameter(1);
        public string TableKey => GetUserParameter(2);

        public CustomParametersDictionary GetDialogValues()
        {
            var json = GetUserParameter(0);
            // Only a value whose first non-blank character is '[' is read as an array; anything
            // else, null included, goes to GetCustomParameters(0).
            if (json == null || !json.TrimStart().StartsWith("[")) return GetCustomParameters(0);
            var result = new CustomParametersDictionary();
            // JArray.Parse throws on malformed JSON, and each element must be an object. Elements
            // without a "name" are skipped, a repeated name keeps its last value, and a missing
            // "value" gives null.
            foreach (var property in JArray.Parse(json))
            {
                var name = (string)property["name"];
                if (name != null) result[name] = (string)property["value"];
            }
            return result;
        }
    }

    /// <summary>Builds the connection properties once, with the parameters.</summary>
    public class GetInputOptionsCommandParametersFactory : ICommandParametersFactory
    {
        private readonly IConnectionPropertiesFactory connectionPropertiesFactory;

        public GetInputOptionsCommandParametersFactory(IConnectionPropertiesFactory connectionPropertiesFactory)
        {
            this.connectionPropertiesFactory = connectionPropertiesFactory;
        }

        public ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            // The connection properties are built here, once per request, from the connection
            // string, user id and credentials string.
            return new GetInputOptionsCommandParameters(connectionString, userId, credentialsConnectionString, userParameters)
            {
                ConnectionProperties = connectionPropertiesFactory.CreateFromConnectionString(connectionString, userId, credentialsConnectionString),
            };
        }
    }

    /// <summary>The choices of a selection property, from the source.</summary>
    public class GetInputOptionsCommand : IConnectorCommand
    {
        private readonly ISourceMetadataService metadataService;

        public GetInputOptionsCommand(ISourceMetadataService metadataService)
        {
            this.metadataService = metadataService;
        }

        public DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters)
        {
            // This cast holds only when the command's parameters come from
            // GetInputOptionsCommandParametersFactory; other parameters throw
            // InvalidCastException.
            var parameters = (GetInputOptionsCommandParameters)requestParameters;
            return new ValueResponse(metadataService.GetItemsByProperty(commandContext, parameters.ConnectionProperties, parameters.GetDialogValues(), parameters.PropertyName, parameters.TableKey));
        }
    }
}
