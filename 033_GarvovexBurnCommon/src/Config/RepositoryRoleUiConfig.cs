using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Central repository is the default role; false means a RIM node.
    /// </summary>
    public class RepositoryRoleUiConfig : BaseUiConfig
    {
        public RepositoryRoleUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
            IsCentralRepository = true;
        }
        /// <summary>
        /// True if central repository is to be installed, false if rim.
        /// </summary>
        public bool IsCentralRepository { get; set; }
    }
}
