/*
 * Keeps a palette index, seeded to 6, and a color string in the base structure's keyed store under
 * their JSON names.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    public class PaletteObject : AbstractStructure, IPaletteObject
    {
        /// <summary>
        /// Only index is seeded here; color gets no entry until it is set.
        /// </summary>
        public PaletteObject()
        {
            Set<int>("index", 6);
        }

        [JsonProperty("index")]
        public int  Index{ get {return Get<int>("index");} set { Set<int>("index", value); } }

        /// <summary>
        /// Overrides the index if set.
        /// </summary>
        [JsonProperty("color")]
        public string  Color{ get {return Get<string>("color");} set { Set<string>("color", value); } }
    }
}
