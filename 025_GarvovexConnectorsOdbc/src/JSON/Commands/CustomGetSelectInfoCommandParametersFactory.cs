/*
 * Builds CustomGetSelectInfoCommandParameters from the connection string, user id and credentials;
 * userParameters are ignored, so extra request parameters have no effect.
 */
using Garvovex.Connectors.SDK.Common.Commands;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class CustomGetSelectInfoCommandParametersFactory : ICommandParametersFactory
    {
        public ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            return new CustomGetSelectInfoCommandParameters(connectionString, userId, credentialsConnectionString);
        }
    }
}
