using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// Information about the function.
	///</summary> 
	[ValueClass]
	public interface IFunction
	{
		///<summary>
		/// Function name.
		///</summary> 
		[JsonProperty("qName")]
		string Name { get; set; }
		///<summary>
		/// Function group.
		///</summary> 
		[JsonProperty("qGroup")]
		FunctionGroup Group { get; set; }
		///<summary>
		/// Function signature, including parameters.
		///</summary> 
		[JsonProperty("qSignature")]
		string Signature { get; set; }
	}
}
