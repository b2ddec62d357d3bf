using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The page choosing the install folder. When the page shows that the folder will be expanded,
    /// its icon text says so.
    /// </summary>
    public class InstallLocationFlow : ViewFlow
    {
        public InstallLocationFlow(IFlowTools flowTools, BrowseDialogConfig config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {
        }

        public override ViewFlowEnum FlowId => ViewFlowEnum.InstallLocation;

        protected BrowseUiConfig BrowseUiConfig => Config.ViewDisplayerArgs.Configuration as BrowseUiConfig;

        public override void Setup()
        {
            base.Setup();
            // Fixed texts are set once; Execute calls Setup only on the first show.
            BrowseUiConfig.Title = GetString("INSTALL_LOCATION_VIEW_TITLE_TEXT");
            BrowseUiConfig.Text = string.Format(GetString("INSTALL_LOCATION_VIEW_TEXT"), BrowseUiConfig.ProductConfig.ProductName);
        }

        public override void NavigateBegin()
        {
            base.NavigateBegin();
            // Copied on every show, since the pending action can differ between shows.
            BrowseUiConfig.PendingLaunchAction = BrowseUiConfig.ProductConfig.PendingLaunchAction;
            // Without the path message the icon text is emptied rather than keeping an earlier
            // one.
            BrowseUiConfig.IconText = BrowseUiConfig.ShowPathInformationMessage ? GetString("BROWSE_VIEW_FOLDER_WILL_BE_EXPANDED") : string.Empty;
        }
    }
}
