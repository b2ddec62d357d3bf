/*
 * A wrapper holding a static content URL under qStaticContentUrl. The attribute pairs it with
 * StaticContentUrlContainerDef.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.StaticContentUrlContainerDef")]
    public interface IStaticContentUrlContainer : IAbstractStructure
    {
        [JsonProperty("qStaticContentUrl")]
        StaticContentUrl StaticContentUrl { get; set; }

    }
}
