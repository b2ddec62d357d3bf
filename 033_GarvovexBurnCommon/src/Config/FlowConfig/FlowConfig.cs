/*
 * Builds the per-screen settings that drive the installer's view navigation. Each class implements
 * IViewConfig by keeping the InitFlowConfig passed in and filling a ViewDisplayerArgs with a
 * target view from NavigationEnum, a window animation type, a screen-specific UI config and a
 * ButtonConfig. The ButtonConfig decides which of the Apply, Back, Next, Cancel and Finish buttons
 * are shown. All the work happens in the constructors, so each instance is complete as soon as it
 * is built. Most screens fix their button layout here, while LicenseFlowConfig takes it from its
 * caller.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Sense.ConfigDepricated;

namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class FailureFlowConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }

        public FailureFlowConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig, ProgressResults progressResults)
        {
            InitFlowConfig = initFlowConfig;

            // Finish is the only visible button, so the failure screen offers neither Back nor
            // Cancel, and Apply text is cleared.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.InstallFailureView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,

                Configuration = new FailureUiConfig(productConfig, existingSetup, progressResults)
                {
                    ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Hidden, ApplyText = string.Empty, Next = VisibilityEnum.Hidden, Finish = VisibilityEnum.Visible, Back = VisibilityEnum.Hidden, Cancel = VisibilityEnum.Hidden }
                }
            };
        }
    }

    public class BrowseDialogConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }

        public BrowseDialogConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            InitFlowConfig = initFlowConfig;

            // The browse screen starts from a new DestinationEntity with only default values
            // rather than a stored destination.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.InstallLocationView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,

                Configuration = new BrowseUiConfig(new DestinationEntity { }, productConfig, existingSetup)
                {
                    // Next, Back and Cancel are visible; Apply and Finish are hidden.
                    ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Hidden, ApplyText = string.Empty, Next = VisibilityEnum.Visible, Finish = VisibilityEnum.Hidden, Back = VisibilityEnum.Visible, Cancel = VisibilityEnum.Visible }
                }
            };
        }
    }

    public class MaintenanceTypeFlowConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }

        public MaintenanceTypeFlowConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            InitFlowConfig = initFlowConfig;

            // The screen's own Modify and Repair options are made visible, while Next and Back
            // stay hidden and Cancel is the only visible button.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.MaintenanceTypeView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,

                Configuration = new MaintenanceTypeUIConfiguration(productConfig, existingSetup)
                {
                    ModifyVisibility = VisibilityEnum.Visible,
                    RepairVisibility = VisibilityEnum.Visible,
                    ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Hidden, ApplyText = string.Empty, Back = VisibilityEnum.Hidden, Cancel = VisibilityEnum.Visible, Finish = VisibilityEnum.Hidden, Next = VisibilityEnum.Hidden }
                }
            };
        }
    }

    public class PrerequisiteFlowConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }

        public PrerequisiteFlowConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            InitFlowConfig = initFlowConfig;

            // Next and Cancel are visible and Back is hidden, so this screen cannot step back.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.PrerequisiteView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,

                Configuration = new PrerequisiteUiConfig(productConfig, existingSetup)
                {
                    ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Hidden, ApplyText = string.Empty, Back = VisibilityEnum.Hidden, Cancel = VisibilityEnum.Visible, Finish = VisibilityEnum.Hidden, Next = VisibilityEnum.Visible }
                }
            };
        }
    }

    public class ProgressFlowConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }

        public ProgressFlowConfig(ProductConfig productConfig, InitFlowConfig initFlowConfig, ProgressResults progressResults)
        {
            InitFlowConfig = initFlowConfig;

            // This screen uses Minimum animation where the others use Full, and unlike most
            // screens it is built without an ExistingSetupEntity.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.InstallProgressView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Minimum,
                Configuration = new ProgressUiConfig(productConfig, progressResults)
            };
            // The buttons are set through the Configuration property after the args exist; all
            // five are hidden, so the progress screen offers no button at all.
            ViewDisplayerArgs.Configuration.ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Hidden, ApplyText = string.Empty, Back = VisibilityEnum.Hidden, Cancel = VisibilityEnum.Hidden, Finish = VisibilityEnum.Hidden, Next = VisibilityEnum.Hidden };
        }
    }

    public class ReadyToRepairFlowConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }

        public ReadyToRepairFlowConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            InitFlowConfig = initFlowConfig;

            // The repair screen targets the general information view. ApplyText is not set here,
            // so it keeps whatever default ButtonConfig gives it, unlike the screens that clear it
            // to empty.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.GeneralInformationView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,

                Configuration = new GeneralInfoUiConfig(productConfig, existingSetup)
                {
                    ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Visible, Back = VisibilityEnum.Visible, Cancel = VisibilityEnum.Visible, Finish = VisibilityEnum.Hidden, Next = VisibilityEnum.Hidden }
                }
            };
        }
    }

    public class ReadyToUninstallFlowConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }
        public ProgressResults ProgressResults { get; set; }

        public ReadyToUninstallFlowConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig, ProgressResults progressResults)
        {
            InitFlowConfig = initFlowConfig;

            // The progress results are passed only to the UI config.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.ReadyToUninstallView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,

                Configuration = new ReadyToUninstallUiConfig(productConfig, existingSetup, progressResults)
                {
                    ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Visible, ApplyText = string.Empty, Back = VisibilityEnum.Visible, Cancel = VisibilityEnum.Visible, Finish = VisibilityEnum.Hidden, Next = VisibilityEnum.Hidden }
                }
            };
        }
    }

    /// <summary>
    /// TSuccessUiConfig must derive from SuccessUiConfig&lt;TProgressResults&gt;, so the UI config
    /// the caller supplies uses the same results type as the ProgressResults property.
    /// </summary>
    public class SuccessFlowConfig<TSuccessUiConfig, TProgressResults> : IViewConfig where TSuccessUiConfig : SuccessUiConfig<TProgressResults> where TProgressResults : ProgressResults
    {
        public InitFlowConfig InitFlowConfig { get; set; }

        public TProgressResults ProgressResults { get; set; }
        public SummaryTexts SummaryTexts { get; set; }

        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }

        /// <summary>
        /// Neither flag is set by the constructor, so both start false.
        /// </summary>
        public bool ProductRetrieveServiceInformation { get; set; }
        public bool ProductRetrievesCleanupInformation { get; set; }

        public SuccessFlowConfig(TSuccessUiConfig configuration, InitFlowConfig initFlowConfig, TProgressResults progressResults, SummaryTexts summaryTexts)
        {
            SummaryTexts = summaryTexts;
            InitFlowConfig = initFlowConfig;
            ProgressResults = progressResults;

            // The explicit cast to IUiConfig is checked at run time, and a configuration that does
            // not implement the interface throws InvalidCastException here.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.SuccessView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,
                Configuration = (IUiConfig)configuration
            };

            // Finish is the only visible button on the success screen.
            ViewDisplayerArgs.Configuration.ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Hidden, ApplyText = string.Empty, Back = VisibilityEnum.Hidden, Cancel = VisibilityEnum.Hidden, Finish = VisibilityEnum.Visible, Next = VisibilityEnum.Hidden };
            // The generic constraint makes configuration a class instance, so this assignment is
            // also seen through ViewDisplayerArgs.Configuration, even though it comes after the
            // args were built.
            configuration.SummaryTexts = summaryTexts;
        }
    }

    public class LicenseFlowConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }

        public LicenseFlowConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig, string licenseAgreementPath, ButtonConfig buttonConfig)
        {
            InitFlowConfig = initFlowConfig;

            // The caller's ButtonConfig is used as given, so the license screen's buttons depend
            // entirely on what is passed in.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.LicenseAgreementView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,

                Configuration = new LicenseAgreementUiConfig(productConfig, existingSetup)
                {
                    LicenseAgreementPath = licenseAgreementPath,
                    ButtonConfig = buttonConfig
                }
            };
        }
    }

    public class ReadyToInstallFlowConfig : IViewConfig
    {
        public ReadyToInstallFlowConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            InitFlowConfig = initFlowConfig;

            // null is passed as the UI config's second constructor argument. Desktop shortcuts
            // default to on, and the services option is shown for every product except
            // ProductEnum.Desktop. productConfig must be non-null because Product is read from it.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.ReadyToBeInstalledView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,

                Configuration = new ReadyToInstallUiConfig(productConfig, null, existingSetup)
                {
                    ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Visible, Back = VisibilityEnum.Visible, Cancel = VisibilityEnum.Visible, Finish = VisibilityEnum.Hidden, Next = VisibilityEnum.Hidden },
                    CreateDesktopShortcuts = true,
                    ServicesIsVisible = !productConfig.Product.Equals(ProductEnum.Desktop)
                }
            };
        }

        public InitFlowConfig InitFlowConfig { get; set; }
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
    }

    public class WelcomeFlowConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }

        public WelcomeFlowConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, InitFlowConfig initFlowConfig)
        {
            InitFlowConfig = initFlowConfig;

            // Cancel is the only visible button, and false is passed as the first argument of
            // WelcomeUiConfig.
            ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig>
            {
                NavigationEnum = NavigationEnum.WelcomeView,
                WindowAnimationTypeEnum = WindowAnimationTypeEnum.Full,

                Configuration = new WelcomeUiConfig(false, productConfig, existingSetup)
                {
                    ButtonConfig = new ButtonConfig { Apply = VisibilityEnum.Hidden, ApplyText = string.Empty, Back = VisibilityEnum.Hidden, Cancel = VisibilityEnum.Visible, Finish = VisibilityEnum.Hidden, Next = VisibilityEnum.Hidden }
                }
            };
        }
    }
}
