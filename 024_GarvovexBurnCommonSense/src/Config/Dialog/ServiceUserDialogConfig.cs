/*
 * Describes the service-credentials dialog. It builds display arguments that route to
 * ServiceCredentials with a ServiceUserUiConfig made from the product and existing-setup data, and
 * it keeps the Sense flow the dialog belongs to.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Sense.Config.Dialog {

	public class ServiceUserDialogConfig : IViewConfig {
		public SenseInitFlowConfig SenseInitFlowConfig { get; set; }
		public InitFlowConfig InitFlowConfig { get; set; }
		public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }

		/// <summary>
		/// Like the other dialog configs, this one sets SenseInitFlowConfig to the passed flow.
		/// InitFlowConfig also holds the passed flow.
		/// </summary>
		public ServiceUserDialogConfig(ProductConfig productConfig, SenseInitFlowConfig initFlowConfig, ExistingSetupEntity existingSetup) {
            // Here the flow properties are set before the display arguments, the reverse of the
            // sibling dialogs. This does no harm because the initializer reads neither property.
            SenseInitFlowConfig = initFlowConfig;
            InitFlowConfig = initFlowConfig;
			// The buttons match the hostname dialog: Apply and Finish are enabled, and Back,
			// Cancel and Next are disabled.
			ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig> {
				NavigationEnum = NavigationEnum.ServiceCredentials,
				WindowAnimationTypeEnum = WindowAnimationTypeEnum.Default,
				Configuration = new ServiceUserUiConfig(false, productConfig, existingSetup) {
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
		}
	}
}
