/*
 * The Sense init flow adds the Sense command-line arguments, MSI properties, a host name list and
 * fixed disk-space thresholds to the common init flow.
 */
using Garvovex.Burn.Common.Sense.Config.Bundle;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Config;
using System.Collections.Generic;
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Sense.Config.Navigation {
    public class SenseInitFlowConfig: InitFlowConfig {
        public override long RequiredDiskspace { get; }
        public override long RecommendedDiskspace { get; }
        public SenseCommandLineArguments SenseCommandLineArguments { get; private set; }
        public SenseMsiProperties SenseMsiProperties { get; private set; }
        public List<HostNameEntity> HostNames { get; set; }


        public SenseInitFlowConfig(SenseCommandLineArguments senseCommandLineArguments, SenseMsiProperties senseMsiProperties, ProductConfig productConfig) : base(senseMsiProperties, productConfig) {
            RequiredDiskspace = 1000000000; //1GB
            // Both thresholds need long, because 5000000000 is above int.MaxValue (2147483647).
            RecommendedDiskspace = 5000000000; //5GB
            SenseCommandLineArguments = senseCommandLineArguments;
            SenseMsiProperties = senseMsiProperties;
        }

        /// <summary>
        /// This constructor leaves both thresholds at 0 and the other Sense properties null;
        /// neither constructor ever sets HostNames.
        /// </summary>
        public SenseInitFlowConfig() { }
    }
}
