/*
 * Lists the kinds of value a filter field can hold.
 */
namespace Garvovex.Printing.Filters
{
	public enum FilterFieldValueType
	{
		Numeric,
		String,
		Evaluate,
		AdvancedSearch,
		Value
	}
}
