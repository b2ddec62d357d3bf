/*
 * The Sense apply flow is built from the init flow; it reads that flow's MSI properties once at
 * construction and exposes them read-only.
 */
namespace Garvovex.Burn.Common.Sense.Config.Navigation {
    public class SenseApplyFlowConfig : Burn.Common.Config.Action.ApplyFlowConfig {

        public SenseMsiProperties SenseMsiProperties { get; private set; }

        public SenseApplyFlowConfig(SenseInitFlowConfig senseInitFlowConfig): base(senseInitFlowConfig) {
            SenseMsiProperties = senseInitFlowConfig.SenseMsiProperties;
        }
    }
}
