/*
 * Holds a KPI's settings: its hypercube, measure title flag, text alignment, font size, link
 * options and color. Each property reads and writes one store key. Getters read locally when
 * ExtendsId is blank and otherwise forward to the same property on the extended object's
 * properties viewed as KpiProperties. The constructor fills all eight keys, mixing flags, enum
 * members, a string and new objects.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using PC = SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.KpiLayout")]
    public class KpiProperties : VisualizationBaseProperties, IKpiProperties
    {
        /// <summary>
        /// The property is typed as the KPI-specific hypercube definition, and the constructor
        /// stores that same type. Reads through Get&lt;KpiVisualizationHyperCubeDef&gt; therefore
        /// match the seeded value.
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        public KpiVisualizationHyperCubeDef HyperCubeDef
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<KpiVisualizationHyperCubeDef>("qHyperCubeDef");
                return this.ExtendsObject.Properties.As<KpiProperties>().HyperCubeDef;
            }
            set => Set("qHyperCubeDef", value);
        }
        [JsonProperty("showMeasureTitle")]
        public bool ShowMeasureTitle
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<bool>("showMeasureTitle");
                return this.ExtendsObject.Properties.As<KpiProperties>().ShowMeasureTitle;
            }
            set => Set("showMeasureTitle", value);
        }
        [JsonProperty("textAlign")]
        public KpiPropertiesTextAlign TextAlign
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<KpiPropertiesTextAlign>("textAlign");
                return this.ExtendsObject.Properties.As<KpiProperties>().TextAlign;
            }
            set => Set("textAlign", value);
        }
        [JsonProperty("fontSize")]
        public KpiPropertiesFontSize FontSize
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<KpiPropertiesFontSize>("fontSize");
                return this.ExtendsObject.Properties.As<KpiProperties>().FontSize;
            }
            set => Set("fontSize", value);
        }
        [JsonProperty("useLink")]
        public bool UseLink
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<bool>("useLink");
                return this.ExtendsObject.Properties.As<KpiProperties>().UseLink;
            }
            set => Set("useLink", value);
        }
        /// <summary>
        /// SheetLink is a string under its own key, separate from the UseLink flag. Nothing in this
        /// class checks one against the other.
        /// </summary>
        [JsonProperty("sheetLink")]
        public string SheetLink
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<string>("sheetLink");
                return this.ExtendsObject.Properties.As<KpiProperties>().SheetLink;
            }
            set => Set("sheetLink", value);
        }
        [JsonProperty("openUrlInNewTab")]
        public bool OpenUrlInNewTab
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<bool>("openUrlInNewTab");
                return this.ExtendsObject.Properties.As<KpiProperties>().OpenUrlInNewTab;
            }
            set => Set("openUrlInNewTab", value);
        }
        [JsonProperty("color")]
        public PC.KpiColorSettings Color
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PC.KpiColorSettings>("color");
                return this.ExtendsObject.Properties.As<KpiProperties>().Color;
            }
            set => Set("color", value);
        }

        /// <summary>
        /// All eight keys read by the getters are seeded here. The hypercube and color defaults are
        /// new objects per instance, while the flags, enum members and the string are plain values.
        /// </summary>
        public KpiProperties()
        {
            Set("qHyperCubeDef", new KpiVisualizationHyperCubeDef());
            Set("showMeasureTitle", true);
            Set("textAlign", KpiPropertiesTextAlign.Center);
            Set("fontSize", KpiPropertiesFontSize.M);
            Set("useLink", false);
            Set("sheetLink", "");
            Set("openUrlInNewTab", true);
            Set("color", new PC.KpiColorSettings());
        }
    }
}
