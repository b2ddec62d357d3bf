/*
 * Gathers the four settings groups for a fresh server install: database, features, host and common
 * options. Only the features group receives the product configuration; the others start with their
 * own defaults, and the common options start central with a desktop shortcut.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class RunSetupInstallServerConfiguration : IRunServerConfiguration
    {
        public RunSetupInstallServerConfiguration(ProductConfiguration productConfiguration)
        {
            RunSetupPostgreSqlConfiguration = new RunSetupPostgreSqlConfiguration();
            // The product configuration is not stored on this object; it lives only inside the
            // features group.
            RunSetupSetFeaturesConfiguration = new RunSetupSetFeaturesConfiguration(productConfiguration);
            RunSetupHostViewConfiguration = new RunSetupHostViewConfiguration();
            RunSetupCommonServerConfiguration = new RunSetupCommonServerConfiguration();
        }

        public RunSetupPostgreSqlConfiguration RunSetupPostgreSqlConfiguration { get; set; }
        public RunSetupSetFeaturesConfiguration RunSetupSetFeaturesConfiguration { get; set; }
        public RunSetupHostViewConfiguration RunSetupHostViewConfiguration { get; set; }
        public RunSetupCommonServerConfiguration RunSetupCommonServerConfiguration { get; set; }
    }
}
