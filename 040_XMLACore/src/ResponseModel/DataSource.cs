using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
	public class DataSource
	{
		/// <summary>
		/// No XmlElement names are set, so the XML elements must match these property names
		/// exactly, casing included.
		/// </summary>
		public string DataSourceName { get; set; }
		public string DataSourceDescription { get; set; }
		public string DataSourceInfo { get; set; }
		public string ProviderName { get; set; }
		public string Providertype { get; set; }
		public string AuthenticationMode { get; set; }
	}
}
