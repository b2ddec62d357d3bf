/*
 * Answers a select-statement request by placing the first user parameter, in double quotes, into
 * SELECT * FROM "name"; and returning it as a successful response.
 */
using System.Runtime.Serialization;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.JSON;

namespace Garvovex.Connectors.DataMarket.JSON.Commands
{
    public class BuildSelectStatementCommand : IJsonRequestCommand
    {
        public DataContractResponse Execute(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            var tableName = userParameters[0];
            // The * makes QueryParser treat this as a legacy query, and the quotes let the table
            // name keep its case through the parser's lowercasing.
            return new BuildSelectStatementResponse($"SELECT * FROM \"{tableName}\";");
        }

        [DataContract]
        private class BuildSelectStatementResponse : DataContractResponse
        {
            [DataMember(Name = "selectStatement")]
            public string SelectStatement { get; set; }

            public BuildSelectStatementResponse(string selectStatement, bool success)
            {
                SelectStatement = selectStatement;
                Success = success;
            }

            /// <summary>
            /// Success defaults to true.
            /// </summary>
            public BuildSelectStatementResponse(string selectStatement) : this(selectStatement, true)
            {
            }
        }
    }
}
