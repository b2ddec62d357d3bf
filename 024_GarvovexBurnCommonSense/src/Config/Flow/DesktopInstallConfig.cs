/*
 * Collects the configs for the desktop install flow. On top of the base install config, built from
 * product and prerequisite settings, it holds two browse dialog configs, one for the install
 * location and one for the storage location, plus the desktop ready-to-install dialog config.
 */
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config.Root;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Sense.Config.Dialog;

namespace Garvovex.Burn.Common.Sense.Config.Flow
{
    public class DesktopInstallConfig : InstallConfig
    {
        public BrowseDialogConfig InstallLocationDialogConfig { get; set; }
        public BrowseDialogConfig StorageLocationDialogConfig { get; set; }
        public ReadyToInstallDesktopDialogConfig ReadyToInstallDesktopDialogConfig { get; set; }
        /// <summary>
        /// Both browse dialog configs have the same type, so argument order alone decides which one
        /// is the install location and which the storage location.
        /// </summary>
        public DesktopInstallConfig(ProductConfig productConfig, PrerequisiteFlowConfig prerequisiteFlowConfig,
            BrowseDialogConfig installLocationDialogConfig, BrowseDialogConfig storageLocationDialogConfig,
            ReadyToInstallDesktopDialogConfig readyToInstallDesktopDialogConfig) : base(productConfig, prerequisiteFlowConfig)
        {
            InstallLocationDialogConfig = installLocationDialogConfig;
            StorageLocationDialogConfig = storageLocationDialogConfig;
            ReadyToInstallDesktopDialogConfig = readyToInstallDesktopDialogConfig;
        }
    }
}
