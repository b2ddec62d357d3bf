/*
 * Extended by each chart interface shown here, each of which hides these members behind same-named
 * ones of its own concrete types.
 */
using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations;
// Base interface for visualization objects.

public interface IVisualizationBase : IGenericObject
{

    VisualizationBaseProperties Properties { get; set; }
    
    Task<VisualizationBaseProperties> GetPropertiesAsync();

    Task<VisualizationBaseLayout> GetLayoutAsync();
    VisualizationBaseLayout Layout { get; }

}
