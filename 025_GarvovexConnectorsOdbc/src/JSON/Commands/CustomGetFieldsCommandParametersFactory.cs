/*
 * For a getFields request, rewrites the Snowflake role in the connection string from custom
 * properties found at user parameter index 5, then delegates to the stock
 * GetFieldsCommandParametersFactory with the same arguments.
 */
using Garvovex.Connectors.SDK.Common.Commands;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class CustomGetFieldsCommandParametersFactory : ICommandParametersFactory
    {
        /// <summary>
        /// A single stateless delegate created with the instance and reused for every request.
        /// </summary>
        private readonly GetFieldsCommandParametersFactory _factory = new GetFieldsCommandParametersFactory();

        public ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            connectionString = OdbcCommandsUtils.OverrideCustomRole(userParameters, connectionString, 5);
            return _factory.Create(connectionString, userId, credentialsConnectionString, userParameters);
        }
    }
}
