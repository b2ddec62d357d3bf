using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// Properties on the derived definition object.
	///
	/// None of the properties definitions should be changed when the object is created.
	///</summary> 
	[ValueClass]
	public interface IGenericDerivedDefinitionProperties
	{
		///<summary>
		/// Generic object information.
		///</summary> 
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }
		///<summary>
		/// Meta definitions for the generic derived definition object.
		///</summary> 
		[JsonProperty("qDerivedDefinition")]
		NxDerivedDefinition DerivedDefinition { get; set; }
		///<summary>
		/// Meta definitions for the derived definition.
		///</summary> 
		[JsonProperty("qMetaDef")]
		NxMetaDef MetaDef { get; set; }
	}
}
