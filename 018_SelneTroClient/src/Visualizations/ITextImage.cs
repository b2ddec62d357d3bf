/*
 * Contract for a text-and-image visualization that narrows the base properties and layout to its
 * own types and adds a hypercube pager.
 */
using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations;

public interface ITextImage : IVisualizationBase
{

    TextImageProperties Properties { get; set; }
    
    HyperCubePager HyperCubePager { get; }

    Task<TextImageProperties> GetPropertiesAsync();

    Task<TextImageLayout> GetLayoutAsync();
    TextImageLayout Layout { get; }

}
