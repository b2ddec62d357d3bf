using System.Collections.Generic;
using System.Xml.Serialization;
using Garvovex.Connectors.SDK.Common.DataContracts;

namespace Garvovex.Connectors.SDK.Common.Metadata
{
    /// <summary>
    /// What a connector declares about itself in its ConnectorMetadata.xml: names, and the
    /// connection properties with their defaults.
    /// </summary>
    [XmlRoot("ConnectorMetadata")]
    public class ConnectorMetadata
    {
        public ConnectorMetadata()
        {
            ConnectionProperties = new List<Property>();
        }

        public string Name { get; set; }
        public string Id { get; set; }
        public string Title { get; set; }
        public string Version { get; set; }
        public string HelpUrl { get; set; }
        public SelectPrerequisiteType SelectPrerequisiteType { get; set; }

        [XmlArray("ConnectionProperties")]
        [XmlArrayItem("Property")]
        public List<Property> ConnectionProperties { get; set; }
    }
}
