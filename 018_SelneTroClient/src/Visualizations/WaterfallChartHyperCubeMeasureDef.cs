/*
 * Extends a hyper cube measure definition with a typed qDef that carries waterfall settings. Each
 * new instance gets its own qDef object, whose subtotal starts disabled and whose value type
 * starts as NORMAL.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations;

namespace SelneTro.Client.Visualizations
{
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.WaterfallChartHyperCubeMeasure")]
    public class WaterfallChartHyperCubeMeasureDef : HyperCubeMeasureDef, IWaterfallChartHyperCubeMeasureDef
    {

        [JsonProperty("qDef")]
        public Visualizations.WaterfallChartHyperCubeMeasureqDef Def { get { return Get<Visualizations.WaterfallChartHyperCubeMeasureqDef>("qDef"); } set { Set("qDef", value); } }

        public WaterfallChartHyperCubeMeasureDef()
        {
            //initialize class specific defaults properties
            Set("qDef", new Visualizations.WaterfallChartHyperCubeMeasureqDef {  });
        }
    }
}
