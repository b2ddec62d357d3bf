namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing map background settings.
    /// </summary>
    public class MapBackground : AbstractStructure, IMapBackground
    {
        /// <summary>
        /// Gets or sets whether to show the background or not.
        /// </summary>
        [JsonProperty("show")]
        public bool Show
        {
            get { return Get<bool>("show"); }
            set { Set("show", value); }
        }

        /// <summary>
        /// Gets or sets whether to show the default map service or not.
        /// </summary>
        [JsonProperty("defaultMapService")]
        public bool DefaultMapService
        {
            get { return Get<bool>("defaultMapService"); }
            set { Set("defaultMapService", value); }
        }

        /// <summary>
        /// Gets or sets the url mapping to a map service layer.
        /// </summary>
        [JsonProperty("layers")]
        public IEnumerable<MapBackgroundLayer> Layers
        {
            // Layers are replaced as a whole sequence; IEnumerable offers no way to add one layer
            // in place.
            get { return Get<IEnumerable<MapBackgroundLayer>>("layers"); }
            set { Set("layers", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapBackground"/> class.
        /// </summary>
        public MapBackground()
        {
            // Hidden by default, with the default map service on and no custom layers.
            Set("show", false);
            Set("defaultMapService", true);
            // Layers start as an empty sequence rather than null.
            Set("layers", Enumerable.Empty<MapBackgroundLayer>());
        }
    }
}
