/*
 * A sheet as a generic object, with typed properties that can be set directly and a layout
 * available as a property or asynchronously.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface ISheet : IGenericObject
    {
        SheetProperties Properties { get; set; }
        Task<SheetProperties> GetPropertiesAsync();
        Task<SheetLayout> GetLayoutAsync();
        SheetLayout Layout { get; }

    }
}
