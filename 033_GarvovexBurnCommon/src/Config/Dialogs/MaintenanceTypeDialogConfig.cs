/*
 * Prepares the maintenance-type choice screen with full animation, showing both the modify and the
 * repair options. Cancel is the only visible button; Next, Back, Finish and Apply are hidden and
 * the Apply text is empty.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class MaintenanceTypeDialogConfig : IViewConfig
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IViewConfiguration> ViewDisplayerArgs { get; set; }

        public MaintenanceTypeDialogConfig(ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            // Kept as passed, including null; this class only holds it.
            InitFlowConfig = initFlowConfig;

            // MaintenanceTypeUIConfiguration receives null as its first argument plus the given
            // product configuration and existing setup. The two visibility properties are then set
            // by the object initializer, which runs after that constructor.
            ViewDisplayerArgs = new ViewDisplayerArgs<IViewConfiguration>
            {
                NavigationEnum = NavigationEnum.MaintenanceTypeView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,
                Configuration = new MaintenanceTypeUIConfiguration(null, productConfiguration, existingSetup)
                {
                    ModifyVisibility = VisibilityEnum.Visible,
                    RepairVisibility = VisibilityEnum.Visible,
                    ButtonConfiguration = new ButtonConfiguration
                    {
                        Apply = VisibilityEnum.Hidden,
                        ApplyText = string.Empty,
                        Back = VisibilityEnum.Hidden,
                        Cancel = VisibilityEnum.Visible,
                        Finish = VisibilityEnum.Hidden,
                        Next = VisibilityEnum.Hidden
                    }
                }
            };
        }
    }
}
