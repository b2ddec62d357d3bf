/*
 * Holds the install location view state: the destination, whether the dialog is shown, a feature
 * configuration built during construction, and a path validation message. Enabled starts true, and
 * PendingLaunchAction uses the bootstrapper LaunchAction type.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class InstallLocationUIConfiguration : BaseViewConfiguration
    {
        public InstallLocationUIConfiguration(IResourceHandler resourceHandler, DestinationEntity destination,
                                              ProductConfiguration productConfiguration, bool displayDialog, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // The as cast passes null to FeatureUIConfiguration when productConfiguration is not a
            // ProductConfig; ExistingSetup here is the base-class property, read after the base
            // constructor has run.
            FeatureConfiguration = new FeatureUIConfiguration(productConfiguration as ProductConfig, ExistingSetup);
            Enabled = true;
            Destination = destination;
            DisplayDialog = displayDialog;
        }

        public bool DisplayDialog { get; set; }

        public bool CustomizableFeaturesHaveBeenInitialized { get; set; }
        public FeatureUIConfiguration FeatureConfiguration { get; set; }
        public DestinationEntity Destination { set; get; }
        public string PathValidationMessage { set; get; }
        public bool Enabled { get; set; }
        public LaunchAction PendingLaunchAction { set; get; }
    }
}
