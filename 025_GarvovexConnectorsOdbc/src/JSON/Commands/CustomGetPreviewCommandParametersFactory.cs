/*
 * For a getPreview request, sets EnableHTAPI to false in the connection string, rewrites the
 * Snowflake role from user parameter index 5, and delegates to the stock
 * GetPreviewCommandParametersFactory.
 */
using Garvovex.Connectors.SDK.Common.Commands;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class CustomGetPreviewCommandParametersFactory : ICommandParametersFactory
    {
        private readonly GetPreviewCommandParametersFactory _factory = new GetPreviewCommandParametersFactory();

        public ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            // Replace matches exact, case-sensitive text, so "EnableHTAPI=True" or a string
            // without the setting is left unchanged.
            connectionString = connectionString.Replace("EnableHTAPI=true", "EnableHTAPI=false");
            connectionString = OdbcCommandsUtils.OverrideCustomRole(userParameters, connectionString, 5);
            return _factory.Create(connectionString, userId, credentialsConnectionString, userParameters);
        }
    }
}
