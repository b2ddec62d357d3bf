/*
 * Holds a title and two information texts for a view and passes its three dependencies straight to
 * BaseViewConfiguration. InstallFailureUIConfiguration and ReadyToUninstallConfiguration extend
 * it, and all three strings stay null until set.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class GeneralInformationConfiguration : BaseViewConfiguration
    {
        public string Title { get; set; }

        public string Information { get; set; }

        public string Information2 { get; set; }

        public GeneralInformationConfiguration(IResourceHandler resourceHandler,
                                               ProductConfiguration productConfiguration,
                                               ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }
    }
}
