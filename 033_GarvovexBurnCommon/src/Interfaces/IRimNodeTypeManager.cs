/*
 * Detects a RimNodeTypeEnum and maps one to a list of FeatureConfiguration.
 */
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IRimNodeTypeManager
    {
        List<FeatureConfiguration> MapRimNodeTypeToFeatureConfigurationList(RimNodeTypeEnum rimNodeType, IDictionary<string, IFeatureSet> featureDictionary);
        /// <summary>
        /// One detection overload reads feature sets keyed by name; the other reads Burn related
        /// operations keyed by string.
        /// </summary>
        RimNodeTypeEnum DetectRimNodeType(IDictionary<string, IFeatureSet> featureDictionary);
        RimNodeTypeEnum DetectRimNodeType(Dictionary<string, RelatedOperation> relatedOperations);
    }
}
