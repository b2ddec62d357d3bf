/*
 * For a getInputOptions request, rewrites the Snowflake role in the connection string from custom
 * properties starting at user parameter index 0, then delegates to the stock
 * GetInputOptionsCommandParametersFactory.
 */
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Factories;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class CustomGetInputOptionsCommandParametersFactory : ICommandParametersFactory
    {
        private readonly GetInputOptionsCommandParametersFactory _factory;

        public CustomGetInputOptionsCommandParametersFactory(IConnectionPropertiesFactory connectionPropertiesFactory)
        {
            // The wrapped factory receives the injected connection properties factory.
            _factory = new GetInputOptionsCommandParametersFactory(connectionPropertiesFactory);
        }

        public ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            // The override runs only when there are at least two parameters and the second is not
            // the literal "role"; with one or no parameters the connection string is left as is.
            if (userParameters.Length > 1 && userParameters[1] != "role")
            {
                connectionString = OdbcCommandsUtils.OverrideCustomRole(userParameters, connectionString,0);
            }

            return _factory.Create(connectionString, userId, credentialsConnectionString, userParameters);
        }
    }
}
