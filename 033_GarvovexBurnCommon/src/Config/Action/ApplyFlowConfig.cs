/*
 * Holds the settings for the apply step. It is built from an InitFlowConfig and takes over that
 * config's common properties and product config. Its three property dictionaries start empty for
 * callers to fill.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;
using System.Collections.Generic;
using System.Security;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Config.Action
{
    public class ApplyFlowConfig : IActionConfig
    {
        #region Properties
        /// <summary>
        /// A public field, not a property, that the constructor never sets, so it keeps the enum's
        /// default until a caller assigns it.
        /// </summary>
        public LaunchAction LaunchAction;
        public Dictionary<string, bool> BoolProperties { get; set; }

        public Dictionary<string, string> StringProperties { get; set; }

        public Dictionary<string, SecureString> SecureStringProperties { get; set; }

        public ICommonProperties CommonMsiProperties { get; private set; }
        #endregion Properties

        /// <summary>
        /// Configs for apply process
        /// </summary>
        /// <param name="initFlowConfig"></param>
        public ApplyFlowConfig(InitFlowConfig initFlowConfig)
        {
            // initFlowConfig must not be null, because it is read here before anything else.
            CommonMsiProperties = initFlowConfig.CommonProperties;
            ProductConfig = initFlowConfig.ProductConfig;
            InitFlowConfig = initFlowConfig;
            // Each dictionary starts empty and uses the default comparer, so string keys are
            // matched case-sensitively.
            BoolProperties = new Dictionary<string, bool>();
            StringProperties = new Dictionary<string, string>();
            SecureStringProperties = new Dictionary<string, SecureString>();
        }

        public ProductConfig ProductConfig { get; set; }

        public InitFlowConfig InitFlowConfig { get; set; }
    }
}
