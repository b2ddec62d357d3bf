/*
 * Contract for a treemap visualization that narrows the base properties and layout to treemap
 * types and adds a hypercube pager.
 */
using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations;

public interface ITreemap : IVisualizationBase
{

    TreemapProperties Properties { get; set; }
    
    HyperCubePager HyperCubePager { get; }

    Task<TreemapProperties> GetPropertiesAsync();

    Task<TreemapLayout> GetLayoutAsync();
    TreemapLayout Layout { get; }

}
