/*
 * A box plot object, exposing typed BoxplotProperties and BoxplotLayout both as properties and
 * through async getters.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    public interface IBoxplot : IVisualizationBase, IGenericObject
    {
        BoxplotProperties Properties { get; set; }
        Task<BoxplotProperties> GetPropertiesAsync();
        Task<BoxplotLayout> GetLayoutAsync();
        BoxplotLayout Layout { get; }

    }
}
