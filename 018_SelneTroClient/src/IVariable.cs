/*
 * A client variable built on the engine's generic variable, with typed VariableProperties and
 * VariableLayout accessors.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface IVariable : IGenericVariable
    {
        VariableProperties Properties { get; set; }
        Task<VariableProperties> GetPropertiesAsync();
        Task<VariableLayout> GetLayoutAsync();
        VariableLayout Layout { get; }

    }
}
