using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.DataContracts;

namespace Garvovex.Connectors.Essbase.DataContracts
{
    /// <summary>
    /// EssbaseConnectionProperties adds the data sources and server locales to the connection properties
    /// </summary>
    [DataContract]
    public class EssbaseConnectionProperties : ConnectionProperties
    {
        public EssbaseConnectionProperties()
        { }

        /// <summary>
        /// These two arrays are added to the base connection properties under the JSON names
        /// "dataSources" and "serverLocales".
        /// </summary>
        [DataMember(Name = "dataSources")]
        public NameValuePair[] DataSources { set; get; }

        [DataMember(Name = "serverLocales")]
        public NameValuePair[] ServerLocales { set; get; }
    }
}
