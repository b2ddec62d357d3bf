/*
 * Returns information about one dataset. The first user parameter is the dataset id passed to
 * Helpers.GetDatasetInfo, and the data API's JSON body comes back unparsed as a string under
 * datasetInfo.
 */
using System.Runtime.Serialization;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.JSON;
using Garvovex.Connectors.DataMarket.JSON.DataContracts;

namespace Garvovex.Connectors.DataMarket.JSON.Commands
{
    public class GetDatasetInfoCommand : IJsonRequestCommand
    {
        private readonly Helpers helpers;
        public GetDatasetInfoCommand(Helpers helpers)
        {
            this.helpers = helpers;
        }

        public DataContractResponse Execute(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            // Web request errors are not caught here and propagate out of Execute.
            return new GetDatasetInfoResponse(helpers.GetDatasetInfo(userParameters[0]));
        }

        [DataContract]
        private class GetDatasetInfoResponse : DataContractResponse
        {
            [DataMember(Name = "datasetInfo")]
            public string DatasetInfoJsonString { get; set; }

            public GetDatasetInfoResponse(string dsInfo)
            {
                DatasetInfoJsonString = dsInfo;
            }
        }
    }
}
