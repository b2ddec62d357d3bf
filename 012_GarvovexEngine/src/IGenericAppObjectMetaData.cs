using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// Meta data for app object.
	///</summary> 
	[JsonObject]
	[ValueClass]
	public interface IGenericAppObjectMetaData : IAbstractStructure
	{
		///<summary>
		/// Type of app object.
		///</summary> 
		[JsonProperty("qType")]
		string Type { get; set; }
		///<summary>
		/// Id for app object.
		///</summary> 
		[JsonProperty("qId")]
		string Id { get; set; }
	}
}
