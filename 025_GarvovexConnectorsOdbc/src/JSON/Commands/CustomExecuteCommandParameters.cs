/*
 * Carries the request data for the executeCommand command: the connection string, user id and
 * credentials go to the base class, and three extra strings are serialized under the JSON names in
 * their DataMember attributes.
 */
using System.Runtime.Serialization;

using Garvovex.Connectors.SDK.Common.Commands;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    /// <summary>
    /// Parameters for the executeCommand command.
    /// </summary>
    [DataContract]
    public class CustomExecuteCommandParameters : CommandParametersBase
    {
        public CustomExecuteCommandParameters(string connectionString, string userId, string credentialsConnectionString) 
            : base(connectionString, userId, credentialsConnectionString)
        {
        }

        /// <summary>
        /// Set by CustomExecuteCommandParametersFactory from user parameter position 2 through the
        /// internal setter, like the two properties below.
        /// </summary>
        [DataMember(Name = "jsonString")]
        public string JsonString { get; internal set; }

        [DataMember(Name = "changedPropertyName")]
        public string ChangedPropertyName { get; internal set; }

        [DataMember(Name = "controllerType")]
        public string ControllerType { get; internal set; }
    }
}
