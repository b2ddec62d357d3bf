/*
 * Holds one member rowset row, placing the member in its catalog, cube, dimension, hierarchy and
 * level and linking it to its parent by unique name; XmlElement attributes bind each property to
 * its upper-case element.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel {
    /// <summary>
    /// A member [Product].[Bikes] at level 1 appears in the debugger as [Product].[Bikes] (1).
    /// </summary>
    [DebuggerDisplay("{MemberUniqueName} ({LevelNumber})")]
    public class Member {
        [XmlElement("CATALOG_NAME")]
        public string CatalogName { get; set; }

        [XmlElement("CUBE_NAME")]
        public string CubeName { get; set; }

        [XmlElement("DIMENSION_UNIQUE_NAME")]
        public string DimensionUniqueName { get; set; }

        [XmlElement("HIERARCHY_UNIQUE_NAME")]
        public string HierarchyUniqueName { get; set; }

        [XmlElement("LEVEL_UNIQUE_NAME")]
        public string LevelUniqueName { get; set; }

        /// <summary>
        /// Every int field reads 0 when its element is absent, so a 0 here cannot tell level zero
        /// from a missing value; non-numeric text throws.
        /// </summary>
        [XmlElement("LEVEL_NUMBER")]
        public int LevelNumber { get; set; }

        [XmlElement("GENERATION_NUMBER")]
        public int GenerationNumber { get; set; }

        [XmlElement("MEMBER_ORDINAL")]
        public int MemberOrdinal { get; set; }

        [XmlElement("MEMBER_NAME")]
        public string MemberName { get; set; }

        [XmlElement("MEMBER_UNIQUE_NAME")]
        public string MemberUniqueName { get; set; }

        [XmlElement("MEMBER_TYPE")]
        public string MemberType { get; set; }

        [XmlElement("MEMBER_CAPTION")]
        public string MemberCaption { get; set; }

        [XmlElement("MEMBER_ALIAS")]
        public string MemberAlias { get; set; }

        [XmlElement("CHILDREN_CARDINALITY")]
        public int ChildrenCardinality { get; set; }

        [XmlElement("PARENT_LEVEL")]
        public int ParentLevel { get; set; }

        /// <summary>
        /// Null when the element is absent.
        /// </summary>
        [XmlElement("PARENT_UNIQUE_NAME")]
        public string ParentUniqueName { get; set; }

        [XmlElement("PARENT_COUNT")]
        public int ParentCount { get; set; }

        [XmlElement("DESCRIPTION")]
        public string Description { get; set; }
    }
}
