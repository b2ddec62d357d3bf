using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// Specification of how to load data from a file.
	///</summary> 
	[ValueClass]
	public interface IFilterInfo
	{
		///<summary>
		/// Type of filter.
		///</summary> 
		[JsonProperty("qType")]
		FilterType Type { get; set; }
		///<summary>
		/// SQL SELECT statement for filter.
		///</summary> 
		[JsonProperty("qWherePredicate")]
		string WherePredicate { get; set; }
	}
}
