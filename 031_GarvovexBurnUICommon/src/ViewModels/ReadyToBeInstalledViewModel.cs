/*
 * Drives the page shown before installation by mirroring options from a ReadyToInstallUiConfig
 * into bindable properties. The option setters write user changes straight back into that
 * configuration. Because of this write-through, Configuration must be set before any checkbox
 * property is assigned. The master extension-bundle checkbox swaps the Apply and Next buttons,
 * broadcasts the change through MessageHelper and forces both sub-bundle checkboxes to its own
 * value. Initialization keeps the saved sub-bundle choices, triggers the master setter, and then
 * restores those choices.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.Composition;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
// ReSharper disable ExplicitCallerInfoArgument

namespace Garvovex.Burn.UI.Common.ViewModels
{
    /// <summary>
    /// MEF resolves this view model by the contract name "ReadyToBeInstalledViewModel".
    /// </summary>
    [Export("ReadyToBeInstalledViewModel")]
    public class ReadyToBeInstalledViewModel : ButtonViewModel
    {
        [ImportingConstructor]
        public ReadyToBeInstalledViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
        }

        public String ReadyToBeInstalledViewTitleText
        {
            get { return Get(() => ReadyToBeInstalledViewTitleText); }            
            set { Set(() => ReadyToBeInstalledViewTitleText, value); }
        }
        
        public String CreateDesktopShortcutsText
        {
            get { return Get(() => CreateDesktopShortcutsText); }
            set { Set(() => CreateDesktopShortcutsText, value); }
        }
        
        public String StartServicesWhenInstallationHasCompletedText
        {
            get { return Get(() => StartServicesWhenInstallationHasCompletedText); }
            set { Set(() => StartServicesWhenInstallationHasCompletedText, value); }
        }
 
        public String CreateDesktopShortcutsHelpText
        {
            get { return Get(() => CreateDesktopShortcutsHelpText); }
            set { Set(() => CreateDesktopShortcutsHelpText, value); }
        }

        public String StartServicesWhenInstallationHasCompletedHelpText
        {
            get { return Get(() => StartServicesWhenInstallationHasCompletedHelpText); }
            set { Set(() => StartServicesWhenInstallationHasCompletedHelpText, value); }
        }
        
        public String InstallExtensionBundlesTitleText
        {
            get { return Get(() => InstallExtensionBundlesTitleText); }
            set { Set(() => InstallExtensionBundlesTitleText, value); }
        }

        public String InstallExtensionBundlesCheckBoxText
        {
            get { return Get(() => InstallExtensionBundlesCheckBoxText); }
            set { Set(() => InstallExtensionBundlesCheckBoxText, value); }
        }

        public String InstallExtensionBundlesHelpText
        {
            get { return Get(() => InstallExtensionBundlesHelpText); }
            set { Set(() => InstallExtensionBundlesHelpText, value); }
        }

        public String InstallDashboardBundleCheckBoxText
        {
            get { return Get(() => InstallDashboardBundleCheckBoxText); }
            set { Set(() => InstallDashboardBundleCheckBoxText, value); }
        }

        public String InstallVisualizationBundleCheckBoxText
        {
            get { return Get(() => InstallVisualizationBundleCheckBoxText); }
            set { Set(() => InstallVisualizationBundleCheckBoxText, value); }
        }

        /// <summary>
        /// This is null unless the configuration passed in is a ReadyToInstallUiConfig, and the
        /// write-through setters below dereference it without a check.
        /// </summary>
        public ReadyToInstallUiConfig Configuration { get { return _configuration as ReadyToInstallUiConfig; } }

        public bool CreateDesktopShortcuts
        {
            get { return Get(() => CreateDesktopShortcuts); }
            set
            {
                // The configuration is updated before the bindable value, so the saved choice
                // follows every assignment, including those made during initialization.
                Configuration.CreateDesktopShortcuts = value;
                Set(() => CreateDesktopShortcuts, value);                
            }
        }

        public bool StartServicesWhenInstallationHasCompleted
        {
            get { return Get(() => StartServicesWhenInstallationHasCompleted); }
            set
            {
                Configuration.StartServicesWhenInstallationHasCompleted = value;
                Set(() => StartServicesWhenInstallationHasCompleted, value);
            }
        }

        public Boolean IsVisible
        {
            get { return Get(() => IsVisible); }
            set { Set(() => IsVisible, value); }
        }

        public Boolean IsCreateDesktopIconsVisible
        {
            get { return Get(() => IsCreateDesktopIconsVisible); }
            set { Set(() => IsCreateDesktopIconsVisible, value); }
        }

        public Boolean IsInstallExtensionBundlesVisible
        {
            get { return Get(() => IsInstallExtensionBundlesVisible); }
            set { Set(() => IsInstallExtensionBundlesVisible, value); }
        }

        public Boolean IsInstallExtensionBundlesGridVisible
        {
            get { return Get(() => IsInstallExtensionBundlesGridVisible); }
            set { Set(() => IsInstallExtensionBundlesGridVisible, value); }
        }

        public Boolean IsInstallDashboardBundleVisible
        {
            get { return Get(() => IsInstallDashboardBundleVisible); }
            set { Set(() => IsInstallDashboardBundleVisible, value); }
        }

        public Boolean IsInstallVisualizationBundleVisible
        {
            get { return Get(() => IsInstallVisualizationBundleVisible); }
            set { Set(() => IsInstallVisualizationBundleVisible, value); }
        }

        public bool IsInstallDashboardBundleEnabled
        {
            get { return Get(() => IsInstallDashboardBundleEnabled); }
            set { Set(() => IsInstallDashboardBundleEnabled, value); }
        }

        public bool IsInstallVisualizationBundleEnabled
        {
            get { return Get(() => IsInstallVisualizationBundleEnabled); }
            set { Set(() => IsInstallVisualizationBundleEnabled, value); }
        }

        public Boolean InstallExtensionBundlesChecked
        {
            get { return Get(() => InstallExtensionBundlesChecked); }
            set
            {
                // The value is stored first so that the getter read in the condition below sees
                // the new state.
                Set(() => InstallExtensionBundlesChecked, value);
                Configuration.InstallExtensionBundles = value;

                // When checked, Next is shown and Apply hidden; when unchecked, the reverse. The
                // same ButtonConfig object is modified and then re-broadcast in both branches.
                if (InstallExtensionBundlesChecked)
                {
                    Configuration.ButtonConfig.Apply = VisibilityEnum.Hide;
                    Configuration.ButtonConfig.Next = VisibilityEnum.Show;
                    MessageHelper.RaiseButtonConfigChanged(Configuration.ButtonConfig);
                    // Toggling the master overwrites any individual sub-bundle choices, setting
                    // both sub-bundles to the master's new value.
                    InstallDashboardBundleChecked = true;
                    InstallVisualizationBundleChecked = true;
                }

                else
                {
                    Configuration.ButtonConfig.Next = VisibilityEnum.Hide;
                    Configuration.ButtonConfig.Apply = VisibilityEnum.Show;
                    MessageHelper.RaiseButtonConfigChanged(Configuration.ButtonConfig);
                    InstallDashboardBundleChecked = false;
                    InstallVisualizationBundleChecked = false;
                }
            }
        }

        /// <summary>
        /// The sub-bundle setters only write their own flag; they change neither the master
        /// checkbox nor the buttons, so unchecking both sub-bundles leaves Next shown.
        /// </summary>
        public bool InstallDashboardBundleChecked
        {
            get { return Get(() => InstallDashboardBundleChecked); }
            set
            {
                Set(() => InstallDashboardBundleChecked, value);
                Configuration.InstallDashboardBundle = value;
            }
        }

        public bool InstallVisualizationBundleChecked
        {
            get { return Get(() => InstallVisualizationBundleChecked); }
            set
            {
                Set(() => InstallVisualizationBundleChecked, value);
                Configuration.InstallVisualizationBundle = value;
            }
        }

        /// <summary>
        /// The base stores the configuration first. If it is not a ReadyToInstallUiConfig, the
        /// method returns and every property keeps its default.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            if (Configuration == null)
                return;

            IsVisible = Configuration.ServicesIsVisible;
            IsCreateDesktopIconsVisible = Configuration.CreateDesktopShortcutsIsVisible;
            // These assignments go through write-through setters, so they write the same values
            // back into the configuration they were read from.
            CreateDesktopShortcuts = Configuration.CreateDesktopShortcuts;
            StartServicesWhenInstallationHasCompleted = Configuration.StartServicesWhenInstallationHasCompleted;
           
            InitializeTextLabels();
            InitializeInstallExtensionBundles();
        }

        private void InitializeTextLabels()
        {
            // A null or empty InstalledVersion selects the install title; any other value selects
            // the upgrade title.
            ReadyToBeInstalledViewTitleText = String.IsNullOrEmpty(Configuration.ProductConfig.InstalledVersion)
                ? ResourceHandler.GetStringResource("READY_TO_BE_INSTALLED_VIEW_TITLE_TEXT")
                : ResourceHandler.GetStringResource("READY_TO_UPGRADE_VIEW_TITLE_TEXT");

            CreateDesktopShortcutsText = ResourceHandler.GetStringResource("READY_TO_BE_INSTALLED_VIEW_CREATE_DESKTOP_SHORTCUTS_TEXT");
            // The PRODUCT_NAME string is passed as argument 0 to String.Format on the resource
            // text. The help text below is built the same way.
            StartServicesWhenInstallationHasCompletedText = String.Format(ResourceHandler.GetStringResource("READY_TO_BE_INSTALLED_VIEW_START_SERVICES_TEXT"), ResourceHandler.GetStringResource("PRODUCT_NAME"));

            CreateDesktopShortcutsHelpText = ResourceHandler.GetStringResource("READY_TO_BE_INSTALLED_VIEW_CREATE_DESKTOP_SHORTCUTS_HELP_TEXT");
            StartServicesWhenInstallationHasCompletedHelpText = String.Format(ResourceHandler.GetStringResource("READY_TO_BE_INSTALLED_VIEW_START_SERVICES_HELP_TEXT"), ResourceHandler.GetStringResource("PRODUCT_NAME"));    
        }

        private void InitializeInstallExtensionBundles()
        {
            IsInstallExtensionBundlesGridVisible = true;
            if (!IsInstallExtensionBundlesGridVisible) return;

            InstallExtensionBundlesTitleText = ResourceHandler.GetStringResource("INSTALL_EXTENSION_BUNDLES_TITLE_TEXT");
            InstallExtensionBundlesCheckBoxText = ResourceHandler.GetStringResource("INSTALL_EXTENSION_BUNDLES_TEXT");
            InstallExtensionBundlesHelpText = ResourceHandler.GetStringResource("INSTALL_EXTENSION_BUNDLES_HELP_TEXT");
            // Visibility and text are set independently of the checked state, so a hidden checkbox
            // still carries and applies its configured value.
            IsInstallExtensionBundlesVisible = Configuration.InstallExtensionBundlesIsVisible;
            // Triggers the master setter, which overwrites InstallDashboardBundle and
            // InstallVisualizationBundle in the configuration, so the saved values are kept first.
            // With neither bundle saved (the defaults of a first install) both follow the master.
            var hasSavedBundle = Configuration.InstallDashboardBundle || Configuration.InstallVisualizationBundle;
            // Example: with InstallExtensionBundles true, Dashboard true and Visualization false,
            // the saved values are true and false. The master setter then sets both to true, and
            // the assignment at the end restores Visualization to false. With both false, both
            // saved values take the master's value.
            var savedDashboardBundle = hasSavedBundle ? Configuration.InstallDashboardBundle : Configuration.InstallExtensionBundles;
            var savedVisualizationBundle = hasSavedBundle ? Configuration.InstallVisualizationBundle : Configuration.InstallExtensionBundles;
            // Besides resetting the sub-bundles, this broadcasts a button configuration during
            // initialization, so the Apply and Next buttons match the stored master flag.
            InstallExtensionBundlesChecked = Configuration.InstallExtensionBundles;

            InstallDashboardBundleCheckBoxText = ResourceHandler.GetStringResource("INSTALL_DASHBOARD_BUNDLE_TEXT");
            IsInstallDashboardBundleVisible = Configuration.InstallDashboardBundleIsVisible;
            // Enabled only affects whether the user can change the box; the checked value is
            // restored either way.
            IsInstallDashboardBundleEnabled = Configuration.InstallDashboardBundleIsEnabled;
            // Uses the value kept before the master setter ran, i.e. the one originally configured.
            InstallDashboardBundleChecked = savedDashboardBundle;

            InstallVisualizationBundleCheckBoxText = ResourceHandler.GetStringResource("INSTALL_VISUALIZATION_BUNDLE_TEXT");
            IsInstallVisualizationBundleVisible = Configuration.InstallVisualizationBundleIsVisible;
            IsInstallVisualizationBundleEnabled = Configuration.InstallVisualizationBundleIsEnabled;
            // This restores the kept visualization choice, which also writes it back into the
            // configuration through the setter.
            InstallVisualizationBundleChecked = savedVisualizationBundle;
        }
    }
}
