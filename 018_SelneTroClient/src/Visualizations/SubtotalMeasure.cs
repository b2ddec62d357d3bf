/*
 * Holds a measure's subtotal switch and label in keyed storage matching their JSON names; a new
 * instance has subtotals off and the label "Subtotal", which waterfall measure definitions embed
 * by default.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations;

namespace SelneTro.Client.Visualizations
{
    public class SubtotalMeasure : Garvovex.Engine.AbstractStructure, ISubtotalMeasure
    {

        [JsonProperty("enable")]
        public bool Enable { get { return Get<bool>("enable"); } set { Set("enable", value); } }
        [JsonProperty("label")]
        public string Label { get { return Get<string>("label"); } set { Set("label", value); } }

        public SubtotalMeasure()
        {
            //initialize class specific defaults properties
            Set("enable", false);
            Set("label", "Subtotal");
        }
    }
}
