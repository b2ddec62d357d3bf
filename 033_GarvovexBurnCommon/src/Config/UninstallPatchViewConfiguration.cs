/*
 * Settings for a patch-uninstall view; it adds nothing to the general-information base with its
 * title and information texts.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class UninstallPatchViewConfiguration : GeneralInfoUiConfig
    {
        public UninstallPatchViewConfiguration(ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
        }
    }
}
