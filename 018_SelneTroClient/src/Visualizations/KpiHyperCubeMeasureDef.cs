/*
 * Wraps a KPI measure's qDef under the "qDef" key with plain Get and Set, and the constructor
 * stores a new qDef. It does no ExtendsId forwarding.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using PC = SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.KpiHyperCubeMeasure")]
    public class KpiHyperCubeMeasureDef : HyperCubeMeasureDef, IKpiHyperCubeMeasureDef
    {
        [JsonProperty("qDef")]
        public KpiHyperCubeMeasureqDef Def
        {
            get => Get<KpiHyperCubeMeasureqDef>("qDef");
            set => Set("qDef", value);
        }

        public KpiHyperCubeMeasureDef()
        {
            Set("qDef", new KpiHyperCubeMeasureqDef());
        }
    }
}
