/*
 * Pairs an array of allowed values with an array of usage strings. Both arrays are kept as passed,
 * and the setters are private.
 */
using System.Runtime.Serialization;

namespace SelneTro.Common.EndpointResource
{
    public class EnumDescription
    {
        public EnumDescription(string[] values, string[] usages)
        {
            Values = values;
            Usages = usages;
        }

        [DataMember(Name = "values")]        
        public string[] Values { get; private set; }

        [DataMember(Name = "usages")]
        public string[] Usages { get; private set; }
    }
}
