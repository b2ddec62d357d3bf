using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Constants;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The page summing up the install. It starts from the shortcut choice of the MSI properties,
    /// and going ahead writes the page's choice back.
    /// </summary>
    public class ReadyToInstallFlow : ViewFlow
    {
        public ReadyToInstallFlow(IFlowTools flowTools, ReadyToInstallFlowConfig config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {
        }

        public override ViewFlowEnum FlowId => ViewFlowEnum.ReadyToInstall;

        private ReadyToInstallUiConfig ReadyToInstallUiConfig => (ReadyToInstallUiConfig)Config.ViewDisplayerArgs.Configuration;

        public override void Setup()
        {
            base.Setup();
            // Read only in Setup, once; later shows keep the page's own choice.
            ReadyToInstallUiConfig.CreateDesktopShortcuts = Config.InitFlowConfig.CommonProperties.DesktopShortcuts;
        }

        public override void NavigateComplete()
        {
            base.NavigateComplete();
            // Checks the raw button, before MapButton: only Apply writes back, so Back or Cancel
            // leave config and MSI property as they were.
            if (ViewDisplayer.InputMessage.Action != ButtonEnum.Apply)
            {
                return;
            }
            var createDesktopShortcuts = ReadyToInstallUiConfig.CreateDesktopShortcuts;
            Config.InitFlowConfig.CommonProperties.DesktopShortcuts = createDesktopShortcuts;
            // The MSI property takes 1 or 0. Without Connect the property write is skipped, but
            // the config still changes.
            SetStringProperty?.Invoke(MsiPropertyConstants.DESKTOP_SHORTCUT_MSI_PROPERTY, createDesktopShortcuts ? "1" : "0");
        }
    }
}
