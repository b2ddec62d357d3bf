namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing map background layer settings.
    /// </summary>
    public class MapBackgroundLayer : AbstractStructure, IMapBackgroundLayer
    {
        /// <summary>
        /// Gets or sets the type of layer service to use.
        /// </summary>
        [JsonProperty("type")]
        public MapBackgroundLayerType Type
        {
            get { return Get<MapBackgroundLayerType>("type"); }
            set { Set("type", value); }
        }

        /// <summary>
        /// Gets or sets the url for the map service.
        /// </summary>
        [JsonProperty("urls")]
        public IEnumerable<string> Urls
        {
            // Urls is a sequence, so one layer can hold several entries; it is replaced as a
            // whole.
            get { return Get<IEnumerable<string>>("urls"); }
            set { Set("urls", value); }
        }

        /// <summary>
        /// Gets or sets the attribution.
        /// </summary>
        [JsonProperty("attribution")]
        public string Attribution
        {
            get { return Get<string>("attribution"); }
            set { Set("attribution", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapBackgroundLayer"/> class.
        /// </summary>
        public MapBackgroundLayer()
        {
            // Type defaults to XYZ, with no urls and an empty attribution string rather than null.
            Set("type", MapBackgroundLayerType.XYZ);
            Set("urls", Enumerable.Empty<string>());
            Set("attribution", "");
        }
    }
}
