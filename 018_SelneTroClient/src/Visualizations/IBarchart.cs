/*
 * A bar chart object with typed properties and layout, plus a read-only HyperCubePager property
 * alongside them.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    public interface IBarchart : IVisualizationBase, IGenericObject
    {
        BarchartProperties Properties { get; set; }
        HyperCubePager HyperCubePager { get; }
        Task<BarchartProperties> GetPropertiesAsync();
        Task<BarchartLayout> GetLayoutAsync();
        BarchartLayout Layout { get; }

    }
}
