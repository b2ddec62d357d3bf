/*
 * Holds one settings object per kind of setup run, all created together in the constructor and
 * sharing the same ProductConfiguration reference, except the repair, desktop install and desktop
 * upgrade settings, which take none. LaunchAction records the bootstrapper action to run. The
 * button and resource-handler members required by the view interface throw on any get or set, so
 * callers must not touch them through this type or through IUiConfig.ButtonConfig.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class RunSetupConfiguration : IViewConfiguration, IProductConfiguration
    {
        public RunSetupConfiguration(LaunchAction launchAction, ProductConfiguration productConfiguration)
        {
            ProductConfiguration = productConfiguration;
            LaunchAction = launchAction;

            InitInstallConfiguration = new InitInstallConfiguration(productConfiguration);
            RunSetupInstallServerConfiguration = new RunSetupInstallServerConfiguration(productConfiguration);
            RunSetupUninstallConfiguration = new RunSetupUninstallConfiguration(productConfiguration);
            RunSetupRepairConfiguration = new RunSetupRepairConfiguration();
            RunSetupModifyConfiguration = new RunSetupModifyConfiguration(productConfiguration);
            RunSetupDesktopInstallConfiguration = new RunSetupDesktopInstallConfiguration();
            RunSetupDesktopUpgradeConfiguration = new RunSetupDesktopUpgradeConfiguration();
            RunSetupUpgradeServerConfiguration = new RunSetupUpgradeServerConfiguration(productConfiguration);
            RunSetupServerUpdateConfiguration = new RunSetupServerUpdateConfiguration(productConfiguration);
            RunSetupPatchConfiguration = new RunSetupPatchConfiguration(productConfiguration);
            RunUninstallPatchConfiguration = new RunUninstallPatchConfiguration(productConfiguration);
        }

        /// <summary>
        /// A public field rather than a property, unlike the other members.
        /// </summary>
        public InitInstallConfiguration InitInstallConfiguration;

        public LaunchAction LaunchAction { get; set; }

        public RunSetupInstallServerConfiguration RunSetupInstallServerConfiguration { get; set; }

        public RunUninstallPatchConfiguration RunUninstallPatchConfiguration { get; set; }

        public RunSetupUninstallConfiguration RunSetupUninstallConfiguration { get; set; }

        public RunSetupRepairConfiguration RunSetupRepairConfiguration { get; set; }

        public RunSetupModifyConfiguration RunSetupModifyConfiguration { get; set; }

        public ButtonConfiguration ButtonConfiguration
        {
            get
            {
                // Any read or write throws a plain System.Exception; there is no backing value.
                throw new System.Exception();
            }
            set
            {
                throw new System.Exception();
            }
        }

        public IResourceHandler ResourceHandler
        {
            get
            {
                // As with ButtonConfiguration, every access throws.
                throw new System.Exception();
            }
            set
            {
                throw new System.Exception();
            }
        }

        public ProductConfiguration ProductConfiguration { get; set; }

        ButtonConfig IUiConfig.ButtonConfig
        {
            // Both accessors forward to ButtonConfiguration, so they throw as well; for a value
            // that is not a ButtonConfiguration the setter's cast throws InvalidCastException
            // first, and a null value passes the cast and then throws.
            get => ButtonConfiguration;
            set => ButtonConfiguration = (ButtonConfiguration)value;
        }

        ProductConfig IProductConfig.ProductConfig
        {
            // Returns null when the stored configuration is not a ProductConfig; the setter stores
            // the value in ProductConfiguration, so both interfaces see one object.
            get => ProductConfiguration as ProductConfig;
            set => ProductConfiguration = value;
        }

        public RunSetupDesktopInstallConfiguration RunSetupDesktopInstallConfiguration { get; set; }
        public RunSetupDesktopUpgradeConfiguration RunSetupDesktopUpgradeConfiguration { get; set; }
        public RunSetupUpgradeServerConfiguration RunSetupUpgradeServerConfiguration { get; set; }
        public RunSetupServerUpdateConfiguration RunSetupServerUpdateConfiguration { get; set; }
        public RunSetupPatchConfiguration RunSetupPatchConfiguration { get; set; }
    }
}
