/*
 * Contract for a waterfall chart that narrows the base properties and layout to waterfall types
 * and adds a hypercube pager.
 */
using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations;

public interface IWaterfallChart : IVisualizationBase
{

    WaterfallChartProperties Properties { get; set; }
    
    HyperCubePager HyperCubePager { get; }

    Task<WaterfallChartProperties> GetPropertiesAsync();

    Task<WaterfallChartLayout> GetLayoutAsync();
    WaterfallChartLayout Layout { get; }

}
