/*
 * Settings for a destination-folder view, built on the shared base; the constructor builds its own
 * feature settings from the same product and existing-setup objects and marks the view enabled.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using System.Security;

namespace Garvovex.Burn.Common.Config
{
    public class BrowseUiConfig : BaseUiConfig
    {
        public BrowseUiConfig(DestinationEntity destination, ProductConfig productConfig, ExistingSetupEntity existingSetup)
            : base(productConfig, existingSetup)
        {
            // Passes the base's ExistingSetup, which was just set from the existingSetup argument,
            // so this view and its feature settings refer to the same existing-setup record.
            FeatureConfiguration = new FeatureUIConfiguration(productConfig, ExistingSetup);
            Enabled = true;
            Destination = destination;
        }

        public bool CustomizableFeaturesHaveBeenInitialized { get; set; }

        public FeatureUIConfiguration FeatureConfiguration { get; set; }

        public DestinationEntity Destination { get; set; }

        public string PathValidationMessage { get; set; }

        public bool Enabled { get; set; }

        public LaunchAction PendingLaunchAction { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public string IconText { get; set; }

        public bool ShowPathInformationMessage { get; set; }
    }
}
