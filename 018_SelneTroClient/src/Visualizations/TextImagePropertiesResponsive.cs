using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The values of TextImagePropertiesResponsive; each stands in the JSON under its QixName.
    /// </summary>
    public enum TextImagePropertiesResponsive
    {
        [QixName("all")]
        All
    }
}
