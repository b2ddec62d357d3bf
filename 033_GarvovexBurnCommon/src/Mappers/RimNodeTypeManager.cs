/*
 * Works out which kind of node an installation is from the states of its Scheduler, Engine and
 * Proxy packages, and builds the list of selectable features for a node kind. Both
 * DetectRimNodeType overloads reduce their input to one PackageState per package and then share a
 * single decision table. MapRimNodeTypeToFeatureConfigurationList uses a node kind to decide which
 * entries of a feature dictionary start selected. The class holds no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Mappers
{
    public class RimNodeTypeManager : IRimNodeTypeManager
    {
        /// <summary>
        /// Keeps only features that are neither implicit nor prerequisites. A feature is marked
        /// Selected when its dictionary key is in the node kind's list, so for an EngineNode only
        /// the Engine entry starts selected. Passing Unknown throws ArgumentOutOfRangeException
        /// before the loop runs. The output follows the dictionary's enumeration order.
        /// </summary>
        public List<FeatureConfiguration> MapRimNodeTypeToFeatureConfigurationList(RimNodeTypeEnum rimNodeType,
            IDictionary<string, IFeatureSet> featureDictionary)
        {
            var editableFeatures = GetOptionalFeatures(rimNodeType);
            var featureConfigurations = new List<FeatureConfiguration>();
            foreach (var feature in featureDictionary)
            {
                var featureValue = feature.Value;
                if (!featureValue.IsImplicite && !featureValue.IsPrerequisite)
                {
                    // FeatureKey takes the MSI package name, while Selected is matched on the
                    // dictionary key, so the two keys need not be equal.
                    featureConfigurations.Add(new FeatureConfiguration
                    {
                        EnabledCondition = featureValue.EnabledCondition,
                        FeatureDescription = featureValue.Description,
                        FeatureKey = featureValue.MsiPackageName,
                        FeatureName = featureValue.DisplayName,
                        Selected = editableFeatures.Contains(feature.Key)
                    });
                }
            }

            return featureConfigurations;
        }

        public RimNodeTypeEnum DetectRimNodeType(IDictionary<string, IFeatureSet> featureDictionary)
        {
            // A package missing from the dictionary reads as Unknown, not Absent. Unknown matches
            // no rule in the decision table, so the detected node type is then Unknown.
            var schedulerPackageState = GetPackageState("Scheduler", featureDictionary);
            var enginePackageState = GetPackageState("Engine", featureDictionary);
            var proxyPackageState = GetPackageState("Proxy", featureDictionary);
            return GetRimNodeTypeFromPackageState(schedulerPackageState, enginePackageState, proxyPackageState);
        }

        /// <summary>
        /// Here only the presence of a key counts. Each package is Present if it appears among the
        /// related operations and Absent if it does not, whatever the operation is.
        /// </summary>
        public RimNodeTypeEnum DetectRimNodeType(Dictionary<string, RelatedOperation> relatedOperations)
        {
            var schedulerPackageState = GetPackageStateFromRelatedOperation("Scheduler", relatedOperations);
            var enginePackageState = GetPackageStateFromRelatedOperation("Engine", relatedOperations);
            var proxyPackageState = GetPackageStateFromRelatedOperation("Proxy", relatedOperations);
            return GetRimNodeTypeFromPackageState(schedulerPackageState, enginePackageState, proxyPackageState);
        }

        private PackageState GetPackageStateFromRelatedOperation(string packageId, Dictionary<string, RelatedOperation> relatedOperations)
        {
            // For a missing key, FirstOrDefault yields the default pair with a null key, and that
            // is what the comparison detects. A real entry from the dictionary always has a
            // non-null key.
            var operation = relatedOperations.FirstOrDefault(x => x.Key.Equals(packageId));
            return operation.Equals(default(KeyValuePair<string, RelatedOperation>))
                ? PackageState.Absent
                : PackageState.Present;
        }

        /// <summary>
        /// Superseded counts the same as Present. Scheduler and Engine without Proxy gives
        /// SchedulerNode, and Engine alone gives EngineNode. Proxy alone gives ProxyNode, Engine
        /// and Proxy without Scheduler gives ProxyAndEngineNode, and all three give CompleteNode.
        /// Any other combination, such as Scheduler alone or Scheduler with Proxy but no Engine,
        /// gives Unknown.
        /// </summary>
        private RimNodeTypeEnum GetRimNodeTypeFromPackageState(PackageState schedulerState, 
            PackageState engineState, PackageState proxyState)
        {
            if (IsPresentOrSuperseeded(schedulerState)
                && IsPresentOrSuperseeded(engineState)
                && IsAbsent(proxyState))
            {
                return RimNodeTypeEnum.SchedulerNode;
            }
            if (IsAbsent(schedulerState)
                && IsPresentOrSuperseeded(engineState)
                && IsAbsent(proxyState))
            {
                return RimNodeTypeEnum.EngineNode;
            }
            if (IsAbsent(schedulerState)
                && IsAbsent(engineState)
                && IsPresentOrSuperseeded(proxyState))
            {
                return RimNodeTypeEnum.ProxyNode;
            }
            if (IsAbsent(schedulerState)
                && IsPresentOrSuperseeded(engineState)
                && IsPresentOrSuperseeded(proxyState))
            {
                return RimNodeTypeEnum.ProxyAndEngineNode;
            }
            if (IsPresentOrSuperseeded(schedulerState)
                && IsPresentOrSuperseeded(engineState)
                && IsPresentOrSuperseeded(proxyState))
            {
                return RimNodeTypeEnum.CompleteNode;
            }
            return RimNodeTypeEnum.Unknown;
        }

        private bool IsAbsent(PackageState packageState)
        {
            return packageState == PackageState.Absent;
        }

        private bool IsPresentOrSuperseeded(PackageState packageState)
        {
            return packageState == PackageState.Present || packageState == PackageState.Superseded;
        }

        private PackageState GetPackageState(string packageId, IDictionary<string, IFeatureSet> featureDictionary)
        {
            var installedFeature = featureDictionary.FirstOrDefault(x => x.Key.Equals(packageId));
            if (installedFeature.Value == null)
            {
                return PackageState.Unknown;
            }
            return installedFeature.Value.PackageState;
        }

        /// <summary>
        /// Gives the dictionary keys that start selected for each node kind. Unknown, or any value
        /// not listed, throws.
        /// </summary>
        private static List<string> GetOptionalFeatures(RimNodeTypeEnum rimNodeType)
        {
            switch (rimNodeType)
            {
                case RimNodeTypeEnum.CompleteNode:
                    return new List<string> {"Engine", "Proxy", "Scheduler"};
                case RimNodeTypeEnum.SchedulerNode:
                    return new List<string> {"Engine", "Scheduler"};
                case RimNodeTypeEnum.EngineNode:
                    return new List<string> {"Engine"};
                case RimNodeTypeEnum.ProxyNode:
                    return new List<string> {"Proxy"};
                case RimNodeTypeEnum.ProxyAndEngineNode:
                    return new List<string> {"Proxy", "Engine"};
                default:
                    throw new ArgumentOutOfRangeException("rimNodeType");
            }
        }
    }
}
