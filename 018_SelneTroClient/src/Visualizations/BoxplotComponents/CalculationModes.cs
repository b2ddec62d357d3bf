using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The values of CalculationModes; each stands in the JSON under its QixName.
    /// </summary>
    public enum CalculationModes
    {
        [QixName("tukey")]
        Tukey
    }
}
