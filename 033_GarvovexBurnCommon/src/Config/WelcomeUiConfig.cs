using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// State for the welcome page. The custom install action starts enabled.
    /// </summary>
    public class WelcomeUiConfig : BaseUiConfig
    {
        public WelcomeUiConfig(bool isPatch, ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
            IsPatch = isPatch;
            IsCustomActionEnabled = true;
        }

        /// <summary>
        /// Whether this is a patch or not.
        /// </summary>
        public bool IsPatch { get; set; }

        /// <summary>
        /// These are public fields rather than properties, so bindings that require properties will
        /// not see them.
        /// </summary>
        public VisibilityEnum QuickInstallVisibility;
        public VisibilityEnum CustomInstallVisibility;

        /// <summary>
        /// Whether the custom selection button is enabled or not.
        /// </summary>
        public bool IsCustomActionEnabled { get; set; }
    }
}
