using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// The page choosing modify, repair or remove; a patch has texts of its own.
    /// </summary>
    public class MaintenanceTypeFlow : ViewFlow
    {
        public MaintenanceTypeFlow(IFlowTools flowTools, MaintenanceTypeFlowConfig config, IViewDisplayer viewDisplayer) : base(flowTools, config, viewDisplayer)
        {
        }

        public override ViewFlowEnum FlowId => ViewFlowEnum.MaintenanceType;

        public override void Setup()
        {
            base.Setup();
            var maintenanceTypeUiConfig = (MaintenanceTypeUIConfiguration)Config.ViewDisplayerArgs.Configuration;
            // Outside a patch the view keeps the texts its config already has.
            if (!maintenanceTypeUiConfig.ProductConfig.IsPatch)
            {
                return;
            }
            var productName = maintenanceTypeUiConfig.ProductConfig.ProductName;
            // Only the title and the uninstall text take the product name; the modify and repair
            // texts are fixed.
            maintenanceTypeUiConfig.TitleText = string.Format(GetString("MAINTENANCETYPE_VIEW_PATCH_TITLE"), productName);
            maintenanceTypeUiConfig.ModifyLargeContent = GetString("MAINTENANCETYPE_VIEW_PATCH_MODIFY_BUTTON_CONTENT");
            maintenanceTypeUiConfig.RepairLargeContent = GetString("MAINTENANCETYPE_VIEW_PATCH_REPAIR_BUTTON_CONTENT");
            maintenanceTypeUiConfig.UninstallLargeContent = string.Format(GetString("MAINTENANCETYPE_VIEW_PATCH_UNINSTALL_BUTTON_CONTENT"), productName);
        }
    }
}
