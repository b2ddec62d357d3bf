/*
 * Holds a box plot's settings in the inherited keyed store, with one typed property per entry. It
 * uses the same read rule as the other chart property classes. A blank ExtendsId reads the local
 * entry. Any other id reads the same property from ExtendsObject.Properties, viewed as a
 * BoxplotProperties. Setters always write locally. The constructor seeds all seven entries, mixing
 * Picasso axis and grid types with Components orientation and reference line types.
 */
using SelneTro.Client.Visualizations.BoxplotComponents;
using SelneTro.Client.Visualizations.Picasso;


namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The attribute ties the class to the box plot layout type name given as a string.
    /// </summary>
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.BoxplotLayout")]
    public class BoxplotProperties : VisualizationBaseProperties, IBoxplotProperties
    {
        /// <summary>
        /// The BoxplotDef entry is kept under the key "boxplotDef" for both JSON and the store. The
        /// constructor seeds a new BoxplotDef.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("boxplotDef")]
        public BoxplotDef BoxplotDef
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<BoxplotDef>("boxplotDef");
                }
                else
                {
                    // The redirected read reinterprets the other chart's properties as
                    // BoxplotProperties and repeats this getter there. That can chain if the other
                    // chart extends a third one.
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BoxplotProperties>().BoxplotDef;
                }
            }
            set
            {
                // The setter ignores ExtendsId, so on an extending box plot the stored value is
                // not what the getter returns.
                base.Set<BoxplotDef>("boxplotDef", value);
            }
        }

        /// <summary>
        /// These axes are the Picasso types, not the Components axes used by the bar and combo
        /// charts, even though the JSON key is the same.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dimensionAxis")]
        public Picasso.DimensionAxis DimensionAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Picasso.DimensionAxis>("dimensionAxis");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BoxplotProperties>().DimensionAxis;
                }
            }
            set
            {
                base.Set<Picasso.DimensionAxis>("dimensionAxis", value);
            }
        }

        [Newtonsoft.Json.JsonProperty("measureAxis")]
        public Picasso.MeasureAxis MeasureAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Picasso.MeasureAxis>("measureAxis");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BoxplotProperties>().MeasureAxis;
                }
            }
            set
            {
                base.Set<Picasso.MeasureAxis>("measureAxis", value);
            }
        }

        /// <summary>
        /// The key is "gridlines" in lower case, which differs from the bar chart's "gridLine".
        /// JSON and the store both use this exact spelling.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gridlines")]
        public Picasso.GridLines Gridlines
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Picasso.GridLines>("gridlines");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BoxplotProperties>().Gridlines;
                }
            }
            set
            {
                base.Set<Picasso.GridLines>("gridlines", value);
            }
        }

        /// <summary>
        /// Orientation reuses the shared Components enum and is seeded as Vertical, like the other
        /// charts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orientation")]
        public Components.Orientation Orientation
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.Orientation>("orientation");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BoxplotProperties>().Orientation;
                }
            }
            set
            {
                base.Set<Components.Orientation>("orientation", value);
            }
        }

        [Newtonsoft.Json.JsonProperty("refLine")]
        public Components.ReferenceLinesContainer RefLine
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.ReferenceLinesContainer>("refLine");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BoxplotProperties>().RefLine;
                }
            }
            set
            {
                base.Set<Components.ReferenceLinesContainer>("refLine", value);
            }
        }

        /// <summary>
        /// Sorting uses SortSettings from BoxplotComponents and is read through the extension like
        /// every other entry.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sorting")]
        public BoxplotComponents.SortSettings Sorting
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<BoxplotComponents.SortSettings>("sorting");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BoxplotProperties>().Sorting;
                }
            }
            set
            {
                base.Set<BoxplotComponents.SortSettings>("sorting", value);
            }
        }

        /// <summary>
        /// base() seeds the inherited entries first, and then each box plot key gets a fresh
        /// default.
        /// </summary>
        public BoxplotProperties() : base()
        {
            Set<BoxplotDef>("boxplotDef", new BoxplotDef());
            Set<Picasso.DimensionAxis>("dimensionAxis", new Picasso.DimensionAxis());
            Set<Picasso.MeasureAxis>("measureAxis", new Picasso.MeasureAxis());
            Set<Picasso.GridLines>("gridlines", new Picasso.GridLines());
            // Orientation is the only enum default here. The other six entries are new objects.
            Set<Components.Orientation>("orientation", Components.Orientation.Vertical);
            Set<Components.ReferenceLinesContainer>("refLine", new Components.ReferenceLinesContainer());
            Set<BoxplotComponents.SortSettings>("sorting", new BoxplotComponents.SortSettings());
        }
    }
}
