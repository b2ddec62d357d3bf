/*
 * Wraps the patch-removal view: the constructor creates one UninstallPatchViewConfiguration from
 * the existing setup and the product configuration cast with as, which yields null when it is not
 * a ProductConfig.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class UninstallPatchUiConfiguration : BaseViewConfiguration
    {
        public UninstallPatchUiConfiguration(IResourceHandler resourceHandler,
            ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup) : base(resourceHandler, productConfiguration, existingSetup)
        {
            UninstallPatchViewConfiguration = new UninstallPatchViewConfiguration(productConfiguration as ProductConfig, existingSetup);
        }

        public UninstallPatchViewConfiguration UninstallPatchViewConfiguration { get; set; }
    }
}
