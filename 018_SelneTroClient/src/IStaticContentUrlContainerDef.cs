/*
 * A definition wrapper holding a static content URL definition under qStaticContentUrlDef.
 * ISheetProperties uses this type for its thumbnail.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.StaticContentUrlContainer")]
    public interface IStaticContentUrlContainerDef : IAbstractStructure
    {
        [JsonProperty("qStaticContentUrlDef")]
        StaticContentUrlDef StaticContentUrlDef { get; set; }

    }
}
