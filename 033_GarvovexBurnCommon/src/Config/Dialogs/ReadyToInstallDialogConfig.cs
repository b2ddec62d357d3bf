/*
 * Prepares the ready-to-install screen with full animation: Apply, Back and Cancel are visible,
 * while Next and Finish are hidden. Desktop shortcuts start switched on, services are hidden, and
 * extension bundles are switched off.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class ReadyToInstallDialogConfig : IViewConfig
    {
        public ReadyToInstallDialogConfig(ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            // Stored as passed; the properties declared below the constructor only hold it.
            InitFlowConfig = initFlowConfig;

            ViewDisplayerArgs = new ViewDisplayerArgs<IViewConfiguration>
            {
                NavigationEnum = NavigationEnum.ReadyToBeInstalledView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,
                Configuration = new ReadyToInstallUIConfiguration(null, productConfiguration, null, null, existingSetup)
                {
                    ButtonConfiguration = new ButtonConfiguration
                    {
                        Apply = VisibilityEnum.Visible,
                        Back = VisibilityEnum.Visible,
                        Cancel = VisibilityEnum.Visible,
                        Finish = VisibilityEnum.Hidden,
                        Next = VisibilityEnum.Hidden
                    },
                    CreateDesktopShortcuts = true,
                    ServicesIsVisible = false,
#pragma warning disable 612,618
                    InstallExtensionBundles = false
#pragma warning restore 612,618
                }
            };
        }

        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IViewConfiguration> ViewDisplayerArgs { get; set; }
    }
}
