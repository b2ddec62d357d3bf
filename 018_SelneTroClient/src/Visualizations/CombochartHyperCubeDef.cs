/*
 * Adds to the combo chart's hypercube definition a typed measure list, stored under "qMeasures"
 * and seeded as an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Client.Visualizations
{
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.Visualizations.CombochartHyperCube")]
    public class CombochartHyperCubeDef : VisualizationHyperCubeDef, ICombochartHyperCubeDef
    {
        [Newtonsoft.Json.JsonProperty("qMeasures")]
        public IEnumerable<CombochartHyperCubeMeasureDef> Measures
        {
            get
            {
                return base.Get<IEnumerable<CombochartHyperCubeMeasureDef>>("qMeasures");
            }
            set
            {
                // The setter stores whatever sequence it is given. A LINQ query passed in is
                // stored as a query and runs each time the sequence is enumerated.
                base.Set<IEnumerable<CombochartHyperCubeMeasureDef>>("qMeasures", value);
            }
        }

        public CombochartHyperCubeDef() : base()
        {
            // Enumerable.Empty gives a non-null, empty sequence, so callers can enumerate Measures
            // on a new instance without a null check.
            Set<IEnumerable<CombochartHyperCubeMeasureDef>>("qMeasures", Enumerable.Empty<CombochartHyperCubeMeasureDef>());
        }
    }
}
