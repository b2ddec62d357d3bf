namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A class representing the kpi segment info.
    /// </summary>
    public class KpiSegmentInfo : AbstractStructure, IKpiSegmentInfo
    {
        /// <summary>
        /// Gets or sets the limits info.
        /// </summary>
        [JsonProperty("limits")]
        public IEnumerable<KpiLimitsItem> Limits
        {
            // Limits, Colors and PaletteColors are kept as separate sequences, so a segment change
            // updates each one.
            get { return Get<IEnumerable<KpiLimitsItem>>("limits"); }
            set { Set("limits", value); }
        }

        /// <summary>
        /// Gets or sets the colors.
        /// </summary>
        [JsonProperty("colors")]
        public IEnumerable<KpiColorsItem> Colors
        {
            get { return Get<IEnumerable<KpiColorsItem>>("colors"); }
            set { Set("colors", value); }
        }

        /// <summary>
        /// Gets or sets the paletteColors.
        /// </summary>
        [JsonProperty("paletteColors")]
        public IEnumerable<KpiPaletteColorsItem> PaletteColors
        {
            get { return Get<IEnumerable<KpiPaletteColorsItem>>("paletteColors"); }
            set { Set("paletteColors", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KpiSegmentInfo"/> class.
        /// </summary>
        public KpiSegmentInfo()
        {
            // All three sequences start empty rather than null.
            Set("limits", Enumerable.Empty<KpiLimitsItem>());
            Set("colors", Enumerable.Empty<KpiColorsItem>());
            Set("paletteColors", Enumerable.Empty<KpiPaletteColorsItem>());
        }
    }

    /// <summary>
    /// A class representing a kpi segment info limit.
    /// </summary>
    public class KpiLimitsItem : AbstractStructure, IKpiLimitsItem
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [JsonProperty("value")]
        public float Value
        {
            // A plain float, unlike the expression container of GaugeSegmentInfoLimits.Value, so
            // the limit is a fixed number such as 1.0 rather than an expression.
            get { return Get<float>("value"); }
            set { Set("value", value); }
        }

        /// <summary>
        /// Gets or sets if to use gradient.
        /// </summary>
        [JsonProperty("gradient")]
        public bool Gradient
        {
            get { return Get<bool>("gradient"); }
            set { Set("gradient", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KpiLimitsItem"/> class.
        /// </summary>
        public KpiLimitsItem()
        {
            // The default limit of 1 with no gradient matches the gauge limit default.
            Set("value", 1f);
            Set("gradient", false);
        }
    }

    /// <summary>
    /// A class representing a kpi segment info color.
    /// </summary>
    public class KpiColorsItem : AbstractStructure, IKpiColorsItem
    {
        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        [JsonProperty("color")]
        public int Color
        {
            // Color is an int here, while KpiPaletteColorsItem.Color is a string.
            get { return Get<int>("color"); }
            set { Set("color", value); }
        }

        /// <summary>
        /// Gets or sets the icon to use.
        /// </summary>
        [JsonProperty("icon")]
        public string Icon
        {
            get { return Get<string>("icon"); }
            set { Set("icon", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KpiColorsItem"/> class.
        /// </summary>
        public KpiColorsItem()
        {
            // Color starts at 2, unlike the default of 3 used by the other color fields.
            Set("color", 2);
        }
    }

    /// <summary>
    /// A class representing a kpi palette color item.
    /// </summary>
    public class KpiPaletteColorsItem : AbstractStructure, IKpiPaletteColorsItem
    {
        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        [JsonProperty("color")]
        public string Color
        {
            // Color is stored as a string, unlike the int Color of KpiColorsItem.
            get { return Get<string>("color"); }
            set { Set("color", value); }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        [JsonProperty("index")]
        public int Index
        {
            get { return Get<int>("index"); }
            set { Set("index", value); }
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        [JsonProperty("icon")]
        public string Icon
        {
            get { return Get<string>("icon"); }
            set { Set("icon", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KpiPaletteColorsItem"/> class.
        /// </summary>
        public KpiPaletteColorsItem()
        {
            // Index starts at 6; Color and Icon are not assigned in the constructor.
            Set("index", 6);
        }
    }
}
