/*
 * A variable list as a generic object list, exposing typed list properties and layout either
 * synchronously or as Tasks.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface IVariableList : IGenericObjectList, IGenericObject
    {
        VariableListProperties Properties { get; set; }
        Task<VariableListProperties> GetPropertiesAsync();
        Task<VariableListLayout> GetLayoutAsync();
        VariableListLayout Layout { get; }

    }
}
