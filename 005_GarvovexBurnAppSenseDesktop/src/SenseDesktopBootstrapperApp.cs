/*
 * Adapts the general Burn bootstrapper application to the Sense Desktop product by supplying its
 * product identity, bundle XML path, registry key names, resource handler, windows and workflow
 * activities. On startup the base startup runs, then ProductConfig is stamped with SenseDesktop.
 * InitializeFlow asks a SenseDesktopFlowFactory for the install and maintenance flows, which the
 * window properties pass into a MainWindow. A silent run skips the windows: it builds a new
 * DesktopSilentInstallFlow from setup properties read through FlowTools and executes it.
 * InitializeFlow must run before InstallWindow or MaintenanceWindow is read, or those windows
 * receive null activities.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using LaunchAction = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction;
using Garvovex.Burn.App.Common;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Bundle;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Config.Bundle;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Sense.Interfaces;
using Garvovex.Burn.Flow.Common;
using Garvovex.Burn.Flow.Common.ActionFlows;
using Garvovex.Burn.Flow.Sense.Desktop;
using Garvovex.Burn.Localization;
using Garvovex.Burn.UI;
using Garvovex.Burn.UI.Common;
using Garvovex.Burn.UI.Common.Logic;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.UI.Sense;
using Garvovex.Burn.UI.Sense.ViewModels;
using Garvovex.Burn.UI.Workflow;
using StartupEventArgs = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.StartupEventArgs;

namespace Garvovex.Burn.App.Sense.Desktop
{
	/// <summary>
	/// Burn extended clas for Sense Desktop.
	/// </summary>
	public sealed class SenseDesktopBootstrapperApp : BootstrapperApp
	{
		/// <summary>
		/// Assembly catalogs handed to every MefHelper the windows create; only the assembly
		/// holding SenseNavigationMapper is registered.
		/// </summary>
		private readonly List<AssemblyCatalog> _assembliesToRegister;
		/// <summary>
		/// Backing field for ResourceHandler, created on first read and reused afterwards.
		/// </summary>
		private IResourceHandler _resourceHandler;
		#region Constructor

		public SenseDesktopBootstrapperApp()
			: base()
		{
			// FlowTools gets this app and an empty list, the same default the other constructor
			// uses when no FlowTools is given.
			FlowTools = new FlowTools(this, new List<string>());
			_assembliesToRegister = new List<AssemblyCatalog>();
			_assembliesToRegister.Add(new AssemblyCatalog(typeof(SenseNavigationMapper).Assembly));
		}

		public SenseDesktopBootstrapperApp(IBurnLogger logger = null, IEngine engine = null, ICommand command = null, FlowTools flowTools = null)
			: base(logger, engine, command)
		{
			// A null flowTools argument falls back to a FlowTools built for this app; the other
			// arguments go unchanged to the base constructor.
			FlowTools = flowTools ?? new FlowTools(this, new List<string>());
			_assembliesToRegister = new List<AssemblyCatalog>();
			_assembliesToRegister.Add(new AssemblyCatalog(typeof(SenseNavigationMapper).Assembly));
		}
		#endregion

		protected override void InitProductConfig()
		{
			// The base runs first, so the product value assigned after it is the one that remains.
			base.InitProductConfig();

			ProductConfig.Product = ProductEnum.SenseDesktop;
		}

		public override ProductEnum Product
		{
			get { return ProductEnum.SenseDesktop; }
		}
		protected override string BundleUri
		{
			// BundleTempDirectory is this assembly's folder, so the bundle XML is expected beside
			// the assembly.
			get { return BundleTempDirectory + "\\Sense.Desktop.Bundle.xml"; }
		}

		protected override string UniqueAppGuid
		{
			get { return "22727178-56AE-4789-ABBB-146E3E7C45F1"; }
		}

		protected override Activity InstallActivity
		{
			get { return _installActivity; }
		}

		protected override Activity MaintenanceActivity
		{
			get { return _maintenanceActivity; }
		}

		protected override Activity SilentSetupActivity
		{
			get
			{
				// DASHBOARD and VISUALIZATION become true only when their property equals "1",
				// ignoring case; any other text, including "0" or empty, gives false.
				var msiProperties = new DesktopMsiProperties(
					FlowTools.PropertyHandler.GetStringProperty("INSTALLDIR"),
					FlowTools.PropertyHandler.GetStringProperty("STORAGEPATH"),
					(FlowTools.PropertyHandler.GetStringProperty("DASHBOARD").Equals("1", StringComparison.InvariantCultureIgnoreCase)),
					FlowTools.PropertyHandler.GetStringProperty("VISUALIZATION").Equals("1", StringComparison.InvariantCultureIgnoreCase),
					FlowTools.SystemDependencyManager.GetRegistryKey<string>(@"HKEY_CURRENT_USER\Software\Garvovex", "SenseDesktop_SHORTCUTS", "1"));

				// The cast uses "as", so a command-line configuration of another type reaches the
				// flow config as null.
				var desktopInitFlowConfig = new DesktopInitFlowConfig(CommandLineConfiguration as DesktopCommandLineArguments, msiProperties, ProductConfig);
				var applyCompleteFlowConfig = new DesktopApplyCompleteFlowConfig();
				// The same init config object is shared by the init, apply and apply-complete
				// flows, so values the init flow sets on it are seen by the later flows.
				var silentApplyCompleteFlow = new DesktopApplyCompleteFlow(FlowTools, applyCompleteFlowConfig, msiProperties, desktopInitFlowConfig);
				var silentIniFlow = new DesktopInitFlow(FlowTools, desktopInitFlowConfig, new PrerequisiteFlowHelper(FlowTools.PrerequisiteValidator, ProductConfig, FlowTools.ResourceHandler, FlowTools.FileSystemManager));
				var silentApplyFlow = new DesktopApplyFlow(FlowTools, new DesktopApplyFlowConfig(desktopInitFlowConfig));

				// Each read of this property builds a completely new flow graph and re-reads the
				// properties and registry value.
				return new DesktopSilentInstallFlow(FlowTools, silentApplyFlow, silentIniFlow, silentApplyCompleteFlow);
			}
		}

		public override ImageSource ProductImage
		{
			get { return new BitmapImage(new Uri(@"/Garvovex.Burn.UI.Sense;component/Install_Images/Garvovex-Logo-32.png", UriKind.Relative)); }
		}

		protected override void SilentAction(IWorkflowManager workflowManager)
		{
			// Reading SilentSetupActivity builds a fresh DesktopSilentInstallFlow, which is then
			// executed directly rather than through the passed workflow manager.
			var setupActivity = SilentSetupActivity as DesktopSilentInstallFlow;

			setupActivity.Execute();
		}

		protected override IWindow InstallWindow
		{
			// Each read creates a new window, navigation mapper and view model; the window read
			// last is the one shown, so it becomes the current window.
			get { return CurrentWindow = new MainWindow(null, InstallActivity, FlowTools.MessageHelper, new DesktopNavigationMapper(), new MefHelper(_assembliesToRegister), new DesktopMainWindowViewModel(FlowTools, FlowTools.MessageHelper), string.Empty, FlowTools); }
		}

		protected override IWindow MaintenanceWindow
		{
			// Same construction as InstallWindow, but the window drives the maintenance activity.
			get { return CurrentWindow = new MainWindow(null, MaintenanceActivity, FlowTools.MessageHelper, new DesktopNavigationMapper(), new MefHelper(_assembliesToRegister), new DesktopMainWindowViewModel(FlowTools, FlowTools.MessageHelper), string.Empty, FlowTools); }
		}

		protected override IMessageWindow MessageWindow
		{
			get { return new MessageWindow(); }
		}

		protected override string InstallLocationKeyName
		{
			get { return "GarvovexViewDesktopInstallLocation"; }
		}

		protected override string Uninstall32BitBaseKey
		{
			get { return @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\"; }
		}

		public override IResourceHandler ResourceHandler
		{
			// The ResourceManager looks up resources named by BaseResource inside the assembly
			// that holds CommonStrings.
			get { return _resourceHandler ?? (_resourceHandler = new SenseDesktopResourceHandler(this, new ResourceManager(BaseResource, typeof(CommonStrings).Assembly))); }
		}

		public override string BundleTempDirectory
		{
			// Resolves to the directory containing the loaded SenseDesktopBootstrapperApp
			// assembly, not a separate temp location.
			get { return Path.GetDirectoryName(Assembly.GetAssembly(typeof(SenseDesktopBootstrapperApp)).Location); }
		}

		protected override IWorkflowManager GetWorkflowManager()
		{
			return new WorkflowManager(FlowTools);
		}

		public override Type BundleConfigurationType
		{
			get { return typeof(DesktopCommandLineArguments); }
		}
		#region Event handler overrides
		/// <summary>
		/// Initialize bootstrapper.
		/// </summary>
		/// <param name="args">StartupEventArgs.</param>
		protected override void OnStartup(StartupEventArgs args)
		{
			// Base startup runs before InitProductConfig, so product settings are applied to
			// whatever configuration the base startup left.
			base.OnStartup(args);

			InitProductConfig();
		}
		#endregion Event handler overrides

		private Activity _installActivity;
		private Activity _maintenanceActivity;

		protected override bool InitializeFlow()
		{
			// The factory uses ExistingSetup and the parsed command line to pick the install and
			// maintenance flows; their results fill the fields that InstallActivity and
			// MaintenanceActivity return.
			var desktopFlowFactory = new SenseDesktopFlowFactory(FlowTools, ProductConfig, ExistingSetup, new PrerequisiteFlowHelper(FlowTools.PrerequisiteValidator, ProductConfig, FlowTools.ResourceHandler, FlowTools.FileSystemManager));
			var initializeSenseFlowsResponse = desktopFlowFactory.InitializeFlows(CommandLineConfiguration as DesktopCommandLineArguments);
			_installActivity = initializeSenseFlowsResponse.InstallFlow;
			_maintenanceActivity = initializeSenseFlowsResponse.MaintenanceFlow;

			// Always reports success; failures inside the factory are not turned into false here.
			return true;
		}

		/// <summary>
		/// Create flow machine.
		/// </summary>
		/// <returns>IFlowMachine</returns>
		public IFlowMachine CreateFlowMachine()
		{
			return new FlowMachine(FlowTools);
		}

		/// <summary>
		/// Determine valid OS.
		/// </summary>
		/// <returns>True if a valid, non-server Windows OS; else false.</returns>
		protected override bool ValidateOs()
		{
			// If the base check fails, false is returned without this class setting a pending
			// error of its own.
			if (!base.ValidateOs())
				return false;

			if (!IsServerOs())
				return true;

			// Only server editions reach here; the resource string is formatted with the product
			// name as argument {0}.
			var errorMessage = string.Format(ResourceHandler.GetStringResource("DESKTOP_BUNDLE_INVALID_OS_CONTENT"), ProductConfig.ProductName);

			// The error is stored rather than shown, carrying the critical error type and the
			// BundleInvalidOs exit code for later handling.
			PendingError = new ErrorConfiguration(errorMessage,
												  BootstrapperApplicationErrorTypes.OperationsCritical,
												  ExitCodes.BundleInvalidOs);

			return false;
		}

		private bool IsServerOs()
		{
			var isServerOs = SystemDependencyManager.IsWindowsServerOS();

			return isServerOs;
		}

		/// <summary>
		/// Updates the current pending action.
		/// </summary>
		/// <param name="launchAction">Current application launch action.</param>
		public override void SetPendingLaunchAction(LaunchAction launchAction)
		{
			base.SetPendingLaunchAction(launchAction);

			// Copying the action into ProductConfig lets flows that read ProductConfig see the
			// same pending action as the base class.
			ProductConfig.PendingLaunchAction = launchAction;
		}

		protected override BaseCommandLineArguments CreateCommandLineConfiguration(List<CommandEntity> commands)
		{
			// Parses into DesktopCommandLineArguments, matching BundleConfigurationType and the
			// casts in SilentSetupActivity and InitializeFlow.
			return CommandHelper.CreateConfiguration<DesktopCommandLineArguments>(commands);
		}
	}
}
