/*
 * Describes the JSON model of a combo chart: properties and layout interfaces, the hypercube and
 * measure types they nest, and the per-measure series settings. Properties carry the hypercube
 * definition under qHyperCubeDef, and the layout carries the evaluated hypercube under qHyperCube
 * along with the same display keys. Series settings go down the definition chain (hypercube def,
 * measure def, its qDef) and come back on the layout side in each entry of qMeasureInfo.
 * ICombochart ties one properties type and one layout type to the visualization, with an async
 * getter for each.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;
    using System.Collections;
    using SelneTro.Client.Visualizations.Components;

    #region combochart props

    [PropertiesFor("SelneTro.Client.Visualizations.CombochartLayout")]
    public interface ICombochartProperties : IVisualizationBaseProperties
    {
        [JsonProperty("qHyperCubeDef")]
        CombochartHyperCubeDef HyperCubeDef { get; set; }

        [JsonProperty("barGrouping")]
        BarGrouping BarGrouping { get; set; }

        [JsonProperty("nullMode")]
        NullMode NullMode { get; set; }

        [JsonProperty("orientation")]
        Orientation Orientation { get; set; }

        [JsonProperty("scrollStartPos")]
        float ScrollStartPos { get; set; }

        [JsonProperty("dataPoint")]
        CombochartDataPoint DataPoint { get; set; }

        [JsonProperty("color")]
        ColorMode Color { get; set; }

        [JsonProperty("legend")]
        Legend Legend { get; set; }

        [JsonProperty("dimensionAxis")]
        DimensionAxis DimensionAxis { get; set; }

        /// <summary>
        /// MeasureAxes is a sequence, so a combo chart can hold several measure axes under one
        /// "measureAxes" key, unlike the single measureAxis of the boxplot and distribution plot.
        /// </summary>
        [JsonProperty("measureAxes")]
        IEnumerable<MeasureAxis> MeasureAxes { get; set; }

        [JsonProperty("preferContinuousAxis")]
        bool PreferContinuousAxis { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.CombochartProperties")]
    public interface ICombochartLayout : IVisualizationBaseLayout
    {
        [JsonProperty("barGrouping")]
        BarGrouping BarGrouping { get; set; }

        [JsonProperty("nullMode")]
        NullMode NullMode { get; set; }

        [JsonProperty("orientation")]
        Orientation Orientation { get; set; }

        [JsonProperty("scrollStartPos")]
        float ScrollStartPos { get; set; }

        [JsonProperty("dataPoint")]
        CombochartDataPoint DataPoint { get; set; }

        [JsonProperty("color")]
        ColorMode Color { get; set; }

        [JsonProperty("legend")]
        Legend Legend { get; set; }

        [JsonProperty("dimensionAxis")]
        DimensionAxis DimensionAxis { get; set; }

        [JsonProperty("measureAxes")]
        IEnumerable<MeasureAxis> MeasureAxes { get; set; }

        [JsonProperty("preferContinuousAxis")]
        bool PreferContinuousAxis { get; set; }

        /// <summary>
        /// The layout adds qHyperCube, the one key here with no counterpart among the properties,
        /// which hold qHyperCubeDef instead.
        /// </summary>
        [JsonProperty("qHyperCube")]
        CombochartHyperCube HyperCube { get; set; }
    }

    [PropertiesFor("SelneTro.Client.Visualizations.CombochartHyperCube")]
    public interface ICombochartHyperCubeDef : IVisualizationHyperCubeDef
    {

        /// <summary>
        /// The new modifier hides the base Measures so that qMeasures is read as combochart measure
        /// definitions, each able to carry series settings through its qDef.
        /// </summary>
        [JsonProperty("qMeasures")]
        new IEnumerable<CombochartHyperCubeMeasureDef> Measures { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.CombochartHyperCubeDef")]
    public interface ICombochartHyperCube : IVisualizationHyperCube
    {

        /// <summary>
        /// Likewise hides the base MeasureInfo so each qMeasureInfo entry exposes the series
        /// settings of its measure.
        /// </summary>
        [JsonProperty("qMeasureInfo")]
        new IEnumerable<CombochartHyperCubeMeasureq> MeasureInfo { get; set; }
    }

    [PropertiesFor("SelneTro.Client.Visualizations.CombochartHyperCubeMeasureq")]
    public interface ICombochartHyperCubeMeasureqDef : IHyperCubeMeasureqDef
    {

        [JsonProperty("series")]
        CombochartSeries Series { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.CombochartHyperCubeMeasureqDef")]
    public interface ICombochartHyperCubeMeasureq : IHyperCubeMeasureq
    {

        [JsonProperty("series")]
        CombochartSeries Series { get; set; }
    }

    [PropertiesFor("SelneTro.Client.Visualizations.CombochartHyperCubeMeasure")]
    public interface ICombochartHyperCubeMeasureDef : IHyperCubeMeasureDef
    {
        /// <summary>
        /// Hides the base Def so qDef deserializes as the combochart measure definition that holds
        /// the series.
        /// </summary>
        [JsonProperty("qDef")]
        new CombochartHyperCubeMeasureqDef Def { get; set; }
    }
    #endregion

    public interface ICombochart : IVisualizationBase
    {
        /// <summary>
        /// These new members restate the base visualization's properties, layout and pager, giving
        /// the properties and layout combochart-specific types so callers need no cast.
        /// </summary>
        new CombochartProperties Properties { get; set; }

        Task<CombochartProperties> GetPropertiesAsync();

        Task<CombochartLayout> GetLayoutAsync();

        new CombochartLayout Layout { get; }
        new HyperCubePager HyperCubePager { get; }
    }


    #region combochart series
    public interface ICombochartSeries : IAbstractStructure
    {
        [JsonProperty("type")]
        CombochartSeriesType Type { get; set; }
        [JsonProperty("axis")]
        int Axis { get; set; }

        [JsonProperty("marker")]
        CombochartSeriesMarker Marker { get; set; }

        [JsonProperty("markerFill")]
        bool MarkerFill { get; set; }
    }

    #endregion combochart series
}
