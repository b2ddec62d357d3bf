/*
 * These tests build the desktop install flow with its real configs and flows. The first call must
 * be InstallFlow, which sets _initConfig, _installConfig and _flow and registers each view flow
 * with its navigate handler in ViewFlows. Each view is wrapped in a scripted displayer: every
 * display is recorded in _shown and answered with the next queued button. When a script runs out,
 * the displayer finishes the flow machine, which ends Execute. Other tests call the navigate
 * handlers directly or check maintenance routing, feature request states, MSI property
 * dictionaries, view-model defaults, collected data, connection strings and service-name mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.App.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config.Root;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Feature;
using Garvovex.Burn.Common.Mappers;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Messaging;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Config.Bundle;
using Garvovex.Burn.Common.Sense.Config.Dialog;
using Garvovex.Burn.Common.Sense.Config.Flow;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Sense.DataCollection;
using Garvovex.Burn.Flow.Common;
using Garvovex.Burn.Flow.Common.ActionFlows;
using Garvovex.Burn.Flow.Common.ViewFlows;
using Garvovex.Burn.Flow.Sense.Desktop;
using Garvovex.Burn.Flow.Sense.Desktop.ViewFlows;
using Garvovex.Burn.UI.Common.ViewModels;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Garvovex.Burn.App.Sense.Desktop.Tests
{
    /// <summary>
    /// The desktop wizards as SenseDesktopFlowFactory wires them (the factory reads the licence
    /// folder from an IBootstrapperApp, which no class can implement under Mono: its ProductImage
    /// is WPF's), run by 050's flow machine; the user is played by scripted displayers.
    /// </summary>
    public class DesktopFlowTests
    {
        /// <summary>
        /// Kept in unexpanded form; the storage test shows that the location page holds an expanded
        /// default of its own.
        /// </summary>
        private const string DefaultInstallDir = @"[LocalAppDataFolder]Programs\Garvovex\Sense";
        private const string DefaultStorageDir = "[PersonalFolder]Garvovex";
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so these tools and configs never
        /// carry state between tests.
        /// </summary>
        private readonly TestFlowTools _flowTools = new TestFlowTools();
        private readonly ProductConfig _productConfig = new ProductConfig { ProductName = "Sense Desktop", Product = ProductEnum.SenseDesktop };
        private readonly ExistingSetupEntity _existingSetup = new ExistingSetupEntity();
        /// <summary>
        /// Holds the FlowId of each scripted view in the order it was displayed, including repeat
        /// visits.
        /// </summary>
        private readonly List<ViewFlowEnum> _shown = new List<ViewFlowEnum>();
        private DesktopInitFlowConfig _initConfig;
        private DesktopInstallConfig _installConfig;
        /// <summary>
        /// The displayer closures read this to finish the machine, so it must be set before any
        /// view is displayed.
        /// </summary>
        private DesktopInstallFlow _flow;

        /// <summary>
        /// Every visit to a view consumes one button from its own queue, so a view can answer
        /// differently on a second visit.
        /// </summary>
        private ViewFlow Scripted(ViewFlow viewFlow, params ButtonEnum[] buttons)
        {
            var script = new Queue<ButtonEnum>(buttons);
            viewFlow.ViewDisplayer = new Displayer(() =>
            {
                // The view is recorded before it answers, so even the visit that ends the run
                // appears in _shown.
                _shown.Add(viewFlow.FlowId);
                if (script.Count > 0)
                {
                    return script.Dequeue();
                }
                // Out of script: the user closes the window.
                _flow.FlowMachine.Finish();
                // The flow machine is already finished at this point, and Back is merely a value
                // for Navigate to store.
                return ButtonEnum.Back;
            });
            return viewFlow;
        }

        /// <summary>
        /// Builds the install flow with one prerequisite config, two browse configs and a
        /// ready-to-install config. The caller's welcome button decides between the quick and the
        /// custom path.
        /// </summary>
        private DesktopInstallFlow InstallFlow(DesktopCommandLineArguments commandLine, ButtonEnum welcome)
        {
            var msiProperties = new DesktopMsiProperties(DefaultInstallDir, DefaultStorageDir, false, false, "1");
            _initConfig = new DesktopInitFlowConfig(commandLine, msiProperties, _productConfig);
            var prerequisite = new PrerequisiteFlowConfig(_productConfig, _existingSetup, _initConfig);
            var installLocation = new BrowseDialogConfig(_productConfig, _existingSetup, _initConfig);
            // This is a separate instance from the install location's, so the two pages never
            // share a destination.
            var storageLocation = new BrowseDialogConfig(_productConfig, _existingSetup, _initConfig);
            var readyToInstall = new ReadyToInstallDesktopDialogConfig(_productConfig, _existingSetup, _initConfig);
            _installConfig = new DesktopInstallConfig(_productConfig, prerequisite, installLocation, storageLocation, readyToInstall);
            var initFlow = new DesktopInitFlow(_flowTools, _initConfig, new PrerequisiteFlowHelper(_flowTools.PrerequisiteValidator, _productConfig, _flowTools.ResourceHandler, _flowTools.FileSystemManager));
            // Assigned to _flow as well, because the displayer closures in Scripted need it. The
            // factory lambda gives a fresh FlowMachine on each call.
            var flow = _flow = new DesktopInstallFlow(_flowTools, new ProgressResultEvaluator(), () => new FlowMachine(_flowTools), _installConfig, initFlow,
                new DesktopApplyFlow(_flowTools, new DesktopApplyFlowConfig(_initConfig)), new DesktopApplyCompleteFlow(_flowTools, new DesktopApplyCompleteFlowConfig(), msiProperties, _initConfig));
            // Filled only after the flow exists, because the handlers are its methods. Each entry
            // maps a view to the handler that chooses the next view from the pressed button.
            _installConfig.ViewFlows = new Dictionary<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>>
            {
                { Scripted(new PrerequisiteFlow(_flowTools, prerequisite, null), ButtonEnum.Next), flow.NavigateFromPrerequisiteView },
                { Scripted(new WelcomeFlow(_flowTools, new WelcomeFlowConfig(_productConfig, _existingSetup, _initConfig), null, true), welcome), flow.NavigateFromWelcomeView },
                { Scripted(new LicenseFlow(_flowTools, new LicenseFlowConfig(_productConfig, _existingSetup, _initConfig, "License.rtf", new ButtonConfig()), null), ButtonEnum.Apply), flow.NavigateFromLicenseView },
                { Scripted(new InstallDesktopLocationFlow(_flowTools, installLocation, null), ButtonEnum.Next), flow.NavigateFromInstallLocationView },
                { Scripted(new DesktopStorageLocationFlow(_flowTools, storageLocation, null), ButtonEnum.Next), flow.NavigateFromStorageLocationView },
                { Scripted(new ReadyToInstallDesktopFlow(_flowTools, readyToInstall, null), ButtonEnum.Back, ButtonEnum.Back), flow.NavigateFromReadyToInstallView }
            };
            return flow;
        }

        [Fact]
        public void QuickInstallGoesFromWelcomeThroughTheLicenceToReadyToInstall()
        {
            // The command line asks for the visualization bundle, and the welcome page answers
            // Quick.
            var flow = InstallFlow(new DesktopCommandLineArguments { BundleInstall = "visualization" }, ButtonEnum.Quick);
            // Runs until a displayer runs out of script and finishes the machine.
            flow.Execute();

            // Trace: Welcome(Quick) → License(Apply) → ReadyToInstall(Back) → License, whose queue
            // is now empty, so the run ends there. Leading prerequisite visits are skipped.
            Assert.Equal(new[] { ViewFlowEnum.Welcome, ViewFlowEnum.License, ViewFlowEnum.ReadyToInstall, ViewFlowEnum.License },
                _shown.SkipWhile(x => x == ViewFlowEnum.Prerequisite).ToArray());
            // The quick path leaves the custom install off and the default location untouched.
            Assert.False(_installConfig.ReadyToInstallDesktopDialogConfig.IsCustomInstall);
            Assert.Equal(DefaultInstallDir, _installConfig.ReadyToInstallDesktopDialogConfig.DefaultInstallLocation);
            // The command line chose the visualization bundle before the first page.
            Assert.True(_initConfig.DesktopMsiProperties.InstallVisualizationBundle);
        }

        [Fact]
        public void CustomInstallShowsTheLocationPagesAndKeepsTheChosenFolders()
        {
            var flow = InstallFlow(new DesktopCommandLineArguments(), ButtonEnum.Custom);
            // Setup without Execute displays nothing, so the handlers can be called by hand.
            flow.Setup();
            var storage = (BrowseUiConfig)_installConfig.StorageLocationDialogConfig.ViewDisplayerArgs.Configuration;

            // Pressing Custom on Welcome is what sends the licence page's Next on to the install
            // location below.
            flow.NavigateFromWelcomeView(ButtonEnum.Custom);
            Assert.Equal(ViewFlowEnum.InstallLocation, flow.NavigateFromLicenseView(ButtonEnum.Next).ViewFlow.FlowId);
            Assert.Equal(ViewFlowEnum.StorageLocation, flow.NavigateFromInstallLocationView(ButtonEnum.Next).ViewFlow.FlowId);
            Assert.Equal(ViewFlowEnum.ReadyToInstall, flow.NavigateFromStorageLocationView(ButtonEnum.Next).ViewFlow.FlowId);

            // A folder that fails validation does not reach the MSI properties; the page itself
            // goes back to its default for the next visit.
            var storageFlow = (ViewFlow)_installConfig.ViewFlows.Keys.Single(x => x.FlowId == ViewFlowEnum.StorageLocation);
            // The storage page's queue still holds its one Next, because nothing has displayed it
            // yet.
            storageFlow.Setup();
            var expandedDefault = storage.Destination.Destination;
            // A relative path is the input that fails validation.
            storage.Destination.Destination = "relative";
            // The displayer pops Next and stores it as the input message that NavigateComplete
            // handles.
            storageFlow.ViewDisplayer.Navigate();
            storageFlow.NavigateComplete();
            // The MSI property keeps its unexpanded default.
            Assert.Equal(DefaultStorageDir, _initConfig.DesktopMsiProperties.Storagedir);
            // The page returns to the expanded default and leaves no validation message behind.
            Assert.Equal(expandedDefault, storage.Destination.Destination);
            Assert.Empty(storage.PathValidationMessage);
        }

        [Fact]
        public void InstallFolderThatFailsValidationDoesNotReachTheMsiProperties()
        {
            // Only the configs are needed here, so the returned flow is ignored.
            InstallFlow(new DesktopCommandLineArguments(), ButtonEnum.Custom);
            var install = (BrowseUiConfig)_installConfig.InstallLocationDialogConfig.ViewDisplayerArgs.Configuration;
            var installFlow = (ViewFlow)_installConfig.ViewFlows.Keys.Single(x => x.FlowId == ViewFlowEnum.InstallLocation);
            installFlow.Setup();
            install.Destination.Destination = "relative";
            installFlow.ViewDisplayer.Navigate();
            installFlow.NavigateComplete();

            // The rejected relative folder never replaces the install directory.
            Assert.Equal(DefaultInstallDir, _initConfig.DesktopMsiProperties.Installdir);
        }

        [Fact]
        public void OnlyOneOfTheTwoFoldersOnTheCommandLineStopsTheInit()
        {
            // Only InstallDir is given; the storage path is left out.
            InstallFlow(new DesktopCommandLineArguments { InstallDir = @"C:\Apps" }, ButtonEnum.Quick);
            var initFlow = new DesktopInitFlow(_flowTools, _initConfig, new PrerequisiteFlowHelper(_flowTools.PrerequisiteValidator, _productConfig, _flowTools.ResourceHandler, _flowTools.FileSystemManager));

            // Assert.Throws requires the exact type, so the init must raise a plain Exception.
            var exception = Assert.Throws<Exception>(() => initFlow.Execute());

            Assert.Equal("Both 'installdir' and 'storagepath' must be supplied", exception.Message);
        }

        [Theory]
        [InlineData(LaunchAction.Uninstall, ViewFlowEnum.ReadyToUninstall)]
        [InlineData(LaunchAction.Modify, ViewFlowEnum.MaintenanceType)]
        public void MaintenanceStartsOnRemovalOrOnTheChoiceOfAction(LaunchAction pendingLaunchAction, ViewFlowEnum firstView)
        {
            // Called only to set _initConfig and to give the maintenance config its prerequisite
            // config.
            InstallFlow(new DesktopCommandLineArguments(), ButtonEnum.Quick);
            // Set after the configs are built, before any navigation reads it.
            _productConfig.PendingLaunchAction = pendingLaunchAction;
            var progressResults = new ProgressResults();
            var maintenanceConfig = new MaintenanceConfig(_productConfig, _installConfig.PrerequisiteFlowConfig);
            // The nulls are collaborators these handler calls don't reach.
            var flow = new DesktopMaintenanceFlow(_flowTools, () => new FlowMachine(_flowTools), maintenanceConfig, null, null, null, new ProgressResultEvaluator());
            // These views have no displayers, because only their navigate handlers are called.
            maintenanceConfig.ViewFlows = new Dictionary<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>>
            {
                { new MaintenanceTypeFlow(_flowTools, new MaintenanceTypeFlowConfig(_productConfig, _existingSetup, _initConfig), null), flow.NavigateFromMaintenanceTypeView },
                { new ReadyToUninstallFlow(_flowTools, new ReadyToUninstallFlowConfig(_productConfig, _existingSetup, _initConfig, progressResults), null), flow.NavigateFromReadyToUninstallView },
                { new ReadyToRepairFlow(_flowTools, new ReadyToRepairFlowConfig(_productConfig, _existingSetup, _initConfig), null), flow.NavigateFromReadyToRepairView }
            };

            // Uninstall goes straight to ReadyToUninstall, while Modify opens the maintenance-type
            // choice first.
            Assert.Equal(firstView, flow.NavigateFromPrerequisiteView(ButtonEnum.Next).ViewFlow.FlowId);
            Assert.Equal(ViewFlowEnum.ReadyToUninstall, flow.NavigateFromMaintenanceTypeView(ButtonEnum.Uninstall).ViewFlow.FlowId);
            Assert.Equal(ViewFlowEnum.ReadyToRepair, flow.NavigateFromMaintenanceTypeView(ButtonEnum.Repair).ViewFlow.FlowId);
        }

        [Theory]
        [InlineData(LaunchAction.Uninstall, RequestState.Absent, RequestState.Absent)]
        [InlineData(LaunchAction.Repair, RequestState.Repair, RequestState.None)]
        public void SilentUninstallAndRepairPlanTheStatesBurnAsksFor(LaunchAction launchAction, RequestState installedState, RequestState absentState)
        {
            InstallFlow(new DesktopCommandLineArguments(), ButtonEnum.Quick);
            var features = new FeatureHandler(_flowTools.BurnLogger, _flowTools.PropertyHandler, _flowTools.ResourceHandler);
            // The real handler replaces the tools' own, so the apply flow sees the two feature
            // sets below.
            _flowTools.FeatureHandler = features;
            // Both features keep the state they had at install; detection finds one installed.
            features.FeatureSets.Add("Core", new FeatureSet(_flowTools.BurnLogger, "Core") { RequestState = RequestState.Present });
            features.FeatureSets.Add("Dashboard", new FeatureSet(_flowTools.BurnLogger, "Dashboard") { RequestState = RequestState.Present });
            features.SetPackageState("Core", PackageState.Present);
            // Core is detected as present and Dashboard as absent, although both requested Present
            // at install.
            features.SetPackageState("Dashboard", PackageState.Absent);
            var apply = new DesktopApplyFlow(_flowTools, new DesktopApplyFlowConfig(_initConfig));
            apply.FlowConfig.LaunchAction = launchAction;

            // The silent flow's apply hands the plan to the bootstrapper, which cannot load under
            // Mono; its OnPlanPackageBegin plans each package with its feature's request state.
            Assert.Throws<NullReferenceException>(() => apply.Execute());

            // Uninstall sets both features to Absent; Repair repairs Core and sets the absent
            // Dashboard to None.
            Assert.Equal(installedState, features.FeatureSets["Core"].RequestState);
            Assert.Equal(absentState, features.FeatureSets["Dashboard"].RequestState);
        }

        [Fact]
        public void ApplyHandsTheEngineEachMarkedMsiPropertyUnderItsTypesDictionary()
        {
            var properties = new DesktopMsiProperties(@"C:\Apps", @"D:\Data", true, false, "0") { CustomPath = "1", BurnUiLevel = "full" };
            var retriever = new MsiPropertyRetriever();

            var strings = retriever.GetPropertyDictionary<string>(properties);
            var bools = retriever.GetPropertyDictionary<bool>(properties);

            // The keys are sorted, so the order in which the retriever finds them doesn't matter.
            // BurnUiLevel is a string but is not among the keys.
            Assert.Equal(new[] { "CUSTOMPATH", "FAIL", "INSTALLDIR", "STORAGEPATH" }, strings.Keys.OrderBy(x => x).ToArray());
            Assert.Equal("1", strings["CUSTOMPATH"]);
            // Only bool-typed marked properties appear here, so no key shows up in both
            // dictionaries.
            Assert.Equal(new[] { "DASHBOARD", "DESKTOPSHORTCUT", "SKIPSTARTSERVICES", "VISUALIZATION" }, bools.Keys.OrderBy(x => x).ToArray());
            Assert.True(bools["DASHBOARD"]);
            Assert.False(bools["DESKTOPSHORTCUT"]);
        }

        [Fact]
        public void ReadyToInstallPageKeepsTheBundlesAnUpgradeFoundAndChecksBothOnAFirstInstall()
        {
            // An upgrade over a setup that has only the dashboard bundle (ReadyToInstallDesktopFlow
            // reads both flags from the registry and turns the master option on).
            var upgrade = new ReadyToInstallUiConfig(_productConfig, null, _existingSetup)
                { InstallExtensionBundles = true, InstallDashboardBundle = true, InstallVisualizationBundle = false };
            var page = new ReadyToBeInstalledViewModel(_flowTools, _flowTools.MessageHelper);
            // The upgrade config's bundle flags must come through the view model unchanged.
            page.InitializeViewModel(upgrade);

            Assert.True(page.InstallDashboardBundleChecked);
            Assert.False(page.InstallVisualizationBundleChecked);
            // The view model doesn't turn the visualization bundle on just because the master
            // option is on.
            Assert.False(upgrade.InstallVisualizationBundle);

            // A first install keeps its defaults: the master option on, so both bundles are on.
            var firstInstall = new ReadyToInstallUiConfig(_productConfig, null, _existingSetup);
            // The config is built without setting any flags, so it keeps its defaults.
            new ReadyToBeInstalledViewModel(_flowTools, _flowTools.MessageHelper).InitializeViewModel(firstInstall);

            Assert.True(firstInstall.InstallDashboardBundle);
            Assert.True(firstInstall.InstallVisualizationBundle);
        }

        [Fact]
        public void CollectedDataIsSentAsJsonWithPathsEscaped()
        {
            var collector = new DataCollector();
            collector.RegisterPropertyValue("INSTALLDIR", @"C:\Apps\Sense", true);

            // The backslashes must be escaped for the text to parse at all.
            var sent = Newtonsoft.Json.Linq.JObject.Parse(collector.GetAsJsonString());

            // The parsed value is the path exactly as registered.
            Assert.Equal(@"C:\Apps\Sense", (string)sent["INSTALLDIR"]);
        }

        [Fact]
        public void ConnectionStringWithAnEmptyPasswordIsRead()
        {
            var entity = new ConnectionStringEntity("<configuration><connectionStrings><add name=\"repository\" " +
                "connectionString=\"Host=localhost;Port=4432;User ID=repository;Password=;Ssl Mode=Prefer\" /></connectionStrings></configuration>");

            Assert.Equal("repository", entity.DbUserName);
            // An empty "Password=" gives an empty string, not null.
            Assert.Equal(string.Empty, entity.DbUserPassword);
            // The Ssl Mode value is read even though its key contains a space.
            Assert.Equal("Prefer", entity.DbSslMode);
        }

        [Fact]
        public void RepositoryDatabasePackageMapsToItsServiceLabel()
        {
            // The bundle package name is mapped to an MSI service name and then to a service enum
            // value.
            var service = MsiServiceNameToMsiServiceEnumMapper.Map(BundlePackageNameToMsiServiceNameMapper.Map("PostgreSQL"));

            // The enum value in turn resolves to its resource key.
            Assert.Equal("SERVICENAME_REPOSITORY_DATABASE", MsiServiceEnumToStringEnumMapper.Map(service, new KeyResources()));
        }

        /// <summary>
        /// A displayer whose Navigate asks the callback for a button and stores it as the input
        /// message's Action.
        /// </summary>
        private class Displayer : Garvovex.Burn.Common.Interfaces.FlowHelpers.IViewDisplayer
        {
            private readonly Func<ButtonEnum> _press;
            public Displayer(Func<ButtonEnum> press) { _press = press; }
            public InputMessage InputMessage { get; set; }
            public void Navigate() => InputMessage = new InputMessage { Action = _press() };
        }
    }
}
