/*
 * Groups a distribution plot's box and point color settings into one structure, with each part
 * stored through the inherited keyed Get and Set under its JSON name.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;


namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    using m = ColorSettings;
    public           class ColorSettings : AbstractStructure, IColorSettings
    {
        [JsonProperty("box")]
        public BoxColor Box
        {
            get { return Get<BoxColor>("box"); }
            set { Set("box", value); }
        }
        [JsonProperty("point")]
        public PointColor Point
        {
            get { return Get<PointColor>("point"); }
            set { Set("point", value); }
        }
        /// <summary>
        /// Each instance builds its own BoxColor and PointColor with their defaults, so two
        /// settings objects do not share nested objects at construction.
        /// </summary>
        public ColorSettings()
        {
            this.Box = new BoxColor();
            this.Point = new PointColor();
        }
    }
}
