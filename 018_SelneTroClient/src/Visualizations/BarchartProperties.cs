/*
 * Holds a bar chart's settings as named entries in the keyed store it inherits through
 * VisualizationBaseProperties, with one typed property per entry. Each getter checks ExtendsId
 * first. When ExtendsId is null, empty or whitespace, the value comes from this object's own
 * store. Otherwise the read goes to ExtendsObject.Properties, viewed as a BarchartProperties, so
 * one chart can show another chart's settings. Setters always write locally, and the constructor
 * seeds every key so that a new instance answers each getter with a default.
 */
using SelneTro.Client.Visualizations.Components;


namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The attribute ties this class to the layout type name given as a string. The class adds bar
    /// chart entries on top of those that VisualizationBaseProperties seeds.
    /// </summary>
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.BarchartLayout")]
    public class BarchartProperties : VisualizationBaseProperties, IBarchartProperties
    {
        /// <summary>
        /// The JSON name and the key passed to Get and Set are the same string. Renaming one
        /// without the other would separate the serialized field from the stored value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("qHyperCubeDef")]
        public VisualizationHyperCubeDef HyperCubeDef
        {
            get
            {
                // IsNullOrWhiteSpace treats null, "" and "   " the same way, so only an id with a
                // visible character redirects the read.
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<VisualizationHyperCubeDef>("qHyperCubeDef");
                }
                else
                {
                    // The extended object's properties are cast to AbstractStructure,
                    // reinterpreted with As<BarchartProperties>, and then the same property is
                    // read there. If that object has its own ExtendsId, its getter follows the
                    // chain one step further. A wrong runtime type fails with InvalidCastException
                    // at the cast.
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().HyperCubeDef;
                }
            }
            set
            {
                // Writes land in the local store even while ExtendsId is set, so a value set here
                // is only seen through the getter once ExtendsId is blank again.
                base.Set<VisualizationHyperCubeDef>("qHyperCubeDef", value);
            }
        }

        /// <summary>
        /// Reference lines follow the same local-or-extended read. The constructor seeds an empty
        /// container object under this key.
        /// </summary>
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
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().RefLine;
                }
            }
            set
            {
                base.Set<Components.ReferenceLinesContainer>("refLine", value);
            }
        }

        /// <summary>
        /// The constructor seeds a new BarGrouping, so a local read returns an object rather than
        /// null unless null was set explicitly.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("barGrouping")]
        public Components.BarGrouping BarGrouping
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.BarGrouping>("barGrouping");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().BarGrouping;
                }
            }
            set
            {
                base.Set<Components.BarGrouping>("barGrouping", value);
            }
        }

        /// <summary>
        /// Orientation is stored as an enum value, so reading it through an extending chart returns
        /// a copy of the other chart's value, not a shared object.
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
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().Orientation;
                }
            }
            set
            {
                base.Set<Components.Orientation>("orientation", value);
            }
        }

        /// <summary>
        /// This is a float value type seeded with 0f. Get&lt;float&gt; therefore has a stored entry
        /// to read on a fresh instance.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("scrollStartPos")]
        public float ScrollStartPos
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<float>("scrollStartPos");
                }
                else
                {
                    // On an extending chart this returns the other chart's scroll value. A local
                    // set stays hidden until ExtendsId is cleared.
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().ScrollStartPos;
                }
            }
            set
            {
                base.Set<float>("scrollStartPos", value);
            }
        }

        /// <summary>
        /// Stored under "gridLine" with the Components.GridLines type. The box plot uses
        /// "gridlines" and a Picasso type, so the two are not interchangeable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gridLine")]
        public Components.GridLines GridLine
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.GridLines>("gridLine");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().GridLine;
                }
            }
            set
            {
                base.Set<Components.GridLines>("gridLine", value);
            }
        }

        /// <summary>
        /// The bar chart keeps its own BarchartDataPoint type under "dataPoint", while the combo
        /// chart stores CombochartDataPoint under the same key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dataPoint")]
        public Components.BarchartDataPoint DataPoint
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.BarchartDataPoint>("dataPoint");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().DataPoint;
                }
            }
            set
            {
                base.Set<Components.BarchartDataPoint>("dataPoint", value);
            }
        }

        /// <summary>
        /// The ColorMode object is returned as stored. Changing its members on an extending chart
        /// changes the extended chart's object, because the getter hands back that chart's
        /// instance.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("color")]
        public Components.ColorMode Color
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.ColorMode>("color");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().Color;
                }
            }
            set
            {
                base.Set<Components.ColorMode>("color", value);
            }
        }

        [Newtonsoft.Json.JsonProperty("legend")]
        public Components.Legend Legend
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.Legend>("legend");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().Legend;
                }
            }
            set
            {
                base.Set<Components.Legend>("legend", value);
            }
        }

        /// <summary>
        /// The dimension axis and measure axis are separate entries, and each is seeded with its
        /// own default object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dimensionAxis")]
        public Components.DimensionAxis DimensionAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.DimensionAxis>("dimensionAxis");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().DimensionAxis;
                }
            }
            set
            {
                base.Set<Components.DimensionAxis>("dimensionAxis", value);
            }
        }

        [Newtonsoft.Json.JsonProperty("measureAxis")]
        public Components.MeasureAxis MeasureAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.MeasureAxis>("measureAxis");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().MeasureAxis;
                }
            }
            set
            {
                base.Set<Components.MeasureAxis>("measureAxis", value);
            }
        }

        /// <summary>
        /// This boolean is seeded as true, so a new chart reports true until something sets false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("preferContinuousAxis")]
        public bool PreferContinuousAxis
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<bool>("preferContinuousAxis");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<BarchartProperties>().PreferContinuousAxis;
                }
            }
            set
            {
                base.Set<bool>("preferContinuousAxis", value);
            }
        }

        /// <summary>
        /// base() runs first, so the inherited entries exist before the bar chart keys are added.
        /// Each Set below puts one default in place for one property above.
        /// </summary>
        public BarchartProperties() : base()
        {
            // Every composite setting gets a fresh instance per constructor call, so two new
            // charts do not start out sharing one default object.
            Set<VisualizationHyperCubeDef>("qHyperCubeDef", new VisualizationHyperCubeDef());
            Set<Components.ReferenceLinesContainer>("refLine", new Components.ReferenceLinesContainer());
            Set<Components.BarGrouping>("barGrouping", new Components.BarGrouping());
            // Vertical is the starting orientation. For an enum it is stored as a plain value
            // rather than a new object.
            Set<Components.Orientation>("orientation", Components.Orientation.Vertical);
            Set<float>("scrollStartPos", 0f);
            Set<Components.GridLines>("gridLine", new Components.GridLines());
            Set<Components.BarchartDataPoint>("dataPoint", new Components.BarchartDataPoint());
            Set<Components.ColorMode>("color", new Components.ColorMode());
            Set<Components.Legend>("legend", new Components.Legend());
            Set<Components.DimensionAxis>("dimensionAxis", new Components.DimensionAxis());
            Set<Components.MeasureAxis>("measureAxis", new Components.MeasureAxis());
            // preferContinuousAxis starts as true, unlike a default(bool) read, which would give
            // false.
            Set<bool>("preferContinuousAxis", true);
        }
    }
}
