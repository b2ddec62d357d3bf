/*
 * Holds one property rowset row; with no XmlElement attributes the element names are the property
 * names exactly as spelled, so renaming one changes what it binds to.
 */
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    public class Property
    {
        public string CatalogName { get; set; }
        public string CubeName { get; set; }
        public string HierarchyUniqueName { get; set; }
        public string LevelUniqueName { get; set; }
        public string PropertyType { get; set; }
        public string PropertyName { get; set; }
        public string PropertyCaption { get; set; }
        /// <summary>
        /// These three are ints, so absent elements give 0 and non-numeric text makes XmlSerializer
        /// throw.
        /// </summary>
        public int DataType { get; set; }
        public int CharacterMaximumLength { get; set; }
        public int CharacterOctetLength { get; set; }
        public string PropertyContentType { get; set; }
        public string SqlColumnName { get; set; }
        public string PropertyOrogin { get; set; }
        public string PropertyAttributeHierarchyName { get; set; }
        public string PropertyCardinality { get; set; }
        public bool PropertyIsvisible { get; set; }
    }
}
