/*
 * Builds the view configuration for the summary screen. It keeps the init flow config and wraps a
 * SummaryUiConfig, made from the product, existing setup, progress results and texts, in displayer
 * args that target the Summary navigation with a fade-in, fade-out animation.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Sense.Entities;
using Garvovex.Burn.Common.Sense.UiConfig;

namespace Garvovex.Burn.Common.Sense.Config.Dialog
{
    public class SummaryFlowConfig : IViewConfig
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }

        public SummaryFlowConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig, SenseProgressResults progressResults, SummaryTexts summaryTexts)
        {
            InitFlowConfig = initFlowConfig;
            // Everything is built once, in the constructor. The button set disables Back and
            // Finish and enables Apply, Cancel and Next, and Apply gets an empty caption.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.Summary,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.FadeInFadeOut,
                Configuration = new SummaryUiConfig(productConfig, existingSetup, progressResults, summaryTexts)
                {
                    ButtonConfig = new ButtonConfig
                    {
                        Apply = VisibilityEnum.Enabled,
                        ApplyText = string.Empty,
                        Back = VisibilityEnum.Disabled,
                        Cancel = VisibilityEnum.Enabled,
                        Finish = VisibilityEnum.Disabled,
                        Next = VisibilityEnum.Enabled
                    }
                }
            };
        }
    }
}
