/*
 * Keeps a grouping value in the base structure's keyed store, seeded to Grouped by the constructor
 * and serialized as JSON under that key.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    public class BarGrouping : AbstractStructure, IBarGrouping
    {
        public BarGrouping()
        {
            Set<BarGroupingGrouping>("grouping", BarGroupingGrouping.Grouped);
        }

        [JsonProperty("grouping")]
        public BarGroupingGrouping  Grouping{ get {return Get<BarGroupingGrouping>("grouping");} set { Set<BarGroupingGrouping>("grouping", value); } }
    }
}
