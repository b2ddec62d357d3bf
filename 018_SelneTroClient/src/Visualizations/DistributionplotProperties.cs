/*
 * Declares the settings a distribution plot reads: hypercube definition, both axes, gridlines,
 * orientation, reference lines, presentation, color and sorting. Each property stores its value
 * under a string key through the base class's Get and Set. When ExtendsId is blank the getter
 * reads that key from this object. Otherwise it reads the same property from the extended object's
 * properties, viewed as this class. The constructor seeds every key with a default, so a fresh
 * object gives a value for each property before anything is assigned.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.BoxplotComponents;
using SelneTro.Client.Visualizations.DistributionplotComponents;
using SelneTro.Client.Visualizations.Picasso;
using PC = SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The layout type is named by a plain string, so the compiler will not catch a mismatch if
    /// that layout type is renamed.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.DistributionplotLayout")]
    public class DistributionplotProperties : VisualizationBaseProperties, IDistributionplotProperties
    {
        /// <summary>
        /// The JSON name and the store key are the same string in the attribute, the getter and the
        /// setter, and they must stay identical. If one of them changes alone, the serialized name
        /// and the stored value point at different keys.
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        public VisualizationHyperCubeDef HyperCubeDef
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<VisualizationHyperCubeDef>("qHyperCubeDef");
                // The delegated read applies the same ExtendsId test on the extended object, so a
                // chain resolves at the first object whose ExtendsId is blank. For example, if A
                // extends B and B has no ExtendsId, reading A.HyperCubeDef returns B's stored
                // value.
                return this.ExtendsObject.Properties.As<DistributionplotProperties>().HyperCubeDef;
            }
            // The setter writes to this object's own store whatever ExtendsId holds. While
            // ExtendsId is non-blank, this property's getter returns the extended object's value
            // instead of the one just set.
            set => Set("qHyperCubeDef", value);
        }
        [JsonProperty("dimensionAxis")]
        public DimensionAxis DimensionAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<DimensionAxis>("dimensionAxis");
                return this.ExtendsObject.Properties.As<DistributionplotProperties>().DimensionAxis;
            }
            set => Set("dimensionAxis", value);
        }
        [JsonProperty("measureAxis")]
        public MeasureAxis MeasureAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<MeasureAxis>("measureAxis");
                return this.ExtendsObject.Properties.As<DistributionplotProperties>().MeasureAxis;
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
                return this.ExtendsObject.Properties.As<DistributionplotProperties>().Gridlines;
            }
            set => Set("gridlines", value);
        }
        [JsonProperty("orientation")]
        public PC.Orientation Orientation
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PC.Orientation>("orientation");
                return this.ExtendsObject.Properties.As<DistributionplotProperties>().Orientation;
            }
            set => Set("orientation", value);
        }
        [JsonProperty("refLine")]
        public PC.ReferenceLinesContainer RefLine
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PC.ReferenceLinesContainer>("refLine");
                return this.ExtendsObject.Properties.As<DistributionplotProperties>().RefLine;
            }
            set => Set("refLine", value);
        }
        [JsonProperty("presentation")]
        public PresentationSettings Presentation
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<PresentationSettings>("presentation");
                return this.ExtendsObject.Properties.As<DistributionplotProperties>().Presentation;
            }
            set => Set("presentation", value);
        }
        [JsonProperty("color")]
        public ColorSettings Color
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<ColorSettings>("color");
                return this.ExtendsObject.Properties.As<DistributionplotProperties>().Color;
            }
            set => Set("color", value);
        }
        [JsonProperty("sorting")]
        public SortSettings Sorting
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.ExtendsId))
                    return Get<SortSettings>("sorting");
                return this.ExtendsObject.Properties.As<DistributionplotProperties>().Sorting;
            }
            set => Set("sorting", value);
        }

        /// <summary>
        /// Each of the nine keys read by the getters gets its own new default here, so a fresh
        /// instance shares no mutable objects with other instances.
        /// </summary>
        public DistributionplotProperties()
        {
            Set("qHyperCubeDef", new VisualizationHyperCubeDef());
            Set("dimensionAxis", new DimensionAxis());
            Set("measureAxis", new MeasureAxis());
            Set("gridlines", new GridLines());
            // Orientation is the only setting seeded with a named member rather than a new object,
            // and it starts as Vertical.
            Set("orientation", PC.Orientation.Vertical);
            Set("refLine", new PC.ReferenceLinesContainer());
            Set("presentation", new PresentationSettings());
            Set("color", new ColorSettings());
            Set("sorting", new SortSettings());
        }
    }
}
