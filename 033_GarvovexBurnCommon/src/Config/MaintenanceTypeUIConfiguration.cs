using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// State for the modify, repair or remove page. Modify and repair start out visible.
    /// </summary>
    public class MaintenanceTypeUIConfiguration : BaseUiConfig
    {
        public MaintenanceTypeUIConfiguration(ProductConfig productConfig, ExistingSetupEntity existingSetup)
            : base(productConfig, existingSetup)
        {
            ModifyVisibility = VisibilityEnum.Visible;
            RepairVisibility = VisibilityEnum.Visible;
        }

        /// <summary>
        /// Visibility of the modify option.
        /// </summary>
        public VisibilityEnum ModifyVisibility { get; set; }

        /// <summary>
        /// Visibility of the repair option.
        /// </summary>
        public VisibilityEnum RepairVisibility { get; set; }

        /// <summary>
        /// Content text of the modify option.
        /// </summary>
        public string ModifyLargeContent { get; set; }

        /// <summary>
        /// Header Text
        /// </summary>
        public string TitleText { get; set; }

        /// <summary>
        /// Content text of the repair option.
        /// </summary>
        public string RepairLargeContent { get; set; }

        /// <summary>
        /// Content text of the uninstall option.
        /// </summary>
        public string UninstallLargeContent { get; set; }

    }
}
