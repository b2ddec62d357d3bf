/*
 * Drives the interactive install wizard through one handler per view: Setup registers the handlers
 * in FlowEvaluationFuncs, and each takes the pressed button and returns a FlowEvaluationResult
 * naming the next view and a navigation kind. After the init flow finishes, InitComplete copies
 * its prerequisite messages and default install and storage paths into the view configs. The
 * welcome view's Install or Custom choice is kept in _isCustomInstall. That flag, together with an
 * installed version, decides whether the location views are shown or skipped; a skipped view's
 * handler is called directly with the same button. Proceed on the ready view starts the apply flow
 * with LaunchAction.Install and moves to the progress view.
 */
using System;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Config.Root;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Config.Flow;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Sense.Interfaces;
using Garvovex.Burn.Flow.Common;

namespace Garvovex.Burn.Flow.Sense.Desktop
{
	public class DesktopInstallFlow : NavigationFlow<IDesktopInitFlow, DesktopInitFlowConfig, IApplyCompleteFlow<ApplyCompleteFlowConfig, DesktopMsiProperties, DesktopInitFlowConfig>, ApplyCompleteFlowConfig, DesktopMsiProperties, IPrerequisiteFlowHelper>
	{
		/// <summary>
		/// Set only by the welcome view's Install (false) or Custom (true) button, and false until
		/// then. Both EvaluateDisplayOf location methods read it to decide whether the location
		/// views are skipped.
		/// </summary>
		private bool _isCustomInstall;

		public DesktopInstallConfig InstallConfig { get; set; }

		public override string FlowName => "InstallFlow";

		/// <summary>
		/// The apply-complete flow is cast explicitly to the generic interface the base class
		/// expects, so an object that does not implement it fails here with InvalidCastException.
		/// </summary>
		public DesktopInstallFlow(IFlowTools flowTools, 
			IProgressResultEvaluator progressResultEvaluator,
			Func<FlowMachine> flowMachineGenerationFunc, 
			DesktopInstallConfig installConfig, 
			IDesktopInitFlow initFlow, 
			IApplyFlow applyFlow,
			IDesktopApplyCompleteFlow applyCompleteFlow)
			: base(flowTools, 
			       progressResultEvaluator,
			       flowMachineGenerationFunc, 
			       installConfig, 
			       initFlow, 
			       applyFlow,
			       (IApplyCompleteFlow<ApplyCompleteFlowConfig, DesktopMsiProperties, DesktopInitFlowConfig>)applyCompleteFlow)
		{
			InstallConfig = installConfig;
		}

		public override void Setup()
		{
			base.Setup();

			FlowEvaluationFuncs.Add(ViewFlowEnum.PrerequisiteView, NavigateFromPrerequisiteView);
			FlowEvaluationFuncs.Add(ViewFlowEnum.WelcomeView, NavigateFromWelcomeView);
			FlowEvaluationFuncs.Add(ViewFlowEnum.LicenseView, NavigateFromLicenseView);
			FlowEvaluationFuncs.Add(ViewFlowEnum.InstallationLocationView, NavigateFromInstallLocationView);
			FlowEvaluationFuncs.Add(ViewFlowEnum.StorageLocationView, NavigateFromStorageLocationView);
			FlowEvaluationFuncs.Add(ViewFlowEnum.ReadyToInstallView, NavigateFromReadyToInstallView);

			Connect();

			// The first view is not fixed: EvaluateDisplayOfPrerequisiteView picks it, so the
			// prerequisite view appears only when init reported messages.
			StartEvaluationFunc = EvaluateDisplayOfPrerequisiteView;
		}

		private void Connect()
		{
			var (item1, _) = GetFlowKvp(ViewFlowEnum.ReadyToInstallView);
			item1.Connect(SetStringProperty);
		}

		// Run right after the Init Flow is done.
		protected override void InitComplete()
		{
			base.InitComplete();

			// The configuration is reached through an as cast to PrerequisiteUiConfig. The list
			// assigned here is the same one EvaluateDisplayOfPrerequisiteView checks with Any.
			var prereqConfig = InstallConfig.PrerequisiteFlowConfig.ViewDisplayerArgs.Configuration as PrerequisiteUiConfig;
			prereqConfig.ValidationMessageEntities = InitFlow.FlowConfig.PrerequisiteMessages;

			SetDefaultValuesForFullInstall();
		}
		
		// Lays out the default values used while doing a full install.
		private void SetDefaultValuesForFullInstall()
		{
			// Copies the paths found by the init flow so the ready-to-install view has values to
			// show even when the location views are skipped.
			InstallConfig.ReadyToInstallDesktopDialogConfig.DefaultInstallLocation = InitFlow.FlowConfig.DesktopMsiProperties.Installdir;
			InstallConfig.ReadyToInstallDesktopDialogConfig.DefaultStorageLocation = InitFlow.FlowConfig.DesktopMsiProperties.Storagedir;
		}

		#region Navigationview functions

		public FlowEvaluationResult NavigateFromPrerequisiteView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				case ButtonEnum.Next: return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.WelcomeView, NavigationEnum.Next);
				case ButtonEnum.Cancel: return HandleNavigationClose();
				// Any button this view does not handle, such as Back here, throws with the method
				// name as the message; every other handler in this class follows the same rule.
				default: throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}

		public FlowEvaluationResult NavigateFromWelcomeView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				// Install and Custom both go to the license view and differ only in the flag,
				// which later decides whether the location views appear.
				case ButtonEnum.Install:
					_isCustomInstall = false;
					InstallConfig.ReadyToInstallDesktopDialogConfig.IsCustomInstall = _isCustomInstall;
					return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.LicenseView, NavigationEnum.Back);
				case ButtonEnum.Custom:
					_isCustomInstall = true;
					InstallConfig.ReadyToInstallDesktopDialogConfig.IsCustomInstall = _isCustomInstall;
					return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.LicenseView, NavigationEnum.Back);
				case ButtonEnum.Cancel: return HandleNavigationClose();
				default: throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}

		public FlowEvaluationResult NavigateFromLicenseView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				case ButtonEnum.Back: return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.WelcomeView, NavigationEnum.Next);
				case ButtonEnum.Cancel: return HandleNavigationClose();
				// Next does not go straight to a view. For a full install or an upgrade, the chain
				// runs through the install and storage location handlers and, when both validation
				// messages are empty, lands on ReadyToInstallView. A fresh custom install shows
				// InstallationLocationView instead.
				case ButtonEnum.Next: return EvaluateDisplayOfInstallationLocationView(buttonEnum);
				default: throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}
		
		public FlowEvaluationResult NavigateFromInstallLocationView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				case ButtonEnum.Back:
					return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.LicenseView, NavigationEnum.Back);
				case ButtonEnum.Cancel:
					return HandleNavigationClose();
				case ButtonEnum.Next:
					// A non-empty validation message on the browse view keeps the user on this
					// view with the InstallLocationError navigation kind.
					return NavigateFromInstallLocationViewBasedOnValidation(buttonEnum);
				default: throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}

		public FlowEvaluationResult NavigateFromStorageLocationView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				case ButtonEnum.Back:
					// Back goes through the display check, so a skipped install location view is
					// passed over and the chain falls through to the license view.
					return EvaluateDisplayOfInstallationLocationView(buttonEnum);
				case ButtonEnum.Cancel:
					return HandleNavigationClose();
				case ButtonEnum.Next:
					return NavigateFromStorageLocationViewBasedOnValidation(buttonEnum);
				default: throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}

		public FlowEvaluationResult NavigateFromReadyToInstallView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				// For a full install, EvaluateDisplayOfStorageLocationView skips to
				// NavigateFromStorageLocationView(Back). That skips the install location view and
				// calls NavigateFromInstallLocationView(Back), which returns LicenseView.
				case ButtonEnum.Back: return EvaluateDisplayOfStorageLocationView(buttonEnum);
				case ButtonEnum.Cancel: return HandleNavigationClose();
				case ButtonEnum.Proceed:
				{
					// Only Proceed starts the install on this view; Next leads to the restore
					// configuration file view instead.
					RunApplyFlow(LaunchAction.Install);
					return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ProgressView, NavigationEnum.ProgressFromNavigation);
				}
				case ButtonEnum.Next: return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.RestoreConfigurationFileView, NavigationEnum.Back);
				default:
					throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}

		private FlowEvaluationResult EvaluateDisplayOfPrerequisiteView(ButtonEnum currentButtonEnum)
		{
			// Used as the start function. With no prerequisite messages, the view is skipped by
			// handling the incoming button as if it were pressed there, so that button must be
			// Next or Cancel or the handler throws.
			return InitFlow.FlowConfig.PrerequisiteMessages.Any()
				       ? CreateFlowEvaluationResultFromTuple(ViewFlowEnum.PrerequisiteView, NavigationEnum.DisplayFromInit)
				       : NavigateFromPrerequisiteView(currentButtonEnum);
		}

		private FlowEvaluationResult NavigateFromInstallLocationViewBasedOnValidation(ButtonEnum buttonEnum)
		{
			var installLocationDialogConfig = InstallConfig.InstallLocationDialogConfig.ViewDisplayerArgs.Configuration as BrowseUiConfig;
			
			// The message is read even when this view was skipped, so a leftover message on a
			// skipped view still returns that view with the error navigation.
			var result = string.IsNullOrEmpty(installLocationDialogConfig.PathValidationMessage) ? EvaluateDisplayOfStorageLocationView(buttonEnum)
				: CreateFlowEvaluationResultFromTuple(ViewFlowEnum.InstallationLocationView, NavigationEnum.InstallLocationError);
			return result;
		}
		
		private FlowEvaluationResult EvaluateDisplayOfStorageLocationView(ButtonEnum buttonEnum)
		{
			// A non-empty InstalledVersion means an upgrade, which skips the view just as a full
			// install does. The button is passed on unchanged, so skipping keeps the direction of
			// travel.
			return !string.IsNullOrEmpty(InstallConfig.ProductConfig.InstalledVersion) || !_isCustomInstall ? NavigateFromStorageLocationView(buttonEnum)
				: CreateFlowEvaluationResultFromTuple(ViewFlowEnum.StorageLocationView, NavigationEnum.DisplayStorageDir);
		}

		private FlowEvaluationResult EvaluateDisplayOfInstallationLocationView(ButtonEnum buttonEnum)
		{
			// Same skip rule as the storage check. When shown, the view opens with
			// InstallLocationError, the same navigation kind used for a validation failure.
			return !string.IsNullOrEmpty(InstallConfig.ProductConfig.InstalledVersion) || !_isCustomInstall ? NavigateFromInstallLocationView(buttonEnum)
				: CreateFlowEvaluationResultFromTuple(ViewFlowEnum.InstallationLocationView, NavigationEnum.InstallLocationError);
		}

		private FlowEvaluationResult NavigateFromStorageLocationViewBasedOnValidation(ButtonEnum buttonEnum)
		{
			var storageLocationDialogConfig = InstallConfig.StorageLocationDialogConfig.ViewDisplayerArgs.Configuration as BrowseUiConfig;
			
			// An empty storage validation message is the only way the location chain reaches
			// ReadyToInstallView; otherwise the storage view is shown again.
			var result = string.IsNullOrEmpty(storageLocationDialogConfig.PathValidationMessage) ? CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ReadyToInstallView, NavigationEnum.ReadyToInstall)
				: CreateFlowEvaluationResultFromTuple(ViewFlowEnum.StorageLocationView, NavigationEnum.DisplayStorageDir);
			return result;
		}

		/// <summary>
		/// Back returns to the ready view, Next closes the wizard just as Cancel does, and Proceed
		/// starts the install the same way the ready view does.
		/// </summary>
		public FlowEvaluationResult NavigateFromExtensionBundleLicenseView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				case ButtonEnum.Cancel: return HandleNavigationClose();
				case ButtonEnum.Back: return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ReadyToInstallView, NavigationEnum.ReadyToInstall);
				case ButtonEnum.Next: return HandleNavigationClose();
				case ButtonEnum.Proceed: 
				{
					RunApplyFlow(LaunchAction.Install);
					return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ProgressView, NavigationEnum.ProgressFromNavigation);
				}
				default: throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}

		#endregion
	}
}
