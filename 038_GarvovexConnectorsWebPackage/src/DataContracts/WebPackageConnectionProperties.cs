using Garvovex.Connectors.SDK.Common.DataContracts;
using System.Runtime.Serialization;

namespace Garvovex.Connectors.WebPackage.DataContracts
{
    /// <summary>
    /// Connection properties for a web package connection. It adds the source name/value pairs to
    /// the base properties.
    /// </summary>
    [DataContract]
    public class WebPackageConnectionProperties : ConnectionProperties
    {
        /// <summary>
        /// Will hold the NVCs for the Source portion of the connection string
        /// </summary>
        [DataMember(Name = "sourceConfigs")]
        [SourceConfigurationIdentifierCollection]
        public NameValuePair[] SourceConfigs { get; set; }
    }
}
