using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// State read at the start of the older flows; the existing setup starts empty and is filled
    /// in by detection.
    /// </summary>
    public class InitConfiguration : IInitConfiguration
    {
        public InitConfiguration(ProductConfiguration productConfiguration)
        {
            ProductConfiguration = productConfiguration;
            ExistingSetup = new ExistingSetupEntity();
            HostNameConfiguration = new InitHostNameConfiguration();
            Features = new List<FeatureConfiguration>();
        }

        public ExistingSetupEntity ExistingSetup { get; set; }
        public InitHostNameConfiguration HostNameConfiguration { get; set; }
        public ProductConfiguration ProductConfiguration { get; set; }
        public List<FeatureConfiguration> Features { get; set; }
        public PersistedConfigurationEntity PersistedConfiguration { get; set; }
        public bool ContentServiceExists { get; set; }
    }
}
