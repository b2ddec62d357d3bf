/*
 * Turns the positional user parameters of an executeCommand request into
 * CustomExecuteCommandParameters, letting optional later positions replace the caller's user id
 * and credentials.
 */
using Garvovex.Connectors.SDK.Common.Commands;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class CustomExecuteCommandParametersFactory : ICommandParametersFactory
    {
        public ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            // Positions 0 to 2 are required: an array with fewer than three entries throws
            // IndexOutOfRangeException here, and a null array throws NullReferenceException.
            var changedPropertyName = userParameters[0];
            var controllerType = userParameters[1];
            var jsonString = userParameters[2];

            // The caller's userId and credentials are used unless positions 3
            // and 4 supply them.
            userId = (userParameters.Length > 3) ? userParameters[3] : userId;

            credentialsConnectionString = (userParameters.Length > 4) ? userParameters[4] : credentialsConnectionString;

            // The connection string is passed through unchanged; only the user id and credentials
            // can be replaced.
            return new CustomExecuteCommandParameters(connectionString, userId, credentialsConnectionString)
            {
                ChangedPropertyName = changedPropertyName,
                ControllerType = controllerType,
                JsonString = jsonString
            };
        }
    }
}
