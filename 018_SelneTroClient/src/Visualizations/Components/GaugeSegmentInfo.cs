namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;
    using System.Linq;

    /// <summary>
    /// A class representing gauge settings for segment info.
    /// </summary>
    public class GaugeSegmentInfo : AbstractStructure, IGaugeSegmentInfo
    {
        /// <summary>
        /// Gets or sets the array of segment limits.
        /// </summary>
        [JsonProperty("limits")]
        public IEnumerable<GaugeSegmentInfoLimits> Limits
        {
            // Limits, Colors and PaletteColors are three separate sequences; nothing in this class
            // ties their lengths together, so code that adds a segment sets each one itself.
            get { return Get<IEnumerable<GaugeSegmentInfoLimits>>("limits"); }
            set { Set("limits", value); }
        }

        /// <summary>
        /// Gets or sets the array of colors.
        /// </summary>
        [JsonProperty("colors")]
        public IEnumerable<GaugeSegmentInfoColors> Colors
        {
            get { return Get<IEnumerable<GaugeSegmentInfoColors>>("colors"); }
            set { Set("colors", value); }
        }

        /// <summary>
        /// Gets or sets the array of color in a palette.
        /// </summary>
        [JsonProperty("paletteColors")]
        public IEnumerable<PaletteObject> PaletteColors
        {
            get { return Get<IEnumerable<PaletteObject>>("paletteColors"); }
            set { Set("paletteColors", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GaugeSegmentInfo"/> class.
        /// </summary>
        public GaugeSegmentInfo()
        {
            // All three sequences start empty rather than null.
            Set("limits", Enumerable.Empty<GaugeSegmentInfoLimits>());
            Set("colors", Enumerable.Empty<GaugeSegmentInfoColors>());
            Set("paletteColors", Enumerable.Empty<PaletteObject>());
        }
    }

    /// <summary>
    /// A class representing the gauge segments info limits.
    /// </summary>
    public class GaugeSegmentInfoLimits : AbstractStructure, IGaugeSegmentInfoLimits
    {
        /// <summary>
        /// Gets or sets the value expression of the limit.
        /// </summary>
        [JsonProperty("value")]
        public ValueExpressionContainer Value
        {
            // This limit is an expression container, unlike KpiLimitsItem.Value, which is a plain
            // float.
            get { return Get<ValueExpressionContainer>("value"); }
            set { Set("value", value); }
        }

        /// <summary>
        /// Gets or sets whether to add a gradient for the limit.
        /// </summary>
        [JsonProperty("gradient")]
        public bool Gradient
        {
            get { return Get<bool>("gradient"); }
            set { Set("gradient", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GaugeSegmentInfoLimits"/> class.
        /// </summary>
        public GaugeSegmentInfoLimits()
        {
            // The default limit of 1 lies inside the default gauge range of 0 to 100; gradient is
            // off.
            Set("value", new ValueExpressionContainer(1));
            Set("gradient", false);
        }
    }

    /// <summary>
    /// A class representing the gauge segments info colors.
    /// </summary>
    public class GaugeSegmentInfoColors : AbstractStructure, IGaugeSegmentInfoColors
    {
        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        [JsonProperty("color")]
        public int Color
        {
            get { return Get<int>("color"); }
            set { Set("color", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GaugeSegmentInfoColors"/> class.
        /// </summary>
        public GaugeSegmentInfoColors()
        {
            // Color 3 is the same default used by the other single-color fields.
            Set("color", 3);
        }
    }
}
