using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Garvovex.Connectors.SDK.Common.DataContracts;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SDK.Common.Metadata
{
    /// <summary>
    /// One source a connector serves (a driver, a server version, a web source): its connection
    /// properties, what its select needs, and how its types map.
    /// </summary>
    public class SourceConfiguration
    {
        public SourceConfiguration()
        {
            Properties = new List<Property>();
            RequiredSelectProperties = new List<Property>();
            SelectScriptCommands = new List<CommandInfo>();
            TypeMappings = new List<TypeMappingInfo>();
        }

        /// <summary>hidden: left out of the configurations a user chooses from.</summary>
        public SourceConfiguration(string id, string displayName, SelectPrerequisiteType selectPrerequisiteType, bool hidden, List<Property> properties) : this()
        {
            Id = id;
            DisplayName = displayName;
            SelectPrerequisiteType = selectPrerequisiteType;
            Hidden = hidden;
            Properties = properties ?? new List<Property>();
        }

        public string Id { get; set; }
        public string DisplayName { get; set; }
        public SelectPrerequisiteType SelectPrerequisiteType { get; set; }
        public bool Hidden { get; set; }

        /// <summary>Free text for the connector (e.g. "key=value;key=value" or a flag such as "includeInAddData").</summary>
        public string CustomMetadata { get; set; }

        [XmlArray("Properties")]
        [XmlArrayItem("Property")]
        public List<Property> Properties { get; set; }

        [XmlArray("RequiredSelectProperties")]
        [XmlArrayItem("Property")]
        public List<Property> RequiredSelectProperties { get; set; }

        /// <summary>The commands the select dialog offers for this source.</summary>
        [XmlArray("SelectScriptCommands")]
        [XmlArrayItem("Command")]
        public List<CommandInfo> SelectScriptCommands { get; set; }

        [XmlArray("TypeMappings")]
        [XmlArrayItem("TypeMapping")]
        public List<TypeMappingInfo> TypeMappings { get; set; }
    }

    /// <summary>A command the select dialog offers, by name.</summary>
    [DataContract]
    public class CommandInfo
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>A source type and the QVX field it is read into.</summary>
    public class TypeMappingInfo
    {
        public TypeMappingInfo()
        {
        }

        public TypeMappingInfo(SourceTypeMetadata sourceType, QvxTargetTypeMetadata qvxTargetType)
        {
            SourceType = sourceType;
            QvxTargetType = qvxTargetType;
        }

        public SourceTypeMetadata SourceType { get; set; }
        public QvxTargetTypeMetadata QvxTargetType { get; set; }

        /// <summary>The name the type's QVX settings go by (e.g. "Int32", "Date").</summary>
        public string QvxTargetTypeConfigurationName { get; set; }
    }

    /// <summary>A source type by its name in the source, with its length and how its values are formatted.</summary>
    public class SourceTypeMetadata
    {
        public SourceTypeMetadata()
        {
            SourceFormatOptions = new List<NameValuePair>();
        }

        public SourceTypeMetadata(string sourceSystemType, int sourceLength, string sourceFormat, List<NameValuePair> sourceFormatOptions)
        {
            SourceSystemType = sourceSystemType;
            SourceLength = sourceLength;
            SourceFormat = sourceFormat;
            SourceFormatOptions = sourceFormatOptions ?? new List<NameValuePair>();
        }

        public string SourceSystemType { get; set; }
        public int SourceLength { get; set; }
        public string SourceFormat { get; set; }
        public List<NameValuePair> SourceFormatOptions { get; set; }
        public bool IsBit { get; set; }
    }
}
