/*
 * Result of a field selection that also reports how many values were selected.
 */
namespace Garvovex.Printing
{
    public class ApplyFieldSelectionResponse : AppliedFilterResponse
    {
        public int SelectedValuesCount { get; set; }
    }
}
