/*
 * Holds a plot's measure axis settings: whether bounds show, where the axis docks, a fractional
 * spacing, and its range given as an auto flag, a min/max choice and two value containers. Each
 * property goes through the inherited Get and Set under the same key as its JSON name.
 */
using Newtonsoft.Json;
using Garvovex.Engine;


namespace SelneTro.Client.Visualizations.Picasso
{
    using m = MeasureAxis;
    public           class MeasureAxis : AbstractStructure, IMeasureAxis
    {
        [JsonProperty("showBounds")]
        public bool ShowBounds
        {
            get { return Get<bool>("showBounds"); }
            set { Set("showBounds", value); }
        }
        [JsonProperty("dock")]
        public MeasureAxisDock Dock
        {
            get { return Get<MeasureAxisDock>("dock"); }
            set { Set("dock", value); }
        }
        /// <summary>
        /// Spacing is a float here, unlike the integer spacing of GridLines.
        /// </summary>
        [JsonProperty("spacing")]
        public float Spacing
        {
            get { return Get<float>("spacing"); }
            set { Set("spacing", value); }
        }
        [JsonProperty("autoMinMax")]
        public bool AutoMinMax
        {
            get { return Get<bool>("autoMinMax"); }
            set { Set("autoMinMax", value); }
        }
        [JsonProperty("minMax")]
        public MeasureAxisMinMax MinMax
        {
            get { return Get<MeasureAxisMinMax>("minMax"); }
            set { Set("minMax", value); }
        }
        [JsonProperty("min")]
        public ValueExpressionContainer Min
        {
            get { return Get<ValueExpressionContainer>("min"); }
            set { Set("min", value); }
        }
        [JsonProperty("max")]
        public ValueExpressionContainer Max
        {
            get { return Get<ValueExpressionContainer>("max"); }
            set { Set("max", value); }
        }
        /// <summary>
        /// A new axis hides bounds, docks near, uses spacing 1, turns the automatic range on and
        /// sets MinMax to Min. Its limits are 0 and 10, each wrapped in its own new container.
        /// </summary>
        public MeasureAxis()
        {
            this.ShowBounds = false;
            this.Dock = MeasureAxisDock.Near;
            this.Spacing = 1;
            this.AutoMinMax = true;
            this.MinMax = MeasureAxisMinMax.Min;
            this.Min = new ValueExpressionContainer(0);
            this.Max = new ValueExpressionContainer(10);
        }
    }
}
