using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of ValueTypeMeasure; each stands in the JSON under its QixName.
    /// </summary>
    public enum ValueTypeMeasure
    {
        [QixName("NORMAL")]
        NORMAL
    }
}
