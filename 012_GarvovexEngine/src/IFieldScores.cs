using Newtonsoft.Json;

namespace Garvovex.Engine
{
    ///<summary>
    /// Scores for a given field.
    ///</summary> 
    [ValueClass]
	public interface IFieldScores
	{
		///<summary>
		/// Field name.
		///</summary> 
		[JsonProperty("qFieldName")]
		string FieldName { get; set; }
		///<summary>
		/// Field name displayed in GarvovexView GUI (i.e. in auto charts, on List boxes and search
		/// pane).
		///</summary> 
		[JsonProperty("qReadableName")]
		string ReadableName { get; set; }
		///<summary>
		/// Cardinality ratio.
		///</summary> 
		[JsonProperty("qCardinalRatio")]
		double CardinalRatio { get; set; }
		///<summary>
		/// Data evenness.
		///</summary> 
		[JsonProperty("qSymbolScore")]
		double SymbolScore { get; set; }
		///<summary>
		/// Key-ness.
		///</summary> 
		[JsonProperty("qRowScore")]
		double RowScore { get; set; }
	}
}
