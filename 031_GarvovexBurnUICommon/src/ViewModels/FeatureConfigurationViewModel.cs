/*
 * Holds the bindable state of one entry in the feature list: key, name, description, whether it is
 * chosen, whether it can be changed, and the key of the feature it depends on. All properties go
 * through the base class's Get and Set helpers, and the class has no logic of its own.
 */
namespace Garvovex.Burn.UI.Common.ViewModels
{
    using Garvovex.Burn.Common.Interfaces;

    public class FeatureConfigurationViewModel : ButtonViewModel
    {
        public FeatureConfigurationViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
        }

        public string FeatureKey
        {
            get { return Get(() => FeatureKey); }
            set { Set(() => FeatureKey, value); }
        }

        public string FeatureName
        {
            get { return Get(() => FeatureName); }
            set { Set(() => FeatureName, value); }
        }

        public string FeatureDescription
        {
            get { return Get(() => FeatureDescription); }
            set { Set(() => FeatureDescription, value); }
        }

        public bool Selected
        {
            get { return Get(() => Selected); }
            set { Set(() => Selected, value); }
        }

        public bool IsEnabled
        {
            get { return Get(() => IsEnabled); }
            set { Set(() => IsEnabled, value); }
        }

        /// <summary>
        /// Key of another item in the same list; FeatureSelectionViewModel sets IsEnabled from that
        /// item's Selected and skips this item when the key is null or empty.
        /// </summary>
        public string EnabledDependency
        {
            get { return Get(() => EnabledDependency); }
            set { Set(() => EnabledDependency, value); }
        }

        public bool ToolTip
        {
            get { return Get(() => ToolTip); }
            set { Set(() => ToolTip, value); }
        }
    }
}
