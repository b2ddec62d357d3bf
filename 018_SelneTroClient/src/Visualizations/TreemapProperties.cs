/*
 * Holds treemap properties: a hyper cube definition, labels, color mode and legend, each kept
 * under its JSON key. Every getter checks ExtendsId: when it is blank the local value is returned,
 * otherwise the same property is read from the properties of ExtendsObject viewed as
 * TreemapProperties. Setters always write locally, so while ExtendsId is set, a written value is
 * not what the getter returns.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.TreemapLayout")]
    public class TreemapProperties : Visualizations.VisualizationBaseProperties, ITreemapProperties
    {

        [JsonProperty("qHyperCubeDef")]
        public Visualizations.VisualizationHyperCubeDef HyperCubeDef { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<Visualizations.VisualizationHyperCubeDef>("qHyperCubeDef") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<TreemapProperties>().HyperCubeDef; } set { Set("qHyperCubeDef", value); } }
        [JsonProperty("labels")]
        public Components.TreemapLabels Labels { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<Components.TreemapLabels>("labels") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<TreemapProperties>().Labels; } set { Set("labels", value); } }
        [JsonProperty("color")]
        public Components.ColorMode Color { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<Components.ColorMode>("color") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<TreemapProperties>().Color; } set { Set("color", value); } }
        [JsonProperty("legend")]
        public Components.Legend Legend { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<Components.Legend>("legend") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<TreemapProperties>().Legend; } set { Set("legend", value); } }

        /// <summary>
        /// Seeds every key with its own new component object, so each instance starts with separate
        /// objects rather than shared ones.
        /// </summary>
        public TreemapProperties()
        {
            //initialize class specific defaults properties
            Set("qHyperCubeDef", new Visualizations.VisualizationHyperCubeDef {  });
            Set("labels", new Components.TreemapLabels {  });
            Set("color", new Components.ColorMode {  });
            Set("legend", new Components.Legend {  });
        }
    }
}
