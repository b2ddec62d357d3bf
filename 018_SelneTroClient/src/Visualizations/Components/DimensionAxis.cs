/*
 * Holds four axis settings (show, label, dock and continuousAuto) as entries in the base
 * structure's keyed store. Each property reads and writes the entry whose key matches its JSON
 * name, so a key renamed on only one side would split them.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    public class DimensionAxis : AbstractStructure, IDimensionAxis
    {
        /// <summary>
        /// Seeds every entry, so a freshly built axis shows all, labels automatically, docks near
        /// and has continuousAuto on before any setter runs.
        /// </summary>
        public DimensionAxis()
        {
            Set<DimensionAxisShow>("show", DimensionAxisShow.All);
            Set<DimensionAxisLabel>("label", DimensionAxisLabel.Auto);
            Set<DimensionAxisDock>("dock", DimensionAxisDock.Near);
            Set<bool>("continuousAuto", true);
        }

        [JsonProperty("show")]
        public DimensionAxisShow  Show{ get {return Get<DimensionAxisShow>("show");} set { Set<DimensionAxisShow>("show", value); } }

        [JsonProperty("label")]
        public DimensionAxisLabel  Label{ get {return Get<DimensionAxisLabel>("label");} set { Set<DimensionAxisLabel>("label", value); } }

        [JsonProperty("dock")]
        public DimensionAxisDock  Dock{ get {return Get<DimensionAxisDock>("dock");} set { Set<DimensionAxisDock>("dock", value); } }

        /// <summary>
        /// Applicable when `dimAxis.label` is continouos. Toggles use of rendering of the axis as categorical.
        /// </summary>
        [JsonProperty("continuousAuto")]
        public bool  ContinuousAuto{ get {return Get<bool>("continuousAuto");} set { Set<bool>("continuousAuto", value); } }
    }
}
