/*
 * Prepares the install-progress screen, the only one of these dialog configs that uses minimum
 * window animation. Every button, Cancel included, is hidden and the Apply text is empty, so the
 * view shows no buttons of its own.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class ProgressDialogConfig : IViewConfig
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IViewConfiguration> ViewDisplayerArgs { get; set; }

        public ProgressDialogConfig(ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            // Kept unchanged for consumers of InitFlowConfig; nothing here reads it.
            InitFlowConfig = initFlowConfig;

            // GenericProgressUIConfiguration gets null as its first argument, plus the product
            // configuration and existing setup passed to this constructor.
            ViewDisplayerArgs = new ViewDisplayerArgs<IViewConfiguration>
            {
                NavigationEnum = NavigationEnum.InstallProgressView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Minimum,
                Configuration = new GenericProgressUIConfiguration(null, productConfiguration, existingSetup)
                {
                    ButtonConfiguration = new ButtonConfiguration
                    {
                        Apply = VisibilityEnum.Hidden,
                        ApplyText = string.Empty,
                        Back = VisibilityEnum.Hidden,
                        Cancel = VisibilityEnum.Hidden,
                        Finish = VisibilityEnum.Hidden,
                        Next = VisibilityEnum.Hidden
                    }
                }
            };
        }
    }
}
