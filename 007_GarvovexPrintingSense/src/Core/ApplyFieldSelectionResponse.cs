namespace Garvovex.Printing.Sense.Core
{
    /// <summary>
    /// Reply to a field selection that was applied.
    /// </summary>
    public class ApplyFieldSelectionResponse : AppliedFilterResponse
    {
        // selected Values count after applying field selection
        public int SelectedValuesCount { get; set; }
    }

}
