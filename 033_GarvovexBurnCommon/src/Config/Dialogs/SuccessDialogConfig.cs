/*
 * Prepares the success screen: SuccessView with full animation and a
 * GenericInstallSummaryUIConfiguration built with null as its first argument. Its buttons match
 * the failure dialog's: only Finish is visible and the Apply text is empty.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class SuccessDialogConfig : IViewConfig
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IViewConfiguration> ViewDisplayerArgs { get; set; }

        public SuccessDialogConfig(ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            // Kept as given for readers of InitFlowConfig; not used here.
            InitFlowConfig = initFlowConfig;

            // Nothing here varies with the install outcome. Every call builds the same fixed view
            // arguments, and only productConfiguration and existingSetup differ.
            ViewDisplayerArgs = new ViewDisplayerArgs<IViewConfiguration>
            {
                NavigationEnum = NavigationEnum.SuccessView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,
                Configuration = new GenericInstallSummaryUIConfiguration(null, productConfiguration, existingSetup)
                {
                    ButtonConfiguration = new ButtonConfiguration
                    {
                        Apply = VisibilityEnum.Hidden,
                        ApplyText = string.Empty,
                        Back = VisibilityEnum.Hidden,
                        Cancel = VisibilityEnum.Hidden,
                        Finish = VisibilityEnum.Visible,
                        Next = VisibilityEnum.Hidden
                    }
                }
            };
        }
    }
}
