/*
 * A navigation point: a title, an info record with an id and a type, and an odagLinkRefID string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface INavigationPoint : IAbstractStructure
    {
        [JsonProperty("info")]
        NavigationPointInfo Info { get; set; }
        [JsonProperty("title")]
        string Title { get; set; }
        [JsonProperty("odagLinkRefID")]
        string OdagLinkRefID { get; set; }

    }
}
