/*
 * A sheet list object, a generic object list with typed SheetListProperties and SheetListLayout
 * accessors in sync and async forms.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface ISheetList : IGenericObjectList, IGenericObject
    {
        SheetListProperties Properties { get; set; }
        Task<SheetListProperties> GetPropertiesAsync();
        Task<SheetListLayout> GetLayoutAsync();
        SheetListLayout Layout { get; }

    }
}
