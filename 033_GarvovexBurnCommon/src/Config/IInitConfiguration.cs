/*
 * Contract grouping settable setup state: the existing setup, host name, product and persisted
 * configuration, the feature list, and a flag for whether a content service exists.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public interface IInitConfiguration
    {
        ExistingSetupEntity ExistingSetup { get; set; }
        InitHostNameConfiguration HostNameConfiguration { get; set; }
        ProductConfiguration ProductConfiguration { get; set; }
        List<FeatureConfiguration> Features { get; set; }
        PersistedConfigurationEntity PersistedConfiguration { get; set; }
        bool ContentServiceExists { get; set; }
    }
}
