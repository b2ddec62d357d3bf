/*
 * Undo info as a generic object, exposing typed UndoInfoProperties and UndoInfoLayout in sync and
 * async forms.
 */
using Newtonsoft.Json;
using System.Threading.Tasks;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface IUndoInfo : IGenericObject
    {
        UndoInfoProperties Properties { get; set; }
        Task<UndoInfoProperties> GetPropertiesAsync();
        Task<UndoInfoLayout> GetLayoutAsync();
        UndoInfoLayout Layout { get; }

    }
}
