using System;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="Color"/>.
    /// </summary>
    public interface IColor : IAbstractStructure
    {
        /// <summary>
        /// Box and Point use PaletteObject from the Components namespace, not a boxplot-specific
        /// type.
        /// </summary>
        [JsonProperty("box")]
        new Components.PaletteObject Box { get; set; }

        [JsonProperty("point")]
        new Components.PaletteObject Point { get; set; }
    }
}
