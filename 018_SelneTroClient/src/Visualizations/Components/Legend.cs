/*
 * Stores legend settings in the base structure's keyed store under their JSON names. The
 * constructor seeds show and showTitle on and dock to Auto, so a new instance already holds all
 * three values.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    public class Legend : AbstractStructure, ILegend
    {
        public Legend()
        {
            Set<bool>("show", true);
            Set<LegendDock>("dock", LegendDock.Auto);
            Set<bool>("showTitle", true);
        }

        [JsonProperty("show")]
        public bool  Show{ get {return Get<bool>("show");} set { Set<bool>("show", value); } }

        [JsonProperty("dock")]
        public LegendDock  Dock{ get {return Get<LegendDock>("dock");} set { Set<LegendDock>("dock", value); } }

        [JsonProperty("showTitle")]
        public bool  ShowTitle{ get {return Get<bool>("showTitle");} set { Set<bool>("showTitle", value); } }
    }
}
