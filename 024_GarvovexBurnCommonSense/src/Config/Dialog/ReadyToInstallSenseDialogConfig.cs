/*
 * Extends the shared ready-to-install flow config with Sense defaults for install type, hostname,
 * install location and Cassandra location, and leaves construction entirely to the base class.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Sense.Config.Dialog {
    public class ReadyToInstallSenseDialogConfig : ReadyToInstallFlowConfig {

        /// <summary>
        /// The constructor sets none of these four, so they stay false or null until a caller
        /// assigns them.
        /// </summary>
        public bool IsCustomInstall { get; set; }
        public HostNameEntity DefaultHostname {get;set;}
        public string DefaultInstallLocation { get; set; }
        public string DefaultCassandraLocation { get; set; }

        public ReadyToInstallSenseDialogConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
            : base(productConfig, existingSetup, initFlowConfig) {
        }
    }
}
