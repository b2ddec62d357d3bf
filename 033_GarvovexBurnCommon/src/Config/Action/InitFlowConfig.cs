/*
 * Carries the data gathered at start-up: the common MSI properties, the product configuration, two
 * disk-space thresholds and a list for prerequisite messages.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.Action
{
    public class InitFlowConfig : IActionConfig
    {
        #region Properties

        public ProductConfig ProductConfig { get; private set; }
        public CommonMsiProperties CommonProperties { get; private set; }

        /// <summary>
        /// Both values are get-only and virtual: the constructor sets the base values once, and a
        /// subclass override replaces the getter entirely.
        /// </summary>
        public virtual long RequiredDiskspace { get; }
        public virtual long RecommendedDiskspace { get; }

        public string SerializationFolder { get; set; }

        public List<ValidationMessageEntity> PrerequisiteMessages { get; set; }

        #endregion Properties
        /// <summary>
        /// Initial config for MEF from BootstrapperApplication
        /// </summary>
        /// <param name="commonProperties"></param>
        public InitFlowConfig(CommonMsiProperties commonProperties, ProductConfig productConfig)
        {
            RequiredDiskspace = 1100000000;
            RecommendedDiskspace = 5500000000;
            CommonProperties = commonProperties;
            ProductConfig = productConfig;
            PrerequisiteMessages = new List<ValidationMessageEntity>();
        }

        /// <summary>
        /// An instance built this way leaves both configs and the message list null and both
        /// disk-space values at zero.
        /// </summary>
        public InitFlowConfig()
        {
        }
    }
}
