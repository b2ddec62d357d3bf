/*
 * Holds one hierarchy rowset row, mapping each upper-case XML element to a property through
 * XmlElement, so renaming a property is safe but changing an attribute string breaks reading.
 */
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    public class Hierarchy
    {
        [XmlElement("CATALOG_NAME")]
        public string CatalogName { get; set; }

        [XmlElement("CUBE_NAME")]
        public string CubeName { get; set; }

        [XmlElement("DIMENSION_UNIQUE_NAME")]
        public string DimensionUniqueName { get; set; }

        [XmlElement("HIERARCHY_NAME")]
        public string HierarchyName { get; set; }

        [XmlElement("HIERARCHY_UNIQUE_NAME")]
        public string HierarchyUniqueName { get; set; }

        [XmlElement("HIERARCHY_CAPTION")]
        public string HierarchyCaption { get; set; }

        [XmlElement("DIMENSION_TYPE")]
        public string DimensionType { get; set; }

        /// <summary>
        /// Cardinality is kept as text, so callers parse it themselves if they need a number.
        /// </summary>
        [XmlElement("HIERARCHY_CARDINALITY")]
        public string HierarchyCardinality { get; set; }

        [XmlElement("DEFAULT_MEMBER")]
        public string DefaultMember { get; set; }

        [XmlElement("ALL_MEMBER")]
        public string AllMember { get; set; }

        [XmlElement("DESCRIPTION")]
        public string Description { get; set; }

        [XmlElement("STRUCTURE")]
        public string Structure { get; set; }

        [XmlElement("HIERARCHY_UNIQUE_SETTINGS")]
        public string HierarchyUniqueSettings { get; set; }

        /// <summary>
        /// Only this field is typed; XmlSerializer accepts true, false, 1 or 0 here and throws on
        /// other text, and an absent element gives false.
        /// </summary>
        [XmlElement("HIERARCHY_IS_VISIBLE")]
        public bool HierarchyIsVisible { get; set; }
    }
}
