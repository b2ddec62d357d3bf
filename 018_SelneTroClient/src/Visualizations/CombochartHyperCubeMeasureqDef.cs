/*
 * Extends a measure's qDef with a "series" entry of type CombochartSeries, which holds the
 * per-measure series settings.
 */
namespace SelneTro.Client.Visualizations
{
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.CombochartHyperCubeMeasureq")]
    public class CombochartHyperCubeMeasureqDef : HyperCubeMeasureqDef, ICombochartHyperCubeMeasureqDef
    {
        [Newtonsoft.Json.JsonProperty("series")]
        public CombochartSeries Series
        {
            get
            {
                return base.Get<CombochartSeries>("series");
            }
            set
            {
                base.Set<CombochartSeries>("series", value);
            }
        }

        /// <summary>
        /// Seeds a new CombochartSeries, so Series starts out with its own constructor's defaults.
        /// </summary>
        public CombochartHyperCubeMeasureqDef() : base() { Set<CombochartSeries>("series", new CombochartSeries()); }
    }
}
