/*
 * Prepares the install-failure screen: InstallFailureView with full window animation, and an
 * InstallFailureUIConfiguration built from the product configuration and existing setup with null
 * as its first argument. Only Finish is visible; Next, Back, Cancel and Apply are hidden and the
 * Apply text is emptied.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class FailureDialogConfig : IViewConfig
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IViewConfiguration> ViewDisplayerArgs { get; set; }

        public FailureDialogConfig(ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            // The init flow config is kept exactly as passed, null included, and is not read by
            // this class.
            InitFlowConfig = initFlowConfig;

            // Built once per instance, with a fresh ButtonConfiguration each time; callers can
            // still replace it through the public setter.
            ViewDisplayerArgs = new ViewDisplayerArgs<IViewConfiguration>
            {
                NavigationEnum = NavigationEnum.InstallFailureView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,
                Configuration = new InstallFailureUIConfiguration(null, productConfiguration, existingSetup)
                {
                    ButtonConfiguration = new ButtonConfiguration
                    {
                        Apply = VisibilityEnum.Hidden,
                        ApplyText = string.Empty,
                        Next = VisibilityEnum.Hidden,
                        Finish = VisibilityEnum.Visible,
                        Back = VisibilityEnum.Hidden,
                        Cancel = VisibilityEnum.Hidden
                    }
                }
            };
        }
    }
}
