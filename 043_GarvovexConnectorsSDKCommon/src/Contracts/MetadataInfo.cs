using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Garvovex.Connectors.SDK.Common.Contracts
{
    /// <summary>One entry of a source's type catalog: its properties by name, as the source reports them.</summary>
    [DataContract]
    public class MetadataInfo
    {
        public MetadataInfo()
        {
            CustomProperties = new Dictionary<string, object>();
        }

        [DataMember(Name = "customProperties")]
        public Dictionary<string, object> CustomProperties { get; set; }
    }
}
