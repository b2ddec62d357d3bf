/*
 * Drives the maintenance wizard for an installed product: Setup registers one button handler per
 * view, and the handlers choose between uninstall and repair. After the init flow finishes,
 * InitComplete hands its prerequisite messages to the prerequisite view, which is shown first only
 * when there are any. From there, a pending uninstall launch action leads straight to the
 * ready-to-uninstall view. Otherwise the maintenance detail view offers Remove or Repair. Proceed
 * on either ready view starts the apply flow with the matching LaunchAction and moves to the
 * progress view.
 */
using System;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Config.Navigation;
using Garvovex.Burn.Common.Config.Root;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Sense.Interfaces;
using Garvovex.Burn.Flow.Common;

namespace Garvovex.Burn.Flow.Sense.Desktop
{
	public class DesktopMaintenanceFlow : NavigationFlow<IDesktopInitFlow, DesktopInitFlowConfig, IDesktopApplyCompleteFlow, DesktopApplyCompleteFlowConfig, DesktopMsiProperties, IPrerequisiteFlowHelper>
	{
		public override string FlowName => "MaintenanceFlow";

		public MaintenanceConfig MaintenanceConfig { get; set; }

		public DesktopMaintenanceFlow(IFlowTools flowTools, 
			Func<FlowMachine> flowMachineGenerationFunc, 
			MaintenanceConfig maintenanceConfig,
			IDesktopInitFlow initFlow, 
			IApplyFlow applyFlow,
			IDesktopApplyCompleteFlow applyCompleteFlow,
			IProgressResultEvaluator progressResultEvaluator) : base(flowTools, progressResultEvaluator, flowMachineGenerationFunc, maintenanceConfig, initFlow, applyFlow, applyCompleteFlow)
		{
			MaintenanceConfig = maintenanceConfig;
		}

		public override void Setup()
		{
			base.Setup();

			FlowEvaluationFuncs.Add(ViewFlowEnum.PrerequisiteView, NavigateFromPrerequisiteView);
			// The maintenance detail view is handled by NavigateFromMaintenanceTypeView; the
			// handler name differs from the view name.
			FlowEvaluationFuncs.Add(ViewFlowEnum.MaintenanceDetailView, NavigateFromMaintenanceTypeView);
			FlowEvaluationFuncs.Add(ViewFlowEnum.ReadyToUninstallView, NavigateFromReadyToUninstallView);
			FlowEvaluationFuncs.Add(ViewFlowEnum.ReadyToRepairView, NavigateFromReadyToRepairView);

			// The start function skips the prerequisite view when init reported no messages,
			// passing the incoming button to NavigateFromPrerequisiteView, which accepts only Next
			// or Cancel.
			StartEvaluationFunc = EvaluateDisplayOfPrerequisiteView;
		}

		// Run right after the Init Flow is done.
		protected override void InitComplete()
		{
			base.InitComplete();

			// Unlike the install flow, no default paths are copied here; only the prerequisite
			// messages are passed on.
			var prereqConfig = MaintenanceConfig.PrerequisiteFlowConfig.ViewDisplayerArgs.Configuration as PrerequisiteUiConfig;
			prereqConfig.ValidationMessageEntities = InitFlow.FlowConfig.PrerequisiteMessages;
		}

		#region Navigationview functions

		public FlowEvaluationResult NavigateFromPrerequisiteView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				case ButtonEnum.Next:
				{
					// When an uninstall is pending, the ready-to-uninstall view is chosen.
					// Goes to the MaintenanceView otherwise.
					
					var isUninstall = MaintenanceConfig.ProductConfig.PendingLaunchAction == LaunchAction.Uninstall;
					// With PendingLaunchAction set to Uninstall, Next returns ReadyToUninstallView
					// with UninstallFromNavigation, and the detail view is never shown. Any other
					// action, such as Repair, gives MaintenanceDetailView with
					// MaintenanceFromPrereq.
					var viewFlow =  isUninstall ? ViewFlowEnum.ReadyToUninstallView : ViewFlowEnum.MaintenanceDetailView;
					var navigation =  isUninstall ? NavigationEnum.UninstallFromNavigation : NavigationEnum.MaintenanceFromPrereq;
					return CreateFlowEvaluationResultFromTuple(viewFlow, navigation);
				}
				case ButtonEnum.Cancel: return HandleNavigationClose();
				// Buttons this view does not handle, including Back, throw with the method name as
				// the message.
				default: throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}
		
		public FlowEvaluationResult NavigateFromMaintenanceTypeView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				// Remove and Repair only pick the ready view; nothing is run until Proceed is
				// pressed there.
				case ButtonEnum.Remove:
					return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ReadyToUninstallView, NavigationEnum.UninstallFromNavigation);
				case ButtonEnum.Cancel: return HandleNavigationClose();
				case ButtonEnum.Repair: return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ReadyToRepairView, NavigationEnum.RepairFromNavigation);
				default: throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}

		public FlowEvaluationResult NavigateFromReadyToUninstallView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				case ButtonEnum.Back: 
					// Back always returns to the detail view, even when that view was skipped
					// because an uninstall was pending.
					return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.MaintenanceDetailView, NavigationEnum.MaintenanceFromPrereq);
				case ButtonEnum.Cancel: return HandleNavigationClose();
				case ButtonEnum.Proceed:
				{
					// Uninstall and repair differ only in the LaunchAction passed to RunApplyFlow
					// and the view that starts it.
					RunApplyFlow(LaunchAction.Uninstall);
					return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ProgressView, NavigationEnum.ProgressFromNavigation);
				}
				default:
					throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}

		public FlowEvaluationResult NavigateFromReadyToRepairView(ButtonEnum buttonEnum)
		{
			switch (buttonEnum)
			{
				case ButtonEnum.Back: return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.MaintenanceDetailView, NavigationEnum.MaintenanceFromPrereq);
				case ButtonEnum.Cancel: return HandleNavigationClose();
				case ButtonEnum.Proceed:
				{
					RunApplyFlow(LaunchAction.Repair);
					return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ProgressView, NavigationEnum.ProgressFromNavigation);
				}
				default:
					throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, System.Reflection.MethodInfo.GetCurrentMethod().Name);
			}
		}

		private FlowEvaluationResult EvaluateDisplayOfPrerequisiteView(ButtonEnum currentButtonEnum)
		{
			return InitFlow.FlowConfig.PrerequisiteMessages.Any()
				       ? CreateFlowEvaluationResultFromTuple(ViewFlowEnum.PrerequisiteView, NavigationEnum.DisplayFromInit)
				       : NavigateFromPrerequisiteView(currentButtonEnum);
		}
		
		#endregion
	}
}
