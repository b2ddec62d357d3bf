/*
 * Defines the settings a histogram reads: hypercube, dimension and measure axes, gridlines, color,
 * bins, data point and reference lines. Each property maps one JSON name to one store key. The
 * getter reads this object's store when ExtendsId is blank, and otherwise reads the same property
 * from the extended object's properties viewed as HistogramProperties. Values set here always land
 * in the local store. The constructor gives all eight keys a fresh default object.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.DistributionplotComponents;
using SelneTro.Client.Visualizations.HistogramComponents;
using SelneTro.Client.Visualizations.Picasso;
using PC = SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The layout name is a literal string, so it must be kept in step with the layout type by
    /// hand.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.HistogramLayout")]
    public class HistogramProperties : VisualizationBaseProperties, IHistogramProperties
    {
        [JsonProperty("qHyperCubeDef")]
        public VisualizationHyperCubeDef HyperCubeDef
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<VisualizationHyperCubeDef>("qHyperCubeDef");
                // Forwarding repeats the same blank-id test on the extended object, so a chain of
                // extensions ends at the first object without an ExtendsId.
                return this.ExtendsObject.Properties.As<HistogramProperties>().HyperCubeDef;
            }
            set => Set("qHyperCubeDef", value);
        }
        [JsonProperty("dimensionAxis")]
        public DimensionAxis DimensionAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<DimensionAxis>("dimensionAxis");
                return this.ExtendsObject.Properties.As<HistogramProperties>().DimensionAxis;
            }
            set => Set("dimensionAxis", value);
        }
        /// <summary>
        /// The type is qualified with HistogramComponents so it resolves there, not through the
        /// other namespaces imported above. The constructor seeds the same qualified type, which
        /// keeps the stored value matching this getter's type argument.
        /// </summary>
        [JsonProperty("measureAxis")]
        public HistogramComponents.MeasureAxis MeasureAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<HistogramComponents.MeasureAxis>("measureAxis");
                return this.ExtendsObject.Properties.As<HistogramProperties>().MeasureAxis;
            }
            set => Set("measureAxis", value);
        }
        [JsonProperty("gridlines")]
        public GridLines Gridlines
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<GridLines>("gridlines");
                return this.ExtendsObject.Properties.As<HistogramProperties>().Gridlines;
            }
            set => Set("gridlines", value);
        }
        [JsonProperty("color")]
        public ColorSettings Color
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<ColorSettings>("color");
                return this.ExtendsObject.Properties.As<HistogramProperties>().Color;
            }
            set => Set("color", value);
        }
        [JsonProperty("bins")]
        public BinSettings Bins
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<BinSettings>("bins");
                return this.ExtendsObject.Properties.As<HistogramProperties>().Bins;
            }
            set => Set("bins", value);
        }
        [JsonProperty("dataPoint")]
        public HistogramDataPoint DataPoint
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<HistogramDataPoint>("dataPoint");
                return this.ExtendsObject.Properties.As<HistogramProperties>().DataPoint;
            }
            set => Set("dataPoint", value);
        }
        [JsonProperty("refLine")]
        public PC.ReferenceLinesContainer RefLine
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PC.ReferenceLinesContainer>("refLine");
                return this.ExtendsObject.Properties.As<HistogramProperties>().RefLine;
            }
            set => Set("refLine", value);
        }

        /// <summary>
        /// Every default is a new instance, so two histograms never share the same nested settings
        /// object. Each key read by a getter is seeded before first use.
        /// </summary>
        public HistogramProperties()
        {
            Set("qHyperCubeDef", new VisualizationHyperCubeDef());
            Set("dimensionAxis", new DimensionAxis());
            Set("measureAxis", new HistogramComponents.MeasureAxis());
            Set("gridlines", new GridLines());
            Set("color", new ColorSettings());
            Set("bins", new BinSettings());
            Set("dataPoint", new HistogramDataPoint());
            Set("refLine", new PC.ReferenceLinesContainer());
        }
    }
}
