/*
 * Describes the repository-role dialog. It wraps a RepositoryRoleUiConfig, built from the product
 * and existing-setup data, in display arguments that route to RepositoryRoleDialog, and it stores
 * the Sense flow the dialog belongs to.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Sense.Config.Dialog {

    public class RepositoryRoleDialogConfig : IViewConfig {
		
        public SenseInitFlowConfig SenseInitFlowConfig { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }

		public RepositoryRoleDialogConfig(ProductConfig productConfig, SenseInitFlowConfig initFlowConfig, ExistingSetupEntity existingSetup) {
            InitFlowConfig = initFlowConfig;
			// Unlike the hostname and service-user dialogs, Next is enabled along with Apply and
			// Finish, while Back and Cancel stay disabled.
			ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig> {
				NavigationEnum = NavigationEnum.RepositoryRoleDialog,
				WindowAnimationTypeEnum = WindowAnimationTypeEnum.Default,
				Configuration = new RepositoryRoleUiConfig(productConfig, existingSetup) {
					ButtonConfig = new ButtonConfig {
						Apply = VisibilityEnum.Enabled,
						ApplyText = string.Empty,
						Back = VisibilityEnum.Disabled,
						Cancel = VisibilityEnum.Disabled,
						Finish = VisibilityEnum.Enabled,
						Next = VisibilityEnum.Enabled
					}
				}
			};
            // This is assigned after the display arguments, but the order has no effect because
            // the initializer above reads neither flow property.
            SenseInitFlowConfig = initFlowConfig;
		}
	}
}
