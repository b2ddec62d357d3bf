using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The values of PresentationSettingsVisibleComponents; each stands in the JSON under its QixName.
    /// </summary>
    public enum PresentationSettingsVisibleComponents
    {
        [QixName("points_box")]
        Points_box
    }
}
