/*
 * Extends the ready-to-install flow config with desktop fields: whether the install is custom, and
 * the default install and storage locations. The constructor only forwards to the base, so these
 * three fields keep their defaults until they are set.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Sense.Config.Dialog
{
    public class ReadyToInstallDesktopDialogConfig : ReadyToInstallFlowConfig
    {
        public bool IsCustomInstall { get; set; }
        public string DefaultInstallLocation { get; set; }
        public string DefaultStorageLocation { get; set; }

        public ReadyToInstallDesktopDialogConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig) : base(productConfig, existingSetup, initFlowConfig)
        { }
    }
}
