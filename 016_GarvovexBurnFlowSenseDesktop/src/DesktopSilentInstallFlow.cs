/*
 * Runs the install with no wizard views by handing the apply, init and apply-complete flows to
 * SilentFlow, whose Execute does the work. This class supplies only the desktop config and
 * property types and adds no behaviour of its own.
 */
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Sense.Interfaces;
using Garvovex.Burn.Flow.Common.ActionFlows;

namespace Garvovex.Burn.Flow.Sense.Desktop
{
	public class DesktopSilentInstallFlow : SilentFlow<IApplyFlow, IDesktopInitFlow, IDesktopApplyCompleteFlow, DesktopInitFlowConfig,
		DesktopMsiProperties, DesktopApplyCompleteFlowConfig, IPrerequisiteFlowHelper>
	{
		public DesktopSilentInstallFlow(IFlowTools flowTools, IApplyFlow applyFlow, IDesktopInitFlow initFlow, IDesktopApplyCompleteFlow applyCompleteFlow) 
			: base(flowTools, applyFlow, initFlow, applyCompleteFlow){}
		
		public override void Execute()
		{
			base.Execute();
		}
	}
}
