using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Cluster choice page: create a new cluster or join one.
    /// </summary>
    public class ClusterUIConfiguration : BaseViewConfiguration
    {
        public ClusterUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        public bool CreateCluster { get; set; }
    }
}
