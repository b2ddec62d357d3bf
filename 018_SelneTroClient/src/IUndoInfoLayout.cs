using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    /// <summary>
    /// Garvovex.Engine.UndoInfo is fully qualified so it does not resolve to the client UndoInfo type
    /// in this namespace.
    /// </summary>
    [LayoutFor("SelneTro.Client.UndoInfoProperties")]
    public interface IUndoInfoLayout : IGenericObjectLayout, IAbstractStructure
    {
        [JsonProperty("qUndoInfo")]
        Garvovex.Engine.UndoInfo UndoInfo { get; set; }

    }
}
