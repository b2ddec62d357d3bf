/*
 * Prepares the license agreement step: LicenseAgreementView with full animation and a
 * LicenseAgreementUIConfiguration over the given product configuration and existing setup, with
 * null as its first argument. Back, Next and Cancel are visible; Apply and Finish are hidden and
 * the Apply text is empty.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class LicenseDialogConfig : IViewConfig
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IViewConfiguration> ViewDisplayerArgs { get; set; }

        public LicenseDialogConfig(ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            // Stored as given for whoever reads InitFlowConfig; this class does not use it.
            InitFlowConfig = initFlowConfig;

            // Each instance gets its own ButtonConfiguration, so changing one dialog's buttons
            // does not affect another.
            ViewDisplayerArgs = new ViewDisplayerArgs<IViewConfiguration>
            {
                NavigationEnum = NavigationEnum.LicenseAgreementView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,
                Configuration = new LicenseAgreementUIConfiguration(null, productConfiguration, existingSetup)
                {
                    ButtonConfiguration = new ButtonConfiguration
                    {
                        Apply = VisibilityEnum.Hidden,
                        ApplyText = string.Empty,
                        Back = VisibilityEnum.Visible,
                        Cancel = VisibilityEnum.Visible,
                        Finish = VisibilityEnum.Hidden,
                        Next = VisibilityEnum.Visible
                    }
                }
            };
        }
    }
}
