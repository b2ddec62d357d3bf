using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Garvovex.Connectors.SDK.Common.DataContracts;

namespace Garvovex.Connectors.SDK.Common.Metadata
{
    /// <summary>
    /// What a connector declares about itself in its ConnectorMetadata.xml: names, and the
    /// connection properties with their defaults; a connector serving several sources adds a
    /// source configuration for each, chosen by the source configuration selection property.
    /// </summary>
    [XmlRoot("ConnectorMetadata")]
    public class ConnectorMetadata
    {
        public ConnectorMetadata()
        {
            ConnectionProperties = new List<Property>();
            RequiredSelectProperties = new List<Property>();
            ExecutionOptionsProperties = new List<Property>();
            SourceConfigurationSelectionProperties = new List<Property>();
            SourceConfigurationsDictionary = new Dictionary<string, SourceConfiguration>();
            TypeMappings = new List<TypeMappingInfo>();
        }

        public string Name { get; set; }
        public string Id { get; set; }
        public string Title { get; set; }
        public string TitleFragment { get; set; }
        public string Version { get; set; }
        public string VersionTag { get; set; }
        public string Revision { get; set; }
        public string HelpUrl { get; set; }
        public SelectPrerequisiteType SelectPrerequisiteType { get; set; }

        [XmlArray("ConnectionProperties")]
        [XmlArrayItem("Property")]
        public List<Property> ConnectionProperties { get; set; }

        /// <summary>The select properties of a source that has no configuration of its own.</summary>
        [XmlArray("RequiredSelectProperties")]
        [XmlArrayItem("Property")]
        public List<Property> RequiredSelectProperties { get; set; }

        [XmlArray("ExecutionOptionsProperties")]
        [XmlArrayItem("Property")]
        public List<Property> ExecutionOptionsProperties { get; set; }

        /// <summary>The property whose value names the source configuration in use (the first one counts).</summary>
        [XmlArray("SourceConfigurationSelectionProperties")]
        [XmlArrayItem("Property")]
        public List<Property> SourceConfigurationSelectionProperties { get; set; }

        /// <summary>The source configurations by id, in the order they were declared.</summary>
        [XmlIgnore]
        public Dictionary<string, SourceConfiguration> SourceConfigurationsDictionary { get; set; }

        /// <summary>The XML form of SourceConfigurationsDictionary; a later id replaces an earlier one.</summary>
        [XmlArray("SourceConfigurations")]
        [XmlArrayItem("SourceConfiguration")]
        public SourceConfiguration[] SourceConfigurations
        {
            get { return SourceConfigurationsDictionary.Values.ToArray(); }
            set
            {
                SourceConfigurationsDictionary = new Dictionary<string, SourceConfiguration>();
                foreach (var configuration in value ?? new SourceConfiguration[0]) SourceConfigurationsDictionary[configuration.Id] = configuration;
            }
        }

        /// <summary>How source types map to QVX fields when a source configuration maps none.</summary>
        [XmlArray("TypeMappings")]
        [XmlArrayItem("TypeMapping")]
        public List<TypeMappingInfo> TypeMappings { get; set; }

        /// <summary>Replaces the connector's type mappings with the given ones.</summary>
        public void InitializeDefaultTypeMappings(IEnumerable<TypeMappingInfo> typeMappings)
        {
            TypeMappings = new List<TypeMappingInfo>(typeMappings ?? Enumerable.Empty<TypeMappingInfo>());
        }
    }
}
