/*
 * Prepares the uninstall confirmation screen: ReadyToUninstallView with full animation and a
 * ReadyToUninstallConfiguration over the given product configuration and existing setup. Apply,
 * Back and Cancel are visible; Next and Finish are hidden.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class ReadyToUninstallDialogConfig : IViewConfig
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IViewConfiguration> ViewDisplayerArgs { get; set; }

        public ReadyToUninstallDialogConfig(ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            // Stored as passed, null included; this class only holds it.
            InitFlowConfig = initFlowConfig;

            // ApplyText is explicitly emptied even though Apply is visible. The ready-to-install
            // and repair configs instead leave it unset. The first constructor argument is null.
            ViewDisplayerArgs = new ViewDisplayerArgs<IViewConfiguration>
            {
                NavigationEnum = NavigationEnum.ReadyToUninstallView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,
                Configuration = new ReadyToUninstallConfiguration(null, productConfiguration, existingSetup)
                {
                    ButtonConfiguration = new ButtonConfiguration
                    {
                        Apply = VisibilityEnum.Visible,
                        ApplyText = string.Empty,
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
