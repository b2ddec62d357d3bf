using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The values of PiechartDataPointLabelMode; each stands in the JSON under its QixName.
    /// </summary>
    public enum PiechartDataPointLabelMode
    {
        [QixName("share")]
        Share
    }
}
