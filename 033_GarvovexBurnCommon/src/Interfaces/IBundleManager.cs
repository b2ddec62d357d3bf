/*
 * Reads install conditions, feature sets and upgrade conditions from the bundle into collections
 * the caller creates and passes in; no method returns a result.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IBundleManager
    {
        void CollectInstallConditionsFromBundle(Dictionary<string, IInstallCondition> installConditions);
        void CollectFeatureSetsFromBundle(Dictionary<string, IFeatureSet> featureSets, string bundleTempDirectory, IResourceHandler resourceHandler);
        void CollectUpgradeConditionsFromBundle(List<UpgradeCondition> upgradeConditions);
    }
}
