/*
 * Contract for a widget visualization that narrows the base properties and layout to widget types
 * and adds a hypercube pager.
 */
using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{

    public interface IWidget : IVisualizationBase
    {

        WidgetProperties Properties { get; set; }
        
        HyperCubePager HyperCubePager { get; }

        Task<WidgetProperties> GetPropertiesAsync();

        Task<WidgetLayout> GetLayoutAsync();
        WidgetLayout Layout { get; }

    }
    
}
