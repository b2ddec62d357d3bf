/*
 * Holds one level rowset row; XmlElement attributes bind properties to upper-case elements, and
 * DebuggerDisplay shapes how a level shows in the debugger.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel {
    /// <summary>
    /// For LevelName Year, LevelNumber 1 and DimensionUniqueName [Time], the debugger shows 'Year'
    /// - 1 of '[Time]'.
    /// </summary>
    [DebuggerDisplay("'{LevelName}' - {LevelNumber} of '{DimensionUniqueName}'")]
    public class Level {
        [XmlElement("CATALOG_NAME")]
        public string CatalogName { get; set; }

        [XmlElement("CUBE_NAME")]
        public string CubeName { get; set; }

        [XmlElement("DIMENSION_UNIQUE_NAME")]
        public string DimensionUniqueName { get; set; }

        [XmlElement("HIERARCHY_UNIQUE_NAME")]
        public string HierarchyUniqueName { get; set; }

        [XmlElement("LEVEL_NAME")]
        public string LevelName { get; set; }

        [XmlElement("LEVEL_UNIQUE_NAME")]
        public string LevelUniqueName { get; set; }

        [XmlElement("LEVEL_CAPTION")]
        public string LevelCaption { get; set; }

        /// <summary>
        /// Number and cardinality are ints, so an absent element reads as 0 and non-numeric text
        /// makes deserialization throw.
        /// </summary>
        [XmlElement("LEVEL_NUMBER")]
        public int LevelNumber { get; set; }

        [XmlElement("LEVEL_CARDINALITY")]
        public int LevelCardinality { get; set; }

        [XmlElement("LEVEL_TYPE")]
        public string LevelType { get; set; }

        [XmlElement("LEVEL_UNIQUE_SETTINGS")]
        public string LevelUniqueSettings { get; set; }

        [XmlElement("LEVEL_IS_VISIBLE")]
        public bool LevelIsVisible { get; set; }

        /// <summary>
        /// When a response omits these two elements the properties stay null.
        /// </summary>
        [XmlElement("ESSBASE_GEN_UNIQUE_NAME")]
        public string EssbaseGenUniqueName { get; set; }

        [XmlElement("ESSBASE_GEN_CAPTION")]
        public string EssbaseGenCaption { get; set; }
    }
}
