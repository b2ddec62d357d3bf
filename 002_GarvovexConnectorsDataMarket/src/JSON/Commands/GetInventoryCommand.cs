/*
 * Returns the data API inventory for the caller's licensed packages, as raw JSON text in the
 * inventory field, by delegating to Helpers.GetInventory.
 */
using System.Runtime.Serialization;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.JSON;

namespace Garvovex.Connectors.DataMarket.JSON.Commands
{
    public class GetInventoryCommand : IJsonRequestCommand
    {
        private readonly Helpers helpers;
        public GetInventoryCommand(Helpers helpers)
        {
            this.helpers = helpers;
        }

        public DataContractResponse Execute(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            // The package list comes from the license lookup inside CreateAPIRequest, not from
            // this command's parameters.
            return new GetInventoryResponse(helpers.GetInventory());
        }

        [DataContract]
        private class GetInventoryResponse : DataContractResponse
        {
            [DataMember(Name = "inventory")]
            public string InventoryJsonString { get; set; }

            public GetInventoryResponse(string inventoryJsonString)
            {
                InventoryJsonString = inventoryJsonString;
            }
        }
    }
}
