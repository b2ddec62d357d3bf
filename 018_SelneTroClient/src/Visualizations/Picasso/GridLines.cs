/*
 * Holds grid line settings, an auto flag and an integer spacing, both stored through the inherited
 * keyed Get and Set.
 */
using Newtonsoft.Json;
using Garvovex.Engine;


namespace SelneTro.Client.Visualizations.Picasso
{
    using m = GridLines;
    public           class GridLines : AbstractStructure, IGridLines
    {
        [JsonProperty("auto")]
        public bool Auto
        {
            get { return Get<bool>("auto"); }
            set { Set("auto", value); }
        }
        [JsonProperty("spacing")]
        public int Spacing
        {
            get { return Get<int>("spacing"); }
            set { Set("spacing", value); }
        }
        /// <summary>
        /// Defaults are auto on with spacing 2.
        /// </summary>
        public GridLines()
        {
            this.Auto = true;
            this.Spacing = 2;
        }
    }
}
