using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The values of SortElementId; each stands in the JSON under its QixName.
    /// </summary>
    public enum SortElementId
    {
        [QixName("firstWhisker")]
        FirstWhisker
    }
}
