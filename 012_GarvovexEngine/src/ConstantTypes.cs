/*
 * Declares the JSON shapes of a health-check report: CPU, app and cache usage, plus a status type
 * that groups them. Every property is bound to a q-prefixed key by JsonProperty.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    [ValueClass]
    public interface ICPUUsage
    {
        /// <summary>
        /// This is a double, unlike the integer counters in the other usage types.
        /// </summary>
        [JsonProperty("qtotal")]
        double total { get; set; }
    }
    [ValueClass]
    public interface IAppUsage
    {
        [JsonProperty("qactive_docs")]
        IEnumerable<string> active_docs { get; set; }
        [JsonProperty("qloaded_docs")]
        IEnumerable<string> loaded_docs { get; set; }
        [JsonProperty("qcalls")]
        int calls { get; set; }
        [JsonProperty("qselections")]
        int selections { get; set; }
    }
    [ValueClass]
    public interface ICacheUsage
    {
        /// <summary>
        /// hits and lookups are separate counts, so a hit ratio is hits divided by lookups and has
        /// no value when lookups is 0.
        /// </summary>
        [JsonProperty("qhits")]
        int hits { get; set; }
        [JsonProperty("qlookups")]
        int lookups { get; set; }
        [JsonProperty("qadded")]
        int added { get; set; }
        [JsonProperty("qreplaced")]
        int replaced { get; set; }
        [JsonProperty("qbytes_added")]
        int bytes_added { get; set; }
    }
    /// <summary>
    /// Unlike the interfaces above, its nested members use concrete types such as MemoryUsage and
    /// CacheUsage, and version and started stay as strings.
    /// </summary>
    [ValueClass]
    public interface IHealthcheckStatus
    {
        [JsonProperty("qversion")]
        string version { get; set; }
        [JsonProperty("qstarted")]
        string started { get; set; }
        [JsonProperty("qmem")]
        MemoryUsage mem { get; set; }
        [JsonProperty("qcpu")]
        CPUUsage cpu { get; set; }
        [JsonProperty("qsession")]
        SessionUsage session { get; set; }
        [JsonProperty("qapps")]
        AppUsage apps { get; set; }
        [JsonProperty("qusers")]
        UserUsage users { get; set; }
        [JsonProperty("qcache")]
        CacheUsage cache { get; set; }
    }
}
