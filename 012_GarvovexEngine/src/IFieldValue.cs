using Newtonsoft.Json;

namespace Garvovex.Engine
{
    ///<summary>
    /// A value from a field in the app.
    ///</summary> 
    [ValueClass]
    public interface IFieldValue
	{
		///<summary>
		/// The value in string representation format.
		///</summary> 
		[JsonProperty("qText")]
		string Text { get; set; }
		///<summary>
		/// True if the value has a numeric representation format.
		///</summary> 
		[JsonProperty("qIsNumeric")]
		bool IsNumeric { get; set; }
		///<summary>
		/// The value in numeric representation format.
		///</summary> 
		[JsonProperty("qNumber")]
		double Number { get; set; }
	}
}
