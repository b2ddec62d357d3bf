using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ISortCriteria"/>.
	/// </summary>
	[ValueClass]
	public class SortCriteria : ISortCriteria
	{
		/// <summary>
		/// Every direction starts as None, since None is zero in SortDirection.
		/// </summary>
		[JsonProperty("qSortByState")]
		public SortDirection SortByState { get; set; }

		[JsonProperty("qSortByFrequency")]
		public SortDirection SortByFrequency { get; set; }

		[JsonProperty("qSortByNumeric")]
		public SortDirection SortByNumeric { get; set; }

		[JsonProperty("qSortByAscii")]
		public SortDirection SortByAscii { get; set; }

		[JsonProperty("qSortByLoadOrder")]
		public SortDirection SortByLoadOrder { get; set; }

		[JsonProperty("qSortByExpression")]
		public SortDirection SortByExpression { get; set; }

		/// <summary>
		/// Stays null unless set, whatever SortByExpression holds.
		/// </summary>
		[JsonProperty("qExpression")]
		public ValueExpr Expression { get; set; }

		[JsonProperty("qSortByGreyness")]
		public SortDirection SortByGreyness { get; set; }
	}
}
