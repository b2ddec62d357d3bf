/*
 * Declares a data-contract properties type that adds nothing to ConnectionProperties; the
 * connection, factory and metadata service cast to it, so only its type matters.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Metadata;
using Newtonsoft.Json.Linq;
using Garvovex.Connectors.Common;
using Newtonsoft.Json.Serialization;

namespace Garvovex.Connectors.DataMarket.DataContracts
{
    [DataContract]
    public class DataMarketConnectionProperties : ConnectionProperties
    {
    }
}
