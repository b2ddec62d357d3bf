using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// Object data for a generic app object.
	///</summary> 
	[ValueClass]
	public interface IGenericAppObjectEntry
	{
		///<summary>
		/// Meta data for app object.
		///</summary> 
		[JsonProperty("qMetaData")]
		GenericAppObjectMetaData MetaData { get; set; }
		///<summary>
		/// Object entry.
		///</summary> 
		[JsonProperty("qRoot")]
		GenericObjectEntry Root { get; set; }
	}
}
