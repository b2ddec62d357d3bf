using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
	public class DataSource
	{
		/// <summary>
		/// XmlElement names are set only where they differ from the property names; otherwise the
		/// XML elements must match these property names exactly, casing included.
		/// </summary>
		public string DataSourceName { get; set; }
		public string DataSourceDescription { get; set; }
		public string DataSourceInfo { get; set; }
		public string ProviderName { get; set; }
		[XmlElement("ProviderType")]
		public string Providertype { get; set; }
		public string AuthenticationMode { get; set; }
	}
}
