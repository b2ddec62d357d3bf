/*
 * Gathers the config of each dialog the Sense install flow shows, from service user and repository
 * role through hostname and the two folder pickers to the ready-to-install summary. It sits on top
 * of the common install config, which is built from the product and prerequisite settings. The
 * constructor only stores what it is given, so each dialog config, with its flow, must be built
 * before this one.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Root;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Sense.Config.Dialog;
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Sense.Config.Flow {
    public class SenseInstallConfig : InstallConfig {
        public RepositoryRoleDialogConfig RepositoryRoleDialogConfig { get; set; }
        public ServiceUserDialogConfig ServiceUserDialogConfig { get; set; }
        public HostnameDialogConfig HostnameDialogConfig { get; set; }
        public BrowseDialogConfig InstallLocationDialogConfig { get; set; }
        public BrowseDialogConfig CassandraLocationDialogConfig { get; set; }
        public ReadyToInstallSenseDialogConfig ReadyToInstallSenseDialogConfig { get; set; }

        public SenseInstallConfig(
            ProductConfig productConfig,
            ServiceUserDialogConfig serviceUserDialogConfig, 
            RepositoryRoleDialogConfig respositoryRoleDialogConfig,
            HostnameDialogConfig hostnameDialogConfig,
            BrowseDialogConfig installLocationDialogConfig,
            BrowseDialogConfig cassandraDialogConfig,
            ReadyToInstallSenseDialogConfig readyToInstallSenseDialogConfig,
            PrerequisiteFlowConfig prerequisiteFlowConfig
        ) : base(productConfig, prerequisiteFlowConfig) {
            ServiceUserDialogConfig = serviceUserDialogConfig;
            RepositoryRoleDialogConfig = respositoryRoleDialogConfig;
            HostnameDialogConfig = hostnameDialogConfig;
            // Both folder pickers share the BrowseDialogConfig type, so only argument position
            // tells them apart, and swapping the fifth and sixth arguments still compiles.
            InstallLocationDialogConfig = installLocationDialogConfig;
            CassandraLocationDialogConfig = cassandraDialogConfig;
            ReadyToInstallSenseDialogConfig = readyToInstallSenseDialogConfig;
        }
    }
}
