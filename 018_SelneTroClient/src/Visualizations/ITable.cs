/*
 * Contract for a table visualization that narrows the base properties and layout to table types
 * and adds a hypercube pager.
 */
using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations;

public interface ITable : IVisualizationBase
{

    TableProperties Properties { get; set; }
    
    HyperCubePager HyperCubePager { get; }

    Task<TableProperties> GetPropertiesAsync();

    Task<TableLayout> GetLayoutAsync();
    TableLayout Layout { get; }

}
