/*
 * Uninstall page configuration that builds the ready-to-uninstall page and disables going back. It
 * declares its own ExistingSetup, which hides the inherited member of that name, so the
 * constructor assigns it explicitly; RemoveEverythingHasErrors starts false.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class UninstallUIConfiguration : BaseViewConfiguration
    {
        public UninstallUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup) : base(resourceHandler, productConfiguration, existingSetup)
        {
            // Reads the inherited ProductConfiguration property, not the parameter, while the
            // existing setup comes from the parameter.
            UninstallVerificationUiConfiguration = new ReadyToUninstallConfiguration(resourceHandler, ProductConfiguration, existingSetup);
            BackIsPossible = false;
            ExistingSetup = existingSetup;
            RemoveEverythingHasErrors = false;
        }

        public bool RemoveEverythingHasErrors { get; set; }
        public ReadyToUninstallConfiguration UninstallVerificationUiConfiguration { get; set; }
        public ExistingSetupEntity ExistingSetup { get; set; }
        public bool BackIsPossible { get; set; }
    }
}
