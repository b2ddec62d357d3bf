/*
 * Holds one measure rowset row, binding each property to its upper-case element through
 * XmlElement; aggregator and data type stay as raw text.
 */
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    public class Measure
    {
        [XmlElement("CATALOG_NAME")]
        public string CatalogName { get; set; }

        [XmlElement("CUBE_NAME")]
        public string CubeName { get; set; }

        [XmlElement("MEASURE_NAME")]
        public string MeasureName { get; set; }

        [XmlElement("MEASURE_UNIQUE_NAME")]
        public string MeasureUniqueName { get; set; }

        [XmlElement("MEASURE_CAPTION")]
        public string MeasureCaption { get; set; }

        [XmlElement("MEASURE_AGGREGATOR")]
        public string MeasureAggregator { get; set; }

        [XmlElement("DESCRIPTION")]
        public string Description { get; set; }

        [XmlElement("DATA_TYPE")]
        public string DataType { get; set; }

        [XmlElement("EXPRESSION")]
        public string Expression { get; set; }

        /// <summary>
        /// The sole bool: absent gives false, and text other than true, false, 1 or 0 makes
        /// XmlSerializer throw.
        /// </summary>
        [XmlElement("MEASURE_IS_VISIBLE")]
        public bool MeasureIsVisible { get; set; }
    }

}
