/*
 * Sort settings: one SortDirection per criterion (state, frequency, numeric, ASCII, load order,
 * expression, greyness) plus the expression used for expression sorting.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ISortCriteria
	{
		[JsonProperty("qSortByState")]
		SortDirection SortByState { get; set; }

		[JsonProperty("qSortByFrequency")]
		SortDirection SortByFrequency { get; set; }

		[JsonProperty("qSortByNumeric")]
		SortDirection SortByNumeric { get; set; }

		[JsonProperty("qSortByAscii")]
		SortDirection SortByAscii { get; set; }

		[JsonProperty("qSortByLoadOrder")]
		SortDirection SortByLoadOrder { get; set; }

		[JsonProperty("qSortByExpression")]
		SortDirection SortByExpression { get; set; }

		/// <summary>
		/// Holds only the expression value; its direction is set separately through
		/// SortByExpression.
		/// </summary>
		[JsonProperty("qExpression")]
		ValueExpr Expression { get; set; }

		[JsonProperty("qSortByGreyness")]
		SortDirection SortByGreyness { get; set; }
	}
}
