using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The properties of a widget, paired with <see cref="WidgetLayout"/>.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.WidgetLayout")]
    public class WidgetProperties : VisualizationBaseProperties
    {
    }
}
