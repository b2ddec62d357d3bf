/*
 * Holds the given list of member trees as Items, which is serialized under the data-contract name
 * "dimensions".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Garvovex.Connectors.Essbase.DataContracts
{
    [DataContract]
    public class MembersList
    {
        public MembersList(List<MemberInfo> dimensions)
        {
            Items = dimensions;
        }
        [DataMember(Name = "dimensions")]
        public List<MemberInfo> Items { get; set; }
    }
}
