using Newtonsoft.Json;


namespace Garvovex.Engine
{
    /// <summary>
    /// Information about an OleDb provider. Name, description and if it is a 32bit or 64bit driver.
    /// </summary>
	[ValueClass]
    public interface IOleDbProvider
    {
		/// <summary>
		/// Name of the provider.
		/// </summary>
		[JsonProperty(PropertyName = "qName")]
		string Name { get; set; }

		/// <summary>
		/// Description of the provider.
		/// </summary>
		[JsonProperty(PropertyName = "qDescription")]
		string Description { get; set; }

		/// <summary>
		/// True if 32bit provider.
		/// </summary>
		[JsonProperty(PropertyName = "qBit32")]
		bool Bit32 { get; set; }
    }
}
