/*
 * Prepares the welcome screen: WelcomeView with full animation and a WelcomeUIConfiguration
 * constructed with null and false as its first two arguments. Cancel is the only visible button;
 * Next, Back, Finish and Apply are hidden and the Apply text is empty.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class WelcomeDialogConfig : IViewConfig
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IViewConfiguration> ViewDisplayerArgs { get; set; }

        public WelcomeDialogConfig(ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            // Stored unchanged; this class does not read it.
            InitFlowConfig = initFlowConfig;

            // The false argument is fixed, so every welcome dialog built through this class passes
            // the same value whatever the existing setup is.
            ViewDisplayerArgs = new ViewDisplayerArgs<IViewConfiguration>
            {
                NavigationEnum = NavigationEnum.WelcomeView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,
                Configuration = new WelcomeUIConfiguration(null, false, productConfiguration, existingSetup)
                {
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
