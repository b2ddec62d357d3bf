/*
 * A Sense-named subtype of the shared apply-complete flow config that adds no members.
 */
namespace Garvovex.Burn.Common.Sense.Config.Navigation {
    public class SenseApplyCompleteFlowConfig : Burn.Common.Config.Action.ApplyCompleteFlowConfig {
        public SenseApplyCompleteFlowConfig() { }
    }
}
