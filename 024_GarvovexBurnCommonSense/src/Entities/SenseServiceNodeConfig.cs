/*
 * Holds the hostname of one server node configuration, bound to the "hostName" data member.
 */
using System.Runtime.Serialization;

namespace Garvovex.Burn.Common.Sense.Entities
{
    [DataContract]
    public class SenseServiceNodeConfig
    {
        [DataMember(Name = "hostName")]
        public string Hostname { get; set; }
    }
}
