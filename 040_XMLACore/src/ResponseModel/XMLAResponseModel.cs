/*
 * Describes XMLA schema rowset rows for XmlSerializer to read. Catalogs, cubes and dimensions use
 * the upper-case rowset column names as element names. Column holds one result column that is
 * parsed by hand from a schema response.
 */
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
	public class Catalog
	{
		[XmlElement("CATALOG_NAME")]
		public string CatalogName { get; set; }
		[XmlElement("DESCRIPTION")]
		public string Description { get; set; }
	}

	/// <summary>
	/// XMLAService fills this type from the xsd:element attributes of a schema response rather than
	/// by deserialization. Name is later matched against the element names in data rows, and
	/// Caption is the cleaned sql:field text.
	/// </summary>
	public class Column
	{
		public string Caption { get; set; }
		public string Type { get; set; }
		public string Name { get; set; }
	}

	public class Cube
	{
		[XmlElement("CATALOG_NAME")]
		public string CatalogName { get; set; }
		[XmlElement("CUBE_NAME")]
		public string CubeName { get; set; }
		[XmlElement("CUBE_TYPE")]
		public string CubeType { get; set; }
		[XmlElement("DESCRIPTION")]
		public string Description { get; set; }
		[XmlElement("LAST_SCHEMA_UPDATE")]
		public string LastSchemaUpdate { get; set; }
	}

	public class Dimension
	{
		[XmlElement("CATALOG_NAME")]
		public string CatalogName { get; set; }
		[XmlElement("CUBE_NAME")]
		public string CubeName { get; set; }
		[XmlElement("DIMENSION_NAME")]
		public string DimensionName { get; set; }
		[XmlElement("DIMENSION_UNIQUE_NAME")]
		public string DimensionUniqueName { get; set; }
		[XmlElement("DIMENSION_CAPTION")]
		public string DimensionCaption { get; set; }
		/// <summary>
		/// Number and boolean columns are parsed strictly. A missing element leaves 0 or false, but
		/// text that is not a valid number or boolean makes deserialization throw.
		/// </summary>
		[XmlElement("DIMENSION_ORDINAL")]
		public int DimensionOrdinal { get; set; }
		[XmlElement("DIMENSION_TYPE")]
		public int DimensionType { get; set; }
		[XmlElement("DIMENSION_CARDINALITY")]
		public string DimensionCardinality { get; set; }
		[XmlElement("DEFAULT_HIERARCHY")]
		public string DimensionHierarchy { get; set; }
		[XmlElement("DESCRIPTION")]
		public string Description { get; set; }
		[XmlElement("DIMENSION_UNIQUE_SETTINGS")]
		public string DimensionUniqueSettings { get; set; }
		[XmlElement("DIMENSION_IS_VISIBLE")]
		public bool DimensionIsVisible { get; set; }
	}

}
