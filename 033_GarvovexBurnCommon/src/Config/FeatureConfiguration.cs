namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// A selectable installer feature as it is shown in the UI.
    /// </summary>
    public class FeatureConfiguration
    {
        /// <summary>
        /// Returns the Feature Key.
        /// </summary>
        public string FeatureKey { get; set; }

        /// <summary>
        /// Returns a descriptive feature name
        /// </summary>
        public string FeatureName { get; set; }

        /// <summary>
        /// Returns a description of the feature.
        /// </summary>
        public string FeatureDescription { get; set; }

        /// <summary>
        /// True if the feature should be selected.
        /// </summary>
        public bool Selected { get; set; }

        public bool Tooltip { get; set; }

        /// <summary>
        /// Condition that decides whether the feature is enabled.
        /// </summary>
        public string EnabledCondition { get; set; }
    }
}
