using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// Derived field data.
	///</summary> 
	[ValueClass]
	public interface IGenericDerivedFieldEntry
	{
		///<summary>
		/// Property definition of the derived Field.
		///</summary> 
		[JsonProperty("qProperties")]
		GenericDerivedFieldsProperties Properties { get; set; }
	}
}
