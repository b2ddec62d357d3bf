using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.JSON;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SDK.Common.Commands
{
    public interface ICommandContext
    {
        string UserId { get; }
        EngineCallContext EngineCallContext { get; }
    }

    public class CommandContext : ICommandContext
    {
        public CommandContext(string userId, EngineCallContext engineCallContext)
        {
            UserId = userId;
            EngineCallContext = engineCallContext ?? EngineCallContext.UnavailableEngineCallContext;
        }

        public string UserId { get; private set; }
        public EngineCallContext EngineCallContext { get; private set; }
    }

    public interface ICommandRequestParameters
    {
        string ConnectionStringJson { get; }
        string UserId { get; }
        string CredentialsConnectionString { get; }
        string[] UserParameters { get; }
    }

    [DataContract]
    public class CommandParametersBase : ICommandRequestParameters
    {
        public CommandParametersBase(string connectionString, string userId, string credentialsConnectionString, string[] userParameters = null)
        {
            ConnectionStringJson = connectionString;
            UserId = userId;
            CredentialsConnectionString = credentialsConnectionString;
            UserParameters = userParameters ?? new string[0];
        }

        public string ConnectionStringJson { get; private set; }
        public string UserId { get; private set; }
        public string CredentialsConnectionString { get; private set; }
        public string[] UserParameters { get; private set; }

        /// <summary>The user parameter at index, or null when there are fewer or it is empty.</summary>
        public string GetUserParameter(int index)
        {
            return index < UserParameters.Length && !string.IsNullOrEmpty(UserParameters[index]) ? UserParameters[index] : null;
        }

        /// <summary>The user parameter at index read as a JSON object of name/value pairs.</summary>
        public CustomParametersDictionary GetCustomParameters(int index)
        {
            var json = GetUserParameter(index);
            var result = new CustomParametersDictionary();
            if (json != null)
            {
                foreach (var pair in JsonUtils.ParseJson<Dictionary<string, string>>(json)) result[pair.Key] = pair.Value;
            }
            return result;
        }
    }

    public interface ICommandParametersFactory
    {
        ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters);
    }

    /// <summary>Hands the fixed and the user parameters on as they came.</summary>
    public class CommandParametersFactoryBase : ICommandParametersFactory
    {
        public virtual ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            return new CommandParametersBase(connectionString, userId, credentialsConnectionString, userParameters);
        }
    }

    public interface IConnectorCommand
    {
        DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters);
    }

    [DataContract]
    public class DataContractResponse
    {
        [DataMember(Name = "success")]
        public bool Success { get; set; }

        [DataMember(Name = "errorMessage", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "errorTitle", EmitDefaultValue = false)]
        public string ErrorTitle { get; set; }
    }

    /// <summary>A reply base with its outcome, a message for the user and the detail behind it (e.g. the source's own error).</summary>
    [DataContract]
    public class Info : DataContractResponse
    {
        public Info(string errorMessage, string detailErrorMessage, bool success)
        {
            ErrorMessage = errorMessage;
            DetailErrorMessage = detailErrorMessage;
            Success = success;
        }

        [DataMember(Name = "detailErrorMessage", EmitDefaultValue = false)]
        public string DetailErrorMessage { get; set; }

        /// <summary>The message for the user.</summary>
        public string Message => ErrorMessage;
    }

    /// <summary>A successful reply carrying one named value.</summary>
    [DataContract]
    public class ValueResponse : DataContractResponse
    {
        public ValueResponse(object value)
        {
            Success = true;
            Value = value;
        }

        [DataMember(Name = "qResult")]
        public object Value { get; set; }
    }

    /// <summary>Properties a request carries in a user parameter.</summary>
    public static class CommandUtils
    {
        /// <summary>The user parameter at index as a JSON array of properties; null when absent or not an array.</summary>
        public static List<Property> GetPropertiesFromUserParameters(string[] userParameters, int index)
        {
            var json = GetJson(userParameters, index, '[');
            return json == null ? null : json.ParseJson<List<Property>>();
        }

        /// <summary>The user parameter at index as connection properties ({"connectionProperties": [...]}); null when absent or not an object.</summary>
        public static List<Property> GetConnectionPropertiesFromUserParameters(string[] userParameters, int index)
        {
            var json = GetJson(userParameters, index, '{');
            return json == null ? null : json.ParseJson<ConnectionProperties>()?.PropertiesList;
        }

        private static string GetJson(string[] userParameters, int index, char start)
        {
            var value = userParameters != null && index < userParameters.Length ? userParameters[index]?.Trim() : null;
            return !string.IsNullOrEmpty(value) && value[0] == start ? value : null;
        }
    }
}
