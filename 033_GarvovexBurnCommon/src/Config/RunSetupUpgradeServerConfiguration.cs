/*
 * Aggregates four sub-configurations, all created in the constructor, so none starts out null.
 * Only the feature-set one receives the product configuration; the others use parameterless
 * constructors. Each one can still be replaced through its public setter.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class RunSetupUpgradeServerConfiguration
    {
        public RunSetupUpgradeServerConfiguration(ProductConfiguration productConfiguration)
        {
            RunSetupPostgreSqlConfiguration=new RunSetupPostgreSqlConfiguration();
            // The product configuration is handed straight to this sub-configuration and is not
            // stored on this class.
            RunSetupSetFeaturesConfiguration=new RunSetupSetFeaturesConfiguration(productConfiguration);
            RunSetupHostViewConfiguration=new RunSetupHostViewConfiguration();
            RunSetupCommonServerConfiguration=new RunSetupCommonServerConfiguration();
        }

        public RunSetupPostgreSqlConfiguration RunSetupPostgreSqlConfiguration { get; set; }
        public RunSetupSetFeaturesConfiguration RunSetupSetFeaturesConfiguration { get; set; }
        public RunSetupHostViewConfiguration RunSetupHostViewConfiguration { get; set; }
        public RunSetupCommonServerConfiguration RunSetupCommonServerConfiguration { get; set; }
    }
}
