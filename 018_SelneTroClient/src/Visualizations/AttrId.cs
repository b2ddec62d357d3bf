/*
 * Attribute identifiers for visualizations. Each member carries a QixName string, which stays
 * fixed even if the C# member is renamed.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    public enum AttrId
    {
        [QixName("cellBackgroundColor")]
        CellBackgroundColor, [QixName("cellForegroundColor")]
        CellForegroundColor, [QixName("colorByAlternative")]
        ColorByAlternative, [QixName("colorByExpression")]
        ColorByExpression
    }
}
