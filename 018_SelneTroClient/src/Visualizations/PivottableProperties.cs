/*
 * Exposes a pivot table's hypercube definition, stored under "qHyperCubeDef".
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.PivottableLayout")]
    public class PivottableProperties : VisualizationBaseProperties, IPivottableProperties
    {
        [JsonProperty("qHyperCubeDef")]
        public VisualizationHyperCubeDef HyperCubeDef
        {
            get
            {
                // A blank or whitespace ExtendsId means the local value is used; otherwise the
                // getter follows the extended object's properties.
                if (string.IsNullOrWhiteSpace(ExtendsId))
                    return Get<VisualizationHyperCubeDef>("qHyperCubeDef");
                return ExtendsObject.Properties.As<PivottableProperties>().HyperCubeDef;
            }
            // Writes always go to the local store, even while reads are redirected to the extended
            // object.
            set { Set("qHyperCubeDef", value); }
        }

        public PivottableProperties()
        {
            Set("qHyperCubeDef", new VisualizationHyperCubeDef());
        }
    }
}
