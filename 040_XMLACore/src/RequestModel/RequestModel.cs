/*
 * Defines the XmlSerializer shapes for the bodies of XMLA Discover and Execute calls, both rooted
 * in the xml-analysis namespace. A discover request carries a request type, optional restrictions
 * and a property list. An execute request carries an MDX command and a property list. Each list is
 * written as repeated PropertyList or RestrictionList elements, and null members are left out
 * unless they are marked nullable.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace XMLA.Core.RequestModel
{
	[XmlRoot("Discover", Namespace = "urn:schemas-microsoft-com:xml-analysis")]
	public class DiscoverRequest
	{
		[XmlElement("RequestType", IsNullable = true)]
		public string RequestType { get; set; }

		[XmlElement("Restrictions", IsNullable = true)]
		public Restrictions Restrictions { get; set; }

		[XmlElement("Properties")]
		public RequestProperties Properties { get; set; }
	}

	[XmlRoot("Execute", Namespace = "urn:schemas-microsoft-com:xml-analysis")]
	public class ExecuteRequest
	{
		/// <summary>
		/// The Order values make Command serialize before Properties even though Properties is
		/// declared first.
		/// </summary>
		[XmlElement("Properties", Order = 2)]
		public RequestProperties Properties { get; set; }

		[XmlElement("Command", IsNullable = true, Order = 1)]
		public MdxCommand Command { get; set; }
	}

	public class MdxCommand
	{
		public string Statement { get; set; }
	}

	public class RequestProperties
	{
		[XmlElement("PropertyList")]
		public List<RequestProperty> List { get; set; }
	}

	public class RequestProperty
	{
		/// <summary>
		/// These defaults ask for tabular data with schema. ExecuteSchema overrides Content to ask
		/// for the schema alone.
		/// </summary>
		public RequestProperty()
		{
			Format = "Tabular";
			Content = "SchemaData";
		}

		public string DataSourceInfo { get; set; }
		public string Catalog { get; set; }
		public string AxisFormat { get; set; }
		public string Format { get; set; }
		public string Content { get; set; }
	}

	public class Restrictions
	{
		[XmlElement("RestrictionList")]
		public List<Restriction> List { get; set; }
	}

	public class Restriction
	{
		[XmlElement("CATALOG_NAME")]
		public string CatalogName { get; set; }
		[XmlElement("CUBE_NAME")]
		public string CubeName { get; set; }
			[XmlElement("DIMENSION_UNIQUE_NAME")]
		public string DimensionUniqueName { get; set; }
		[XmlElement("LEVEL_NUMBER")]
		public string LevelNumber { get; set; }
	}
}
