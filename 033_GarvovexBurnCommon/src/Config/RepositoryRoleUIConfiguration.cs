using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Repository role page; a new node is central unless chosen otherwise.
    /// </summary>
    public class RepositoryRoleUIConfiguration : BaseViewConfiguration
    {
        public RepositoryRoleUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            IsCentralRepository = true;
        }

        public bool IsCentralRepository { get; set; }
    }
}
