using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Node type page of a rim node.
    /// </summary>
    public class RimNodeTypeUIConfiguration : BaseViewConfiguration
    {
        public RimNodeTypeUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        /// <summary>
        /// Not set in the constructor, so it holds the enum's default value until the page picks
        /// one.
        /// </summary>
        public RimNodeTypeEnum RimNodeType { get; set; }
    }
}
