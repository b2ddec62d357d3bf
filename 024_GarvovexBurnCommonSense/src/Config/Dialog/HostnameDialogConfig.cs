/*
 * Describes the hostname dialog of the Sense setup. It wraps a HostViewUiConfig, built from the
 * product and existing-setup data, in display arguments that route to the HostnameDialog view, and
 * it keeps the flow the dialog belongs to.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Sense.Config.Navigation;

namespace Garvovex.Burn.Common.Sense.Config.Dialog {

	public class HostnameDialogConfig : IViewConfig {
		public SenseInitFlowConfig SenseInitFlowConfig { get; set; }
		public InitFlowConfig InitFlowConfig { get; set; }
		public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }

        public HostnameDialogConfig(ProductConfig productConfig, SenseInitFlowConfig initFlowConfig, ExistingSetupEntity existingSetup) {
            InitFlowConfig = initFlowConfig;
			// Only Apply and Finish are enabled, so the dialog has no Back, Cancel or Next step.
			// Both flow properties get the same object that was passed in.
			ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig> {
				NavigationEnum = NavigationEnum.HostnameDialog,
				WindowAnimationTypeEnum = WindowAnimationTypeEnum.Default,
				Configuration = new HostViewUiConfig(productConfig, existingSetup) {
					ButtonConfig = new ButtonConfig {
						Apply = VisibilityEnum.Enabled,
						ApplyText = string.Empty,
						Back = VisibilityEnum.Disabled,
						Cancel = VisibilityEnum.Disabled,
						Finish = VisibilityEnum.Enabled,
						Next = VisibilityEnum.Disabled
					}
				}
			};
            SenseInitFlowConfig = initFlowConfig;
		}
	}
}
