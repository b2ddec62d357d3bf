/*
 * Declares the expiry and warning date strings with their JSON keys, which GetExpiryDatesResult
 * repeats on its own properties.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
using Newtonsoft;

namespace Garvovex.Engine
{
    [ValueClass]
    public interface IGetExpiryDatesResult
    {
        [JsonProperty("qExpiryDate")]
        string ExpiryDate { get; set; }
        [JsonProperty("qWarnDate")]
        string WarnDate { get; set; }
    }
}
