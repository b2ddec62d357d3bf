/*
 * For a getTables request, rewrites the Snowflake role in the connection string from custom
 * properties starting at user parameter index 2, then delegates to the stock
 * GetTablesCommandParametersFactory unchanged.
 */
using Garvovex.Connectors.SDK.Common.Commands;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class CustomGetTablesCommandParametersFactory : ICommandParametersFactory
    {
        private readonly GetTablesCommandParametersFactory _factory = new GetTablesCommandParametersFactory();

        public ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            connectionString = OdbcCommandsUtils.OverrideCustomRole(userParameters, connectionString, 2);
            return _factory.Create(connectionString, userId, credentialsConnectionString, userParameters);
        }
    }
}
