/*
 * Gives a KPI hypercube a typed measure list under "qMeasures", read and written with plain Get
 * and Set without any ExtendsId forwarding.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using PC = SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.KpiVisualizationHyperCube")]
    public class KpiVisualizationHyperCubeDef : VisualizationHyperCubeDef, IKpiVisualizationHyperCubeDef
    {
        [JsonProperty("qMeasures")]
        public IEnumerable<KpiHyperCubeMeasureDef> Measures
        {
            get => Get<IEnumerable<KpiHyperCubeMeasureDef>>("qMeasures");
            set => Set("qMeasures", value);
        }

        public KpiVisualizationHyperCubeDef()
        {
            // The list starts as an empty sequence. IEnumerable has no Add, so adding measures
            // means assigning a new sequence.
            Set("qMeasures", Enumerable.Empty<KpiHyperCubeMeasureDef>());
        }
    }
}
