using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	///<summary>
	/// Layout of the field list object.
	///</summary> 
	[JsonObject]
	[ValueClass]
	[LayoutFor("Garvovex.Engine.FieldListDef")]
	public interface IFieldList : IAbstractStructure
	{
		///<summary>
		/// List of fields in the app.
		///</summary> 
		[JsonProperty("qItems")]
		IEnumerable<NxFieldDescription> Items { get; set; }
	}
}
