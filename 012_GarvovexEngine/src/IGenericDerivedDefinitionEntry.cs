using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// Derived definition data.
	///</summary> 
	[ValueClass]
	public interface IGenericDerivedDefinitionEntry
	{
		///<summary>
		/// Property definition of the derived definition.
		///</summary> 
		[JsonProperty("qProperties")]
		GenericDerivedDefinitionProperties Properties { get; set; }
	}
}
