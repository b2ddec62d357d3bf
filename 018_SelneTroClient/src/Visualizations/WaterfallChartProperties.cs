/*
 * Holds waterfall chart properties: the hyper cube, measure axis, grid lines, color settings,
 * legend, and number formatting under qDef, each kept under its JSON key. Every getter returns the
 * local value when ExtendsId is blank and otherwise reads the same property from ExtendsObject's
 * properties viewed as WaterfallChartProperties. Setters always write locally. The constructor
 * fills every key with a new component, so the default hyper cube starts with no measures.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations;
using SelneTro.Client.Visualizations.DistributionplotComponents;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.Picasso;
using SelneTro.Client.Visualizations.WaterfallChartComponents;
using MeasureAxis = SelneTro.Client.Visualizations.Picasso.MeasureAxis;
using GridLines = SelneTro.Client.Visualizations.Picasso.GridLines;

namespace SelneTro.Client.Visualizations
{
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.WaterfallChartLayout")]
    public class WaterfallChartProperties : Visualizations.VisualizationBaseProperties, IWaterfallChartProperties
    {

        [JsonProperty("qHyperCubeDef")]
        public Visualizations.WaterfallChartHyperCubeDef HyperCubeDef { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<Visualizations.WaterfallChartHyperCubeDef>("qHyperCubeDef") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<WaterfallChartProperties>().HyperCubeDef; } set { Set("qHyperCubeDef", value); } }
        [JsonProperty("measureAxis")]
        public MeasureAxis MeasureAxis { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<MeasureAxis>("measureAxis") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<WaterfallChartProperties>().MeasureAxis; } set { Set("measureAxis", value); } }
        [JsonProperty("gridlines")]
        public GridLines Gridlines { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<GridLines>("gridlines") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<WaterfallChartProperties>().Gridlines; } set { Set("gridlines", value); } }
        [JsonProperty("color")]
        public DistributionplotComponents.ColorSettings Color { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<DistributionplotComponents.ColorSettings>("color") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<WaterfallChartProperties>().Color; } set { Set("color", value); } }
        [JsonProperty("legend")]
        public Components.Legend Legend { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<Components.Legend>("legend") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<WaterfallChartProperties>().Legend; } set { Set("legend", value); } }
        /// <summary>
        /// Number formatting sits under the qDef key at this level, separate from the qDef inside
        /// each measure definition of the hyper cube.
        /// </summary>
        [JsonProperty("qDef")]
        public WaterfallChartComponents.NumberFormatting Def { get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<WaterfallChartComponents.NumberFormatting>("qDef") : (this.ExtendsObject.Properties as Garvovex.Engine.AbstractStructure).As<WaterfallChartProperties>().Def; } set { Set("qDef", value); } }

        /// <summary>
        /// Only the local keys are seeded; once ExtendsId is set, every getter bypasses these
        /// defaults, though they remain in the stored values.
        /// </summary>
        public WaterfallChartProperties()
        {
            //initialize class specific defaults properties
            Set("qHyperCubeDef", new Visualizations.WaterfallChartHyperCubeDef {  });
            Set("measureAxis", new MeasureAxis {  });
            Set("gridlines", new GridLines {  });
            Set("color", new DistributionplotComponents.ColorSettings {  });
            Set("legend", new Components.Legend {  });
            Set("qDef", new WaterfallChartComponents.NumberFormatting {  });
        }
    }
}
