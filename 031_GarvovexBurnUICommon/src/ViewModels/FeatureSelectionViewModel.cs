/*
 * Builds one FeatureConfigurationViewModel per configured feature and keeps dependent features in
 * step with the features they depend on. InitializeViewModel creates the items, subscribes to each
 * one's PropertyChanged and applies the dependency rules once. After that, a change to any item's
 * Selected runs the rules again. Each item's EnabledDependency names another item's FeatureKey: a
 * dependent is enabled only while that item is selected. NavigateActivityFinished detaches the
 * handlers and copies the choices back into the configuration by key.
 */
namespace Garvovex.Burn.UI.Common.ViewModels
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using Garvovex.Burn.Common.Config;
    using Garvovex.Burn.Common.Interfaces;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using System.Linq;
    using System;

    [Export("FeatureSelectionViewModel")]
    public class FeatureSelectionViewModel : ButtonViewModel
    {
        /// <summary>
        /// Null unless the view was initialized with a FeatureUIConfiguration; the methods below
        /// read it without a check, so they need that type.
        /// </summary>
        public FeatureUIConfiguration Configuration => _configuration as FeatureUIConfiguration;

        public ObservableCollection<FeatureConfigurationViewModel> Features {
            get { return Get(() => Features); }
            set { Set(() => Features, value); }
        }

        public string FeatureControlDescription {
            get { return Get(() => FeatureControlDescription); }
            set { Set(() => FeatureControlDescription, value); }
        }

        public string FeatureViewTitleText {
            get { return Get(() => FeatureViewTitleText); }
            set { Set(() => FeatureViewTitleText, value); }
        }

        /// <summary>
        /// Only Install and Modify have text, so any other pending action, such as Repair or
        /// Uninstall, yields an empty string.
        /// </summary>
        private string GetInstallLocationViewFeatureText()
        {
            switch (Configuration.ProductConfig.PendingLaunchAction)
            {
                case LaunchAction.Install:
                    return ResourceHandler.GetStringResource("FEATURE_CONTROL_DESCRIPTION_INSTALL_TEXT");
                case LaunchAction.Modify:
                    return ResourceHandler.GetStringResource("FEATURE_CONTROL_DESCRIPTION_MODIFY_TEXT");
            }
            return "";
        }

        [ImportingConstructor]
        public FeatureSelectionViewModel(IFlowTools flowTools,IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            Features = new ObservableCollection<FeatureConfigurationViewModel>();
        }

        [Import("FeatureSelectionViewModel")]
        public FeatureSelectionViewModel FeatureViewModel {
            get { return Get(() => FeatureViewModel); }
            set { Set(() => FeatureViewModel, value); }
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);
            FeatureControlDescription = GetInstallLocationViewFeatureText();
            foreach (var featureConfiguration in Configuration.Features)
            {
                var vm = CreateViewModel(featureConfiguration);
                Features.Add(vm);
                // The handler is attached after the item is filled in, so the initial Selected
                // values from CreateViewModel do not trigger the rules.
                vm.PropertyChanged += VmPropertyChanged;
            }

            // Every item starts enabled, so this pass disables dependents whose parent starts
            // unselected. Its result is ignored and no unselecting follows, so a dependent loaded
            // as selected under an unselected parent stays selected but disabled.
            UpdateEnabledFeatures();

            FeatureViewTitleText = ResourceHandler.GetStringResource("FEATURE_VIEW_TITLE_TEXT");
        }

        /// <summary>
        /// Only Selected changes count, and unselecting dependents happens only when some
        /// dependent's IsEnabled actually flipped.
        /// </summary>
        private void VmPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Selected")
            {
                var vm = sender as FeatureConfigurationViewModel;
                if (vm != null)
                {
                    var update = UpdateEnabledFeatures();
                    if (update)
                    {
                        UpdatedSelectedFeatures();
                    }
                }
            }
        }

        /// <summary>
        /// Only clears Selected on selected dependents whose parent is unselected and never selects
        /// anything. Example: A is unselected and B, which depends on A, is selected, so B becomes
        /// unselected. If Set raises PropertyChanged for that, VmPropertyChanged runs for B and the
        /// rules reach the items that depend on B.
        /// </summary>
        private void UpdatedSelectedFeatures()
        {
            foreach (var vm in Features)
            {
                if (string.IsNullOrEmpty(vm.EnabledDependency))
                {
                    continue;
                }

                // If two items share a key, FirstOrDefault makes the first one in the list the
                // parent.
                var parent = Features.FirstOrDefault(x => x.FeatureKey == vm.EnabledDependency);
                if (parent != null)
                {
                    if (vm.Selected != parent.Selected && vm.Selected)
                    {
                        vm.Selected = parent.Selected;
                    }
                }
                else
	            {
		             Logger.AppendToLog(String.Format("The feature key ({0}) defined in the EnabledDependency in feature {1} could be found.", vm.EnabledDependency, vm.FeatureName));
	            }
            }
        }

        /// <summary>
        /// Sets each dependent's IsEnabled to its parent's Selected and reports whether any of them
        /// changed. A dependency key with no matching item is only logged, and that item's
        /// IsEnabled stays as it was.
        /// </summary>
        private bool UpdateEnabledFeatures()
        {
            bool somethingChanged = false;

            foreach (var vm in Features)
            {
                if (string.IsNullOrEmpty(vm.EnabledDependency))
                {
                    continue;
                }

                var parent = Features.FirstOrDefault(x => x.FeatureKey == vm.EnabledDependency);
                if (parent != null)
                {
                    var oldValue = vm.IsEnabled;
                    vm.IsEnabled = parent.Selected;
                    if (vm.IsEnabled != oldValue)
                    {
                        somethingChanged = true;
                    }
                }
                else
                {
                    Logger.AppendToLog(String.Format("The feature key ({0}) defined in the EnabledDependency in feature {1} could be found.", vm.EnabledDependency, vm.FeatureName));
                 }
            }

            return somethingChanged;
        }

        /// <summary>
        /// Items whose key has no match in the configuration are skipped.
        /// </summary>
        public override void NavigateActivityFinished()
        {
            foreach (var feature in Features)
            {
                feature.PropertyChanged -= VmPropertyChanged;

                var source = Configuration.Features.FirstOrDefault(x => x.FeatureKey == feature.FeatureKey);
                if (source != null)
                {
                    source.Selected = feature.Selected;
                }
            }
        }

        private FeatureConfigurationViewModel CreateViewModel(FeatureConfiguration featureConfiguration)
        {
            // IsEnabled starts true for every item; UpdateEnabledFeatures corrects it for
            // dependents once the whole list exists.
            return new FeatureConfigurationViewModel(FlowTools, MessageHelper)
            {
                FeatureKey = featureConfiguration.FeatureKey,
                FeatureName = featureConfiguration.FeatureName,
                FeatureDescription = featureConfiguration.FeatureDescription,
                Selected = featureConfiguration.Selected,
                IsEnabled = true,
                EnabledDependency = featureConfiguration.EnabledCondition,
                ToolTip = featureConfiguration.Tooltip
            };
        }
    }
}
