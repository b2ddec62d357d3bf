/*
 * Holds a combo chart's settings in the inherited keyed store, with one typed property per entry.
 * A blank ExtendsId reads the local entry. Any other id reads the same property from
 * ExtendsObject.Properties, viewed as a CombochartProperties. Setters always write locally. Unlike
 * the bar chart, the hypercube is a CombochartHyperCubeDef, whose measures carry per-measure
 * series settings. The chart also has a sequence of measure axes instead of a single one, plus a
 * null mode. The constructor seeds every entry, so a new instance has no missing key.
 */
using SelneTro.Client.Visualizations.Components;

using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The attribute ties this class to the combo chart layout type name given as a string.
    /// </summary>
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.CombochartLayout")]
    public class CombochartProperties : VisualizationBaseProperties, ICombochartProperties
    {
        /// <summary>
        /// The key "qHyperCubeDef" is the same one the bar chart uses, but here it holds a
        /// CombochartHyperCubeDef. Storing a plain VisualizationHyperCubeDef through another path
        /// would not give this type back.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("qHyperCubeDef")]
        public CombochartHyperCubeDef HyperCubeDef
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<CombochartHyperCubeDef>("qHyperCubeDef");
                }
                else
                {
                    // The redirected read reinterprets the other chart's properties as
                    // CombochartProperties and repeats this getter there. It follows the chain for
                    // as long as each object has a non-blank ExtendsId.
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().HyperCubeDef;
                }
            }
            set
            {
                // The value is written to the local store whatever ExtendsId holds, so it only
                // becomes visible once ExtendsId is blank.
                base.Set<CombochartHyperCubeDef>("qHyperCubeDef", value);
            }
        }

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
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().BarGrouping;
                }
            }
            set
            {
                base.Set<Components.BarGrouping>("barGrouping", value);
            }
        }

        /// <summary>
        /// NullMode is an enum entry that only the combo chart has among these classes. It is
        /// seeded as Gap.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nullMode")]
        public Components.NullMode NullMode
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.NullMode>("nullMode");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().NullMode;
                }
            }
            set
            {
                base.Set<Components.NullMode>("nullMode", value);
            }
        }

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
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().Orientation;
                }
            }
            set
            {
                base.Set<Components.Orientation>("orientation", value);
            }
        }

        /// <summary>
        /// This is a float seeded with 0f. For an extending chart the getter reports the other
        /// chart's value instead.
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
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().ScrollStartPos;
                }
            }
            set
            {
                base.Set<float>("scrollStartPos", value);
            }
        }

        /// <summary>
        /// The "dataPoint" key holds CombochartDataPoint here, not the bar chart's
        /// BarchartDataPoint.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dataPoint")]
        public Components.CombochartDataPoint DataPoint
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    return base.Get<Components.CombochartDataPoint>("dataPoint");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().DataPoint;
                }
            }
            set
            {
                base.Set<Components.CombochartDataPoint>("dataPoint", value);
            }
        }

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
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().Color;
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
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().Legend;
                }
            }
            set
            {
                base.Set<Components.Legend>("legend", value);
            }
        }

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
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().DimensionAxis;
                }
            }
            set
            {
                base.Set<Components.DimensionAxis>("dimensionAxis", value);
            }
        }

        /// <summary>
        /// "measureAxes" holds a sequence of Components.MeasureAxis, where the bar chart has a
        /// single "measureAxis" entry.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("measureAxes")]
        public IEnumerable<Components.MeasureAxis> MeasureAxes
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ExtendsId))
                {
                    // On a new, non-extending chart this returns an empty sequence rather than
                    // null.
                    return base.Get<IEnumerable<Components.MeasureAxis>>("measureAxes");
                }
                else
                {
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().MeasureAxes;
                }
            }
            set
            {
                // The sequence is stored as given. A deferred query passed in is evaluated again
                // on each enumeration.
                base.Set<IEnumerable<Components.MeasureAxis>>("measureAxes", value);
            }
        }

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
                    return ((Garvovex.Engine.AbstractStructure)ExtendsObject.Properties).As<CombochartProperties>().PreferContinuousAxis;
                }
            }
            set
            {
                base.Set<bool>("preferContinuousAxis", value);
            }
        }

        /// <summary>
        /// base() runs first, and then every combo chart key gets a default.
        /// </summary>
        public CombochartProperties() : base()
        {
            // Seeding a CombochartHyperCubeDef also gives the chart an empty measure list, through
            // that class's own constructor.
            Set<CombochartHyperCubeDef>("qHyperCubeDef", new CombochartHyperCubeDef());
            Set<Components.BarGrouping>("barGrouping", new Components.BarGrouping());
            // Gap is the starting null mode.
            Set<Components.NullMode>("nullMode", Components.NullMode.Gap);
            Set<Components.Orientation>("orientation", Components.Orientation.Vertical);
            Set<float>("scrollStartPos", 0f);
            Set<Components.CombochartDataPoint>("dataPoint", new Components.CombochartDataPoint());
            Set<Components.ColorMode>("color", new Components.ColorMode());
            Set<Components.Legend>("legend", new Components.Legend());
            Set<Components.DimensionAxis>("dimensionAxis", new Components.DimensionAxis());
            // Enumerable.Empty gives a shared, empty, non-null sequence, so no allocation is
            // needed for the default.
            Set<IEnumerable<Components.MeasureAxis>>("measureAxes", Enumerable.Empty<Components.MeasureAxis>());
            // preferContinuousAxis starts as true, as in the bar chart.
            Set<bool>("preferContinuousAxis", true);
        }
    }
}
