/*
 * The id and type pair that a navigation point stores under its info key.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface INavigationPointInfo : IAbstractStructure
    {
        [JsonProperty("id")]
        string Id { get; set; }
        [JsonProperty("type")]
        string Type { get; set; }

    }
}
