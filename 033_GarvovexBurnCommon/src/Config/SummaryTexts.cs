namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Title and text of the summary the success page offers.
    /// </summary>
    public class SummaryTexts
    {
        public string Title { get; set; }
        public string Information { get; set; }
    }
}
