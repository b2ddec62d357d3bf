/*
 * Holds the numeric type and state of one service status record, bound to the camel-case
 * "serviceType" and "serviceState" members.
 */
using System.Runtime.Serialization;

namespace Garvovex.Burn.Common.Sense.Entities
{
    [DataContract]
    public class SenseServiceStatus
    {
        [DataMember(Name = "serviceType")]
        public int ServiceType { get; set; }

        [DataMember(Name = "serviceState")]
        public int ServiceState { get; set; }
    }
}
