namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// A class representing a reference line.
    /// </summary>
    public class ReferenceLine : AbstractStructure, IReferenceLine
    {
        /// <summary>
        /// Gets or sets whether to show the reference line or not.
        /// </summary>
        [JsonProperty("show")]
        public bool Show
        {
            get { return Get<bool>("show"); }
            set { Set("show", value); }
        }

        /// <summary>
        /// Gets or sets the label of the reference line.
        /// </summary>
        [JsonProperty("label")]
        public string Label
        {
            get { return Get<string>("label"); }
            set { Set("label", value); }
        }

        /// <summary>
        /// Gets or sets the color of the reference line.
        /// </summary>
        [JsonProperty("color")]
        public int Color
        {
            get { return Get<int>("color"); }
            set { Set("color", value); }
        }

        /// <summary>
        /// Gets or sets the color in a palette.
        /// </summary>
        [JsonProperty("paletteColor")]
        public PaletteObject PaletteColor
        {
            get { return Get<PaletteObject>("paletteColor"); }
            set { Set("paletteColor", value); }
        }

        /// <summary>
        /// Gets or sets the reference line expression.
        /// </summary>
        [JsonProperty("refLineExpr")]
        public ReferenceLineExpression RefLineExpr
        {
            get { return Get<ReferenceLineExpression>("refLineExpr"); }
            set { Set("refLineExpr", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceLine"/> class.
        /// </summary>
        public ReferenceLine()
        {
            // A new reference line is shown by default and starts with an empty label rather than
            // null.
            Set("show", true);
            Set("label", "");
            // Color 3 matches the single-color default used by the other components here.
            Set("color", 3);
            Set("paletteColor", new PaletteObject());
            // Each line builds its own ReferenceLineExpression, whose constructor calls
            // ClientExtension.GetCid(), so creating two lines calls GetCid twice instead of
            // copying one id.
            Set("refLineExpr", new ReferenceLineExpression());
        }
    }
}
