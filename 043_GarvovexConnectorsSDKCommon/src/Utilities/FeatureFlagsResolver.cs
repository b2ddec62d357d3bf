using System.Configuration;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SDK.Common.Utilities
{
    /// <summary>Feature flags: the program's appSettings value of the flag's name, "true" or "false".</summary>
    public static class FeatureFlagsResolver
    {
        /// <summary>Whether the flag is on for the call; null when it is not set.</summary>
        public static bool? HasFeatureFlag(EngineCallContext engineCallContext, string featureFlag)
        {
            return bool.TryParse(ConfigurationManager.AppSettings[featureFlag], out var value) ? value : (bool?)null;
        }
    }
}
