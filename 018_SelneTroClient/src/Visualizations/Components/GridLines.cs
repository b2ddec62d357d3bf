/*
 * Keeps two settings, auto and spacing, in the base structure's keyed store under their JSON
 * names; the constructor seeds auto on and spacing to 2.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    public class GridLines : AbstractStructure, IGridLines
    {
        public GridLines()
        {
            Set<bool>("auto", true);
            Set<int>("spacing", 2);
        }

        [JsonProperty("auto")]
        public bool  Auto{ get {return Get<bool>("auto");} set { Set<bool>("auto", value); } }

        [JsonProperty("spacing")]
        public int  Spacing{ get {return Get<int>("spacing");} set { Set<int>("spacing", value); } }
    }
}
