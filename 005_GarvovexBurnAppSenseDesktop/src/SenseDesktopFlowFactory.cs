/*
 * Builds the Sense Desktop setup wizard: it reads MSI properties and a registry value, creates a
 * config, a view displayer and a view flow for each screen, and wires them into two top-level
 * flows, one for install and one for maintenance. Both top-level flows receive the same init
 * config, init flow and apply-complete flow, and one ProgressResults object is shared across the
 * configs. Several screen flow instances appear in both navigation tables. Each table maps a
 * screen flow to a handler that takes a ButtonEnum and returns a FlowEvaluationResult.
 */
using System;
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config.Root;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Config.Bundle;
using Garvovex.Burn.Common.Sense.Config.Dialog;
using Garvovex.Burn.Common.Sense.Config.Flow;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Flow.Common;
using Garvovex.Burn.Flow.Common.ActionFlows;
using Garvovex.Burn.Flow.Common.ViewFlows;
using Garvovex.Burn.Flow.Sense.Desktop;
using Garvovex.Burn.Flow.Sense.Desktop.ViewFlows;

namespace Garvovex.Burn.App.Sense.Desktop
{
  /// <summary>
  /// The constructor only stores its collaborators, and every flow object is created inside
  /// InitializeFlows, so each call yields a new set of configs and flows.
  /// </summary>
  public class SenseDesktopFlowFactory
  {
    /// <summary>
    /// Set once in the constructor and reused by every InitializeFlows call; _productConfig and
    /// _existingSetup are handed to most of the configs built there.
    /// </summary>
    private readonly IFlowTools _flowTools;
    private readonly ProductConfig _productConfig;
    private readonly ExistingSetupEntity _existingSetup;
    private readonly IPrerequisiteFlowHelper _prerequisiteFlowHelper;

    public SenseDesktopFlowFactory(IFlowTools flowTools, ProductConfig productConfig, ExistingSetupEntity existingSetup, IPrerequisiteFlowHelper prerequisiteFlowHelper)
    {
      _flowTools = flowTools;
      _productConfig = productConfig;
      _existingSetup = existingSetup;
      _prerequisiteFlowHelper = prerequisiteFlowHelper;
    }

    /// <summary>
    /// Builds all configs first, then the displayers that read each config's ViewDisplayerArgs,
    /// then the screen flows, and last the two top-level flows and their tables; each step consumes
    /// objects from the one before. DASHBOARD and VISUALIZATION become true only when the property
    /// equals "1" with case ignored, so "0" or an empty string gives false. The shortcut setting is
    /// read from the current user's registry hive, with "1" as the third argument.
    /// </summary>
    public InitializeDesktopFlowsResponse InitializeFlows(DesktopCommandLineArguments commandLineArguments)
    {
      // msi properties
      var msiProperties = new DesktopMsiProperties(
        _flowTools.PropertyHandler.GetStringProperty("INSTALLDIR"),
        _flowTools.PropertyHandler.GetStringProperty("STORAGEPATH"),
        _flowTools.PropertyHandler.GetStringProperty("DASHBOARD").Equals("1", StringComparison.InvariantCultureIgnoreCase),
        _flowTools.PropertyHandler.GetStringProperty("VISUALIZATION").Equals("1", StringComparison.InvariantCultureIgnoreCase),
        _flowTools.SystemDependencyManager.GetRegistryKey<string>(@"HKEY_CURRENT_USER\Software\Garvovex", "SenseDesktop_SHORTCUTS", "1"));

      // This one ProgressResults instance goes to the success UI config and to the progress,
      // success, failure and uninstall configs, so all of them refer to the same results object.
      var progressResults = new ProgressResults();

      // ready-init flow config
      var initConfig = new DesktopInitFlowConfig(commandLineArguments, msiProperties, _productConfig);

      // success ui config
      var successConfig = new SuccessUiConfig<ProgressResults>(_productConfig, _existingSetup, progressResults, new SummaryTexts());

      // flow configs
      var prerequisiteFlowConfig = new PrerequisiteFlowConfig(_productConfig, _existingSetup, initConfig);
      var welcomeFlowConfig = new WelcomeFlowConfig(_productConfig, _existingSetup, initConfig);

      // The main license screen shows Apply and Finish with an empty Apply text and hides Next,
      // Back and Cancel, whereas the extension bundle license below shows Next and Finish, hides
      // Apply and sets its text to "INSTALL". The file path is plain string concatenation, so
      // BundleTempDirectory must already end in a separator.
      var licenseFlowConfig = new LicenseFlowConfig(
        _productConfig,
        _existingSetup,
        initConfig,
        _flowTools.BootstrapperApp.BundleTempDirectory + FileConstants.LICENSE_AGREEMENT_FILENAME,
        new ButtonConfig { Apply = VisibilityEnum.Show, ApplyText = String.Empty, Back = VisibilityEnum.Hide, Cancel = VisibilityEnum.Hide, Finish = VisibilityEnum.Show, Next = VisibilityEnum.Hide });

      // The install-directory and storage-directory screens get separate BrowseDialogConfig
      // objects built from the same arguments, so the two screens do not share a config object.
      var installDesktopLocationConfig = new BrowseDialogConfig(_productConfig, _existingSetup, initConfig);
      var desktopStorageLocationConfig = new BrowseDialogConfig(_productConfig, _existingSetup, initConfig);

      var readyToInstallDesktopFlowConfig = new ReadyToInstallDesktopDialogConfig(_productConfig, _existingSetup, initConfig);

      var extensionBundleLicenseFlowConfig = new LicenseFlowConfig(
        _productConfig,
        _existingSetup,
        initConfig,
        _flowTools.BootstrapperApp.BundleTempDirectory + FileConstants.EXTENSION_BUNDLE_LICENSE_AGREEMENT_FILENAME,
        new ButtonConfig { Apply = VisibilityEnum.Hide, ApplyText = "INSTALL", Back = VisibilityEnum.Hide, Cancel = VisibilityEnum.Hide, Finish = VisibilityEnum.Show, Next = VisibilityEnum.Show });

      var progressFlowConfig = new ProgressFlowConfig(_productConfig, initConfig, progressResults);
      var successFlowConfig = new SuccessFlowConfig<SuccessUiConfig<ProgressResults>, ProgressResults>(successConfig, initConfig, progressResults, new SummaryTexts());
      var failureFlowConfig = new FailureFlowConfig(_productConfig, _existingSetup, initConfig, progressResults);
      var readyToUninstallFlowConfig = new ReadyToUninstallFlowConfig(_productConfig, _existingSetup, initConfig, progressResults);
      var maintenanceTypeFlowConfig = new MaintenanceTypeFlowConfig(_productConfig, _existingSetup, initConfig);
      var readyToRepairFlowConfig = new ReadyToRepairFlowConfig(_productConfig, _existingSetup, initConfig);

      // decorators
      var prerequisiteViewDisplayer = new ViewDisplayer<PrerequisiteFlowConfig, IUiConfig>(_flowTools.NavigationManager, prerequisiteFlowConfig.ViewDisplayerArgs);

      // decorators
      var maintenanceTypeViewDisplayer = new ViewDisplayer<MaintenanceTypeFlowConfig, IUiConfig>(_flowTools.NavigationManager, maintenanceTypeFlowConfig.ViewDisplayerArgs);
      var readyToUninstallViewDisplayer = new ViewDisplayer<ReadyToUninstallFlowConfig, IUiConfig>(_flowTools.NavigationManager, readyToUninstallFlowConfig.ViewDisplayerArgs);

      var progressViewDisplayer = new ViewDisplayer<ProgressFlowConfig, IUiConfig>(_flowTools.NavigationManager, progressFlowConfig.ViewDisplayerArgs);
      var successViewDisplayer = new ViewDisplayer<SuccessFlowConfig<SuccessUiConfig<ProgressResults>, ProgressResults>, IUiConfig>(_flowTools.NavigationManager, successFlowConfig.ViewDisplayerArgs);

      var welcomeViewDisplayer = new ViewDisplayer<WelcomeFlowConfig, IUiConfig>(_flowTools.NavigationManager, welcomeFlowConfig.ViewDisplayerArgs);
      var licenseViewDisplayer = new ViewDisplayer<LicenseFlowConfig, IUiConfig>(_flowTools.NavigationManager, licenseFlowConfig.ViewDisplayerArgs);

      var installDesktopLocationViewDisplayer = new ViewDisplayer<BrowseDialogConfig, IUiConfig>(_flowTools.NavigationManager, installDesktopLocationConfig.ViewDisplayerArgs);
      var desktopStorageLocationViewDisplayer = new ViewDisplayer<BrowseDialogConfig, IUiConfig>(_flowTools.NavigationManager, desktopStorageLocationConfig.ViewDisplayerArgs);

      // The desktop dialog config is cast to ReadyToInstallFlowConfig so that its
      // ViewDisplayerArgs match the displayer's type parameter.
      var readyToInstallDesktopViewDisplayer = new ViewDisplayer<ReadyToInstallFlowConfig, IUiConfig>(_flowTools.NavigationManager, ((ReadyToInstallFlowConfig)readyToInstallDesktopFlowConfig).ViewDisplayerArgs);

      var extensionBundleLicenseViewDisplayer = new ViewDisplayer<LicenseFlowConfig, IUiConfig>(_flowTools.NavigationManager, extensionBundleLicenseFlowConfig.ViewDisplayerArgs);

      var failureViewDisplayer = new ViewDisplayer<FailureFlowConfig, IUiConfig>(_flowTools.NavigationManager, failureFlowConfig.ViewDisplayerArgs);

      var readyToRepairViewDisplayer = new ViewDisplayer<ReadyToRepairFlowConfig, IUiConfig>(_flowTools.NavigationManager, readyToRepairFlowConfig.ViewDisplayerArgs);

      var hasSetupAlreadyRun = string.IsNullOrEmpty(_productConfig.InstalledVersion);

      var prerequisiteFlow = new PrerequisiteFlow(_flowTools, prerequisiteFlowConfig, prerequisiteViewDisplayer);
      var welcomeFlow = new WelcomeFlow(_flowTools, welcomeFlowConfig, welcomeViewDisplayer, hasSetupAlreadyRun);
      var licenseFlow = new LicenseFlow(_flowTools, licenseFlowConfig, licenseViewDisplayer);
      var installLocationFlow = new InstallDesktopLocationFlow(_flowTools, installDesktopLocationConfig, installDesktopLocationViewDisplayer);
      var storageLocationFlow = new DesktopStorageLocationFlow(_flowTools, desktopStorageLocationConfig, desktopStorageLocationViewDisplayer);
      var readyToInstallFlow = new ReadyToInstallDesktopFlow(_flowTools, readyToInstallDesktopFlowConfig, readyToInstallDesktopViewDisplayer);
      var extensionBundleLicenseFlow = new ExtensionBundleLicenseFlow(_flowTools, extensionBundleLicenseFlowConfig, extensionBundleLicenseViewDisplayer);
      var progressFlow = new ProgressFlow(_flowTools, progressFlowConfig, progressViewDisplayer);
      var successFlow = new SuccessFlow<SuccessUiConfig<ProgressResults>, ProgressResults>(_flowTools, successFlowConfig, successViewDisplayer);
      var failureFlow = new FailureFlow(_flowTools, failureFlowConfig, failureViewDisplayer);
      var maintenanceTypeFlow = new MaintenanceTypeFlow(_flowTools, maintenanceTypeFlowConfig, maintenanceTypeViewDisplayer);
      var readyToUninstallFlow = new ReadyToUninstallFlow(_flowTools, readyToUninstallFlowConfig, readyToUninstallViewDisplayer);
      var readyToRepairFlow = new ReadyToRepairFlow(_flowTools, readyToRepairFlowConfig, readyToRepairViewDisplayer);

      // installConfig is passed to DesktopInstallFlow before its ViewFlows is set, because the
      // handlers in that table are methods of the flow being built. The table is assigned
      // afterwards on the same object.
      var installConfig = new DesktopInstallConfig(_productConfig, prerequisiteFlowConfig, installDesktopLocationConfig, desktopStorageLocationConfig, readyToInstallDesktopFlowConfig)
      {
        ExistingSetup = _existingSetup
      };

      // The install path uses DesktopApplyFlow, while maintenance builds a plain ApplyFlow. Both
      // reuse the same DesktopApplyCompleteFlow and DesktopInitFlow instances.
      var desktopApplyFlow = new DesktopApplyFlow(_flowTools, new DesktopApplyFlowConfig(initConfig));
      var desktopApplyCompleteFlow = new DesktopApplyCompleteFlow(_flowTools, new DesktopApplyCompleteFlowConfig(), msiProperties, initConfig);

      var desktopInitFlow = new DesktopInitFlow(_flowTools, initConfig, _prerequisiteFlowHelper);

      // SENSE DESKTOP FLOW
      var desktopInstallFlow = new DesktopInstallFlow(_flowTools, new ProgressResultEvaluator(),
        Flow, installConfig, desktopInitFlow, desktopApplyFlow, desktopApplyCompleteFlow);

      // Ten screens map to install handlers: seven navigation handlers, plus evaluators for
      // progress, success and failure. Keys are the view flow objects, and a repeated key in this
      // initializer would throw ArgumentException when the dictionary is built.
      installConfig.ViewFlows = new Dictionary<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>>
      {
        {prerequisiteFlow, desktopInstallFlow.NavigateFromPrerequisiteView},
        {welcomeFlow, desktopInstallFlow.NavigateFromWelcomeView},
        {licenseFlow, desktopInstallFlow.NavigateFromLicenseView},
        {installLocationFlow, desktopInstallFlow.NavigateFromInstallLocationView},
        {storageLocationFlow, desktopInstallFlow.NavigateFromStorageLocationView},
        {readyToInstallFlow, desktopInstallFlow.NavigateFromReadyToInstallView},
        {extensionBundleLicenseFlow, desktopInstallFlow.NavigateFromExtensionBundleLicenseView},
        {progressFlow, desktopInstallFlow.EvaluateProgress},
        {successFlow, desktopInstallFlow.EvaluateSuccess},
        {failureFlow, desktopInstallFlow.EvaluateFailure}
      };

      // MaintenanceConfig gets only the product and prerequisite configs, unlike installConfig,
      // which also takes the location and ready-to-install configs. None of those screens appear
      // in the maintenance table.
      var maintenanceConfig = new MaintenanceConfig(_productConfig, prerequisiteFlowConfig)
      {
        ExistingSetup = _existingSetup
      };

      var desktopMaintenanceFlow = new DesktopMaintenanceFlow(_flowTools, Flow, maintenanceConfig, desktopInitFlow, new ApplyFlow(_flowTools, new ApplyFlowConfig(initConfig)), desktopApplyCompleteFlow, new ProgressResultEvaluator());

      // The prerequisite, progress, success and failure views are the same instances as in the
      // install dictionary. Only the handler differs, so each top-level flow evaluates them by
      // its own rules.
      maintenanceConfig.ViewFlows = new Dictionary<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>>
      {
        {prerequisiteFlow, desktopMaintenanceFlow.NavigateFromPrerequisiteView},
        {maintenanceTypeFlow, desktopMaintenanceFlow.NavigateFromMaintenanceTypeView},
        {readyToUninstallFlow, desktopMaintenanceFlow.NavigateFromReadyToUninstallView},
        {readyToRepairFlow, desktopMaintenanceFlow.NavigateFromReadyToRepairView},
        {progressFlow, desktopMaintenanceFlow.EvaluateProgress},
        {successFlow, desktopMaintenanceFlow.EvaluateSuccess},
        {failureFlow, desktopMaintenanceFlow.EvaluateFailure}
      };

      // Nothing in this method chooses between install and maintenance; both flows are built on
      // every call.
      var responseObject = new InitializeDesktopFlowsResponse
      {
        InstallFlow = desktopInstallFlow,
        MaintenanceFlow = desktopMaintenanceFlow
      };
      return responseObject;
    }

    /// <summary>
    /// Passed as a method group to both top-level flows. Every call returns a new FlowMachine built
    /// on the shared flow tools.
    /// </summary>
    private FlowMachine Flow()
    {
      return new FlowMachine(_flowTools);
    }
  }

  /// <summary>
  /// Carries the two flows built by InitializeFlows, which sets both properties together.
  /// </summary>
  public class InitializeDesktopFlowsResponse
  {
    public DesktopInstallFlow InstallFlow { get; set; }
    public DesktopMaintenanceFlow MaintenanceFlow { get; set; }
  }
}
