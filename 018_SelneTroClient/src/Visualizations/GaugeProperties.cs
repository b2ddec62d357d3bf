/*
 * Holds the settings a gauge reads, including its hypercube, reference lines, measure axis, type,
 * orientation, angle, segments, progress color, value mode and color. Every property keeps its
 * value in the base store under a string key. When ExtendsId is blank the getter reads that key
 * from this object. Otherwise it forwards to the same property on the extended object's
 * properties, viewed as GaugeProperties. The constructor seeds all fifteen keys, so each getter
 * has a value from construction on. Several settings here are scalars (bool, int, float), so their
 * stored type has to match the getter's type argument.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using PC = SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The target layout type is given as a string, so renaming that layout type needs this string
    /// updated by hand.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.GaugeLayout")]
    public class GaugeProperties : VisualizationBaseProperties, IGaugeProperties
    {
        [JsonProperty("qHyperCubeDef")]
        public VisualizationHyperCubeDef HyperCubeDef
        {
            get
            {
                // The ExtendsId test treats null, empty and whitespace-only ids alike, and in each
                // of those cases the local store is read. If A extends B and B's id is blank,
                // A.RefLine returns B's stored container.
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<VisualizationHyperCubeDef>("qHyperCubeDef");
                return this.ExtendsObject.Properties.As<GaugeProperties>().HyperCubeDef;
            }
            // The write always goes to this object, so on an object with a non-blank ExtendsId the
            // getter keeps returning the extended object's value.
            set => Set("qHyperCubeDef", value);
        }
        [JsonProperty("refLine")]
        public PC.ReferenceLinesContainer RefLine
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PC.ReferenceLinesContainer>("refLine");
                return this.ExtendsObject.Properties.As<GaugeProperties>().RefLine;
            }
            set => Set("refLine", value);
        }
        [JsonProperty("measureAxis")]
        public PC.GaugeMeasureAxis MeasureAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PC.GaugeMeasureAxis>("measureAxis");
                return this.ExtendsObject.Properties.As<GaugeProperties>().MeasureAxis;
            }
            set => Set("measureAxis", value);
        }
        [JsonProperty("gaugetype")]
        public GaugePropertiesGaugetype Gaugetype
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<GaugePropertiesGaugetype>("gaugetype");
                return this.ExtendsObject.Properties.As<GaugeProperties>().Gaugetype;
            }
            set => Set("gaugetype", value);
        }
        /// <summary>
        /// AutoOrientation and Orientation are stored under separate keys and are read and written
        /// independently. No code in this class ties one to the other.
        /// </summary>
        [JsonProperty("autoOrientation")]
        public bool AutoOrientation
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<bool>("autoOrientation");
                return this.ExtendsObject.Properties.As<GaugeProperties>().AutoOrientation;
            }
            set => Set("autoOrientation", value);
        }
        [JsonProperty("orientation")]
        public GaugePropertiesOrientation Orientation
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<GaugePropertiesOrientation>("orientation");
                return this.ExtendsObject.Properties.As<GaugeProperties>().Orientation;
            }
            set => Set("orientation", value);
        }
        /// <summary>
        /// The getter reads the stored value as float, so any value stored under "angle" should be
        /// a float.
        /// </summary>
        [JsonProperty("angle")]
        public float Angle
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<float>("angle");
                return this.ExtendsObject.Properties.As<GaugeProperties>().Angle;
            }
            set => Set("angle", value);
        }
        [JsonProperty("useSegments")]
        public bool UseSegments
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<bool>("useSegments");
                return this.ExtendsObject.Properties.As<GaugeProperties>().UseSegments;
            }
            set => Set("useSegments", value);
        }
        /// <summary>
        /// ProgressColor is an int stored under its own key. PaletteProgressColor is a separate
        /// object under another key, and changing one leaves the other unchanged.
        /// </summary>
        [JsonProperty("progressColor")]
        public int ProgressColor
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<int>("progressColor");
                return this.ExtendsObject.Properties.As<GaugeProperties>().ProgressColor;
            }
            set => Set("progressColor", value);
        }
        [JsonProperty("paletteProgressColor")]
        public PC.PaletteObject PaletteProgressColor
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PC.PaletteObject>("paletteProgressColor");
                return this.ExtendsObject.Properties.As<GaugeProperties>().PaletteProgressColor;
            }
            set => Set("paletteProgressColor", value);
        }
        [JsonProperty("valueMode")]
        public GaugePropertiesValueMode ValueMode
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<GaugePropertiesValueMode>("valueMode");
                return this.ExtendsObject.Properties.As<GaugeProperties>().ValueMode;
            }
            set => Set("valueMode", value);
        }
        /// <summary>
        /// MaxSegments is read as int, so values stored under "maxSegments" should be ints to match
        /// this getter.
        /// </summary>
        [JsonProperty("maxSegments")]
        public int MaxSegments
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<int>("maxSegments");
                return this.ExtendsObject.Properties.As<GaugeProperties>().MaxSegments;
            }
            set => Set("maxSegments", value);
        }
        [JsonProperty("segmentInfo")]
        public PC.GaugeSegmentInfo SegmentInfo
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PC.GaugeSegmentInfo>("segmentInfo");
                return this.ExtendsObject.Properties.As<GaugeProperties>().SegmentInfo;
            }
            set => Set("segmentInfo", value);
        }
        [JsonProperty("disclaimerClosed")]
        public bool DisclaimerClosed
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<bool>("disclaimerClosed");
                return this.ExtendsObject.Properties.As<GaugeProperties>().DisclaimerClosed;
            }
            set => Set("disclaimerClosed", value);
        }
        [JsonProperty("color")]
        public PC.GaugeColorSettings Color
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PC.GaugeColorSettings>("color");
                return this.ExtendsObject.Properties.As<GaugeProperties>().Color;
            }
            set => Set("color", value);
        }

        /// <summary>
        /// Defaults are written in the same order the properties are declared, one Set per key.
        /// Object-valued defaults are new per instance, so editing one gauge's nested settings does
        /// not reach another gauge.
        /// </summary>
        public GaugeProperties()
        {
            Set("qHyperCubeDef", new VisualizationHyperCubeDef());
            Set("refLine", new PC.ReferenceLinesContainer());
            Set("measureAxis", new PC.GaugeMeasureAxis());
            Set("gaugetype", GaugePropertiesGaugetype.Radial);
            Set("autoOrientation", true);
            Set("orientation", GaugePropertiesOrientation.Horizontal);
            // The f suffix makes the literal a float, matching the Get<float> in Angle. Without
            // it, 0.7 would be stored as a double.
            Set("angle", 0.7f);
            Set("useSegments", false);
            // The literal is an int, matching the Get<int> read in ProgressColor.
            Set("progressColor", 3);
            Set("paletteProgressColor", new PC.PaletteObject());
            Set("valueMode", GaugePropertiesValueMode.Absolute);
            Set("maxSegments", 6);
            Set("segmentInfo", new PC.GaugeSegmentInfo());
            Set("disclaimerClosed", true);
            Set("color", new PC.GaugeColorSettings());
        }
    }
}
