/*
 * Prepares the repair confirmation screen by reusing GeneralInformationView and a
 * GeneralInformationConfiguration, with full animation. Apply, Back and Cancel are visible; Next
 * and Finish are hidden.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class ReadyToRepairDialogConfig : IViewConfig
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IViewConfiguration> ViewDisplayerArgs { get; set; }

        public ReadyToRepairDialogConfig(ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            // Stored as passed; this class does not read it.
            InitFlowConfig = initFlowConfig;

            // The first constructor argument is null. Unlike most of these dialog configs,
            // ApplyText is left unset, so the button keeps whatever text ButtonConfiguration gives
            // it by default.
            ViewDisplayerArgs = new ViewDisplayerArgs<IViewConfiguration>
            {
                NavigationEnum = NavigationEnum.GeneralInformationView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,
                Configuration = new GeneralInformationConfiguration(null, productConfiguration, existingSetup)
                {
                    ButtonConfiguration = new ButtonConfiguration
                    {
                        Apply = VisibilityEnum.Visible,
                        Back = VisibilityEnum.Visible,
                        Cancel = VisibilityEnum.Visible,
                        Finish = VisibilityEnum.Hidden,
                        Next = VisibilityEnum.Hidden
                    }
                }
            };
        }
    }
}
