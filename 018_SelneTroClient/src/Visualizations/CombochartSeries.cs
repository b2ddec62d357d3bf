/*
 * Holds one combo chart series setting: its type, axis index, marker shape and marker fill. These
 * are stored in an AbstractStructure keyed store. There is no ExtendsId redirection, so every read
 * and write uses this object's own entries.
 */
using System;

using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    public class CombochartSeries : AbstractStructure, ICombochartSeries
    {
        [Newtonsoft.Json.JsonProperty("type")]
        public CombochartSeriesType Type
        {
            get
            {
                return base.Get<CombochartSeriesType>("type");
            }
            set
            {
                base.Set<CombochartSeriesType>("type", value);
            }
        }

        /// <summary>
        /// Axis is a plain int with no range check in this class, so any value set here is stored
        /// as given.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("axis")]
        public int Axis
        {
            get
            {
                return base.Get<int>("axis");
            }
            set
            {
                base.Set<int>("axis", value);
            }
        }

        [Newtonsoft.Json.JsonProperty("marker")]
        public CombochartSeriesMarker Marker
        {
            get
            {
                return base.Get<CombochartSeriesMarker>("marker");
            }
            set
            {
                base.Set<CombochartSeriesMarker>("marker", value);
            }
        }

        [Newtonsoft.Json.JsonProperty("markerFill")]
        public bool MarkerFill
        {
            get
            {
                return base.Get<bool>("markerFill");
            }
            set
            {
                base.Set<bool>("markerFill", value);
            }
        }

        /// <summary>
        /// Seeds a bar-type series on axis 0 with a filled circle marker, so a new measure's series
        /// has all four entries present.
        /// </summary>
        public CombochartSeries() : base()
        {
            Set<CombochartSeriesType>("type", CombochartSeriesType.Bar);
            Set<int>("axis", 0);
            Set<CombochartSeriesMarker>("marker", CombochartSeriesMarker.Circle);
            Set<bool>("markerFill", true);
        }
    }
}
