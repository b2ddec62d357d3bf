/*
 * Defines a waterfall chart hyper cube whose qMeasures entry holds typed waterfall measure
 * definitions, read and written through the Measures property. A new instance starts with an empty
 * measure sequence rather than null, so enumerating Measures on it yields nothing.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations;
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Client.Visualizations
{
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.WaterfallChartHyperCube")]
    public class WaterfallChartHyperCubeDef : Visualizations.VisualizationHyperCubeDef, IWaterfallChartHyperCubeDef
    {

        [JsonProperty("qMeasures")]
        public IEnumerable<Visualizations.WaterfallChartHyperCubeMeasureDef> Measures { get { return Get<IEnumerable<Visualizations.WaterfallChartHyperCubeMeasureDef>>("qMeasures"); } set { Set("qMeasures", value); } }

        public WaterfallChartHyperCubeDef()
        {
            //initialize class specific defaults properties
            Set("qMeasures", Enumerable.Empty<Visualizations.WaterfallChartHyperCubeMeasureDef>());
        }
    }
}
