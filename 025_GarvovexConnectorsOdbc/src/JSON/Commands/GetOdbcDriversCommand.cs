/*
 * Returns the driver list from the injected OdbcDriverService. Execute ignores its context and
 * parameters, wraps the drivers in a Response that is always marked successful, and serializes
 * them under "drivers".
 */
using System.Collections.Generic;
using System.Linq;

using System.Runtime.Serialization;

using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.Odbc.Services;
using Garvovex.Connectors.SDK.Common.Services;
using Autofac;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class GetOdbcDriversCommand : IConnectorCommand
    {
        private readonly OdbcDriverService service;

        public GetOdbcDriversCommand(OdbcDriverService service)
        {
            this.service = service;
        }

        [DataContract]
        private class Response : DataContractResponse
        {
            public Response(IEnumerable<NameValuePair> drivers)
            {
                // The sequence is materialized into an array here, so it is enumerated once, at
                // construction.
                Drivers = drivers.ToArray();
                this.Success = true;
            }

            [DataMember(Name = "drivers")]
            internal NameValuePair[] Drivers { get; set; }
        }

        public DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters)
        {
            return new Response(service.GetDrivers());
        }
    }
}
