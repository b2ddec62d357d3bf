/*
 * The undo info properties, carrying an UndoInfoDef under qUndoInfoDef. The attribute pairs them
 * with UndoInfoLayout.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.UndoInfoLayout")]
    public interface IUndoInfoProperties : IGenericObjectProperties, IAbstractStructure
    {
        [JsonProperty("qUndoInfoDef")]
        UndoInfoDef UndoInfoDef { get; set; }

    }
}
