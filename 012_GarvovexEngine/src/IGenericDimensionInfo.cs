using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	///<summary>
	/// Extra information about a dimension.
	///</summary> 
	[JsonObject]
	[ValueClass]
	public interface IGenericDimensionInfo : IAbstractStructure
	{
		///<summary>
		/// Approximate maximal width for all texts of the dimension.
		///</summary> 
		[JsonProperty("qApprMaxGlyphCount")]
		int ApprMaxGlyphCount { get; set; }
		///<summary>
		/// Total number of distinct field values in the dimension. The value is 0 if the cardinal is
		/// not calculated because Calc Condition was not fulfilled after app reload, and a selection exists
		/// that affects the dimension . The value is -1 if calculation was not possible
		///</summary> 
		[JsonProperty("qCardinal")]
		int Cardinal { get; set; }
		///<summary>
		/// List of tags for the dimension. In Garvovex Sense this extra field has no function as Garvovex
		/// Sense tags are defined in the measure properties.
		///</summary> 
		[JsonProperty("qTags")]
		IEnumerable<string> Tags { get; set; }
		///<summary>
		/// True if the dimension is defined as a semantic field.
		///</summary> 
		[JsonProperty("qIsSemantic")]
		bool IsSemantic { get; set; }
		///<summary>
		/// Set to true if AND field values processing is used for multiple field values per field. Set
		/// to false if OR field values processing are used. Note that the default value is true (AND),
		/// providing consistency with GarvovexView.
		///</summary> 
		[JsonProperty("qAndMode")]
		bool AndMode { get; set; }
	}
}
