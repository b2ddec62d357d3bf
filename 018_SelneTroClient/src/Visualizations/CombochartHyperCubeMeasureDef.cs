/*
 * Wraps a hypercube measure so that its "qDef" entry is typed as CombochartHyperCubeMeasureqDef.
 * This links the measure list to per-measure series settings.
 */
namespace SelneTro.Client.Visualizations
{
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.CombochartHyperCubeMeasure")]
    public class CombochartHyperCubeMeasureDef : HyperCubeMeasureDef, ICombochartHyperCubeMeasureDef
    {
        [Newtonsoft.Json.JsonProperty("qDef")]
        public CombochartHyperCubeMeasureqDef Def
        {
            get
            {
                return base.Get<CombochartHyperCubeMeasureqDef>("qDef");
            }
            set
            {
                base.Set<CombochartHyperCubeMeasureqDef>("qDef", value);
            }
        }

        /// <summary>
        /// Seeds a fresh qDef, so Def is non-null on a new measure and its series settings can be
        /// read at once.
        /// </summary>
        public CombochartHyperCubeMeasureDef() : base() { Set<CombochartHyperCubeMeasureqDef>("qDef", new CombochartHyperCubeMeasureqDef()); }
    }
}
