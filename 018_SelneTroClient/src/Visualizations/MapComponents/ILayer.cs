using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="Layer"/>.
    /// </summary>
    public interface ILayer : IAbstractStructure
    {
        /// <summary>
        /// Every layer interface here builds on this; the JSON carries Type as the QixName of its
        /// LayerType value.
        /// </summary>
        [JsonProperty("type")]
        LayerType Type { get; set; }

        [JsonProperty("version")]
        string Version { get; set; }

        [JsonProperty("cId")]
        string CId { get; set; }

        [JsonProperty("show")]
        bool Show { get; set; }

        [JsonProperty("opacity")]
        float Opacity { get; set; }
    }
}
