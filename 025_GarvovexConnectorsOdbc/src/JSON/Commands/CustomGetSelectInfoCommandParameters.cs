/*
 * Parameters for getSelectInfo carry only the base-class data; the connection string given here is
 * read back by CustomGetSelectInfoCommand as ConnectionStringJson.
 */
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.Commands;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    /// <summary>
    /// Parameters for the getSelectInfo command.
    /// </summary>
    [DataContract]
    public class CustomGetSelectInfoCommandParameters : CommandParametersBase
    {
        public CustomGetSelectInfoCommandParameters(string connectionStringJson, string userId, string credentialsConnectionString) 
            : base(connectionStringJson, userId, credentialsConnectionString)
        {
        }
    }
}
