using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	///<summary>
	/// Properties on the derived field object.
	///
	/// None of the properties definitions should be changed when the object is created.
	///</summary> 
	[JsonObject]
	[ValueClass]
	public interface IGenericDerivedFieldsProperties : IAbstractStructure
	{
		///<summary>
		/// Generic object information.
		///</summary> 
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }
		///<summary>
		/// Id of the derived defintion property.
		///</summary> 
		[JsonProperty("qDerivedDefinitionId")]
		string DerivedDefinitionId { get; set; }
		///<summary>
		/// Definition of the derived field name.
		///</summary> 
		[JsonProperty("qFieldName")]
		IEnumerable<string> FieldName { get; set; }
		///<summary>
		/// Meta definitions for the derived field.
		///</summary> 
		[JsonProperty("qMetaDef")]
		NxMetaDef MetaDef { get; set; }
	}
}
