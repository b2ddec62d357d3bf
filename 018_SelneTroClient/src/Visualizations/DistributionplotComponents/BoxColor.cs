/*
 * Holds a distribution plot's box color as two keyed values, each read and written through the
 * inherited Get and Set under the same key as its JSON name.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using System;


namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    using m = BoxColor;
    public           class BoxColor : AbstractStructure, IBoxColor
    {
        [JsonProperty("index")]
        public int Index
        {
            get { return Get<int>("index"); }
            set { Set("index", value); }
        }
        [JsonProperty("color")]
        public string Color
        {
            get { return Get<string>("color"); }
            set { Set("color", value); }
        }
        /// <summary>
        /// A new instance starts with index -1 and color #E6E6E6.
        /// </summary>
        public BoxColor()
        {
            this.Index = -1;
            this.Color = "#E6E6E6";
        }
    }
}
