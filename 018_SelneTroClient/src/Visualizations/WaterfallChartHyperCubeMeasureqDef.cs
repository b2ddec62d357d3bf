/*
 * Adds waterfall options to a measure's qDef: a subtotal block and a value type, each stored under
 * its JSON key. The defaults are a new SubtotalMeasure, which is disabled and labelled "Subtotal",
 * and ValueTypeMeasure.NORMAL, so plain measures need no extra setup.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations;
using System;

namespace SelneTro.Client.Visualizations
{
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.WaterfallChartHyperCubeMeasureq")]
    public class WaterfallChartHyperCubeMeasureqDef : HyperCubeMeasureqDef, IWaterfallChartHyperCubeMeasureqDef
    {

        [JsonProperty("subtotal")]
        public SubtotalMeasure Subtotal { get { return Get<SubtotalMeasure>("subtotal"); } set { Set("subtotal", value); } }

        [JsonProperty("valueType")]
        public ValueTypeMeasure ValueType { get { return Get<ValueTypeMeasure>("valueType"); } set { Set("valueType", value); } }

        public WaterfallChartHyperCubeMeasureqDef()
        {
            //initialize class specific defaults properties
            Set("subtotal", new SubtotalMeasure {  });
            Set("valueType", ValueTypeMeasure.NORMAL);
        }
    }
}
