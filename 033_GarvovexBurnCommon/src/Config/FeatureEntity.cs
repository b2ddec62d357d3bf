/*
 * Pairs a feature key with the Burn request state for that feature.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Config
{
    public class FeatureEntity
    {
        public string FeatureKey { get; set; }
        public RequestState State { get; set; }
    }
}
