/*
 * Holds a plot's dimension axis settings as three enum values: what to show, how to label it and
 * where it docks. Each value is stored through the inherited keyed Get and Set under its JSON
 * name.
 */
using Newtonsoft.Json;
using Garvovex.Engine;


namespace SelneTro.Client.Visualizations.Picasso
{
    using m = DimensionAxis;
    public           class DimensionAxis : AbstractStructure, IDimensionAxis
    {
        [JsonProperty("show")]
        public DimensionAxisShow Show
        {
            get { return Get<DimensionAxisShow>("show"); }
            set { Set("show", value); }
        }
        [JsonProperty("label")]
        public DimensionAxisLabel Label
        {
            get { return Get<DimensionAxisLabel>("label"); }
            set { Set("label", value); }
        }
        [JsonProperty("dock")]
        public DimensionAxisDock Dock
        {
            get { return Get<DimensionAxisDock>("dock"); }
            set { Set("dock", value); }
        }
        /// <summary>
        /// A new axis shows all, labels automatically and docks near.
        /// </summary>
        public DimensionAxis()
        {
            this.Show = DimensionAxisShow.All;
            this.Label = DimensionAxisLabel.Auto;
            this.Dock = DimensionAxisDock.Near;
        }
    }
}
