using System;
using System.Activities;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Config.Navigation;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// What the bootstrapper holds a navigation flow as: an Activity, through this conversion. It
    /// stands on a class that is not generic because Mono cannot set up a generic class with an
    /// Activity in a signature, and the flows must load where Windows Workflow is missing.
    /// </summary>
    public abstract class NavigationFlow
    {
        public static implicit operator Activity(NavigationFlow navigationFlow)
        {
            return new FlowActivity((INavigationFlow)navigationFlow);
        }
    }

    /// <summary>
    /// Base of the wizards. It runs the init flow, then the views of its root config through a
    /// flow machine; the derived flow tells, for each view, where each button leads. The apply flow
    /// starts the engine and the apply-complete flow ends the run.
    /// </summary>
    public abstract class NavigationFlow<TInitFlow, TInitFlowConfig, TApplyCompleteFlow, TApplyCompleteFlowConfig, TMsiProperties, TPrerequisiteFlowHelper> : NavigationFlow, INavigationFlow
        where TInitFlow : IInitFlow<TInitFlowConfig, TPrerequisiteFlowHelper>
        where TInitFlowConfig : InitFlowConfig
        where TApplyCompleteFlow : IApplyCompleteFlow<TApplyCompleteFlowConfig, TMsiProperties, TInitFlowConfig>
        where TApplyCompleteFlowConfig : ApplyCompleteFlowConfig
        where TMsiProperties : CommonMsiProperties
        where TPrerequisiteFlowHelper : IPrerequisiteFlowHelper
    {
        private readonly IProgressResultEvaluator _progressResultEvaluator;
        private readonly NavigationConfig _rootConfig;

        protected NavigationFlow(IFlowTools flowTools, IProgressResultEvaluator progressResultEvaluator, Func<IFlowMachine> flowMachineGenerationFunc,
            NavigationConfig rootConfig, TInitFlow initFlow, IApplyFlow applyFlow, TApplyCompleteFlow applyCompleteFlow)
        {
            FlowTools = flowTools;
            _progressResultEvaluator = progressResultEvaluator;
            FlowMachineGenerationFunc = flowMachineGenerationFunc;
            _rootConfig = rootConfig;
            InitFlow = initFlow;
            ApplyFlow = applyFlow;
            ApplyCompleteFlow = applyCompleteFlow;
            FlowEvaluationFuncs = new Dictionary<ViewFlowEnum, Func<ButtonEnum, FlowEvaluationResult>>();
        }

        public IFlowTools FlowTools { get; }
        public IFlowMachine FlowMachine { get; private set; }
        public Func<ButtonEnum, FlowEvaluationResult> StartEvaluationFunc { get; protected set; }
        public NavigationEnum StartNavigationEnum { get; protected set; }
        public Dictionary<ViewFlowEnum, Func<ButtonEnum, FlowEvaluationResult>> FlowEvaluationFuncs { get; }
        public Func<IFlowMachine> FlowMachineGenerationFunc { get; }
        public abstract string FlowName { get; }
        public TInitFlow InitFlow { get; }
        public IApplyFlow ApplyFlow { get; }
        public TApplyCompleteFlow ApplyCompleteFlow { get; }
        protected bool SetupHasRun { get; private set; }

        public virtual void Setup()
        {
            ApplyCompleteFlow.Setup();
            SetupHasRun = true;
        }

        public void Execute()
        {
            if (!SetupHasRun) Setup();
            InitFlow.Execute();
            InitComplete();
            FlowMachine = FlowMachineGenerationFunc();
            FlowMachine.Start(this);
            FlowTools.BurnLogger.AppendToLog(FlowName + " ended.");
        }

        /// <summary>
        /// Runs once the init flow is done, before the first view.
        /// </summary>
        protected virtual void InitComplete()
        {
            FlowTools.BurnLogger.AppendToLog(FlowName + ": init flow done with " + InitFlow.FlowConfig.PrerequisiteMessages.Count + " prerequisite message(s).");
        }

        public FlowEvaluationResult ExecuteFlow(IViewFlow viewFlow, Func<ButtonEnum, FlowEvaluationResult> evaluationFunc)
        {
            var buttonEnum = viewFlow.Execute();
            FlowTools.BurnLogger.AppendToLog("{0}: {1} left with {2}.", FlowName, viewFlow.FlowId, buttonEnum);
            return evaluationFunc(buttonEnum);
        }

        /// <summary>
        /// The function registered in Setup, else the one the root config pairs with the view.
        /// </summary>
        public Func<ButtonEnum, FlowEvaluationResult> GetEvaluationFunc(ViewFlowEnum viewFlowEnum)
        {
            return FlowEvaluationFuncs.TryGetValue(viewFlowEnum, out var evaluationFunc) ? evaluationFunc : GetFlowKvp(viewFlowEnum).Item2;
        }

        /// <summary>
        /// The view flow of the root config with this id and its evaluation; both null when the
        /// root config has no such view.
        /// </summary>
        protected (IViewFlow, Func<ButtonEnum, FlowEvaluationResult>) GetFlowKvp(ViewFlowEnum viewFlowEnum)
        {
            var kvp = _rootConfig.ViewFlows.FirstOrDefault(x => x.Key.FlowId == viewFlowEnum);
            return (kvp.Key, kvp.Value);
        }

        protected FlowEvaluationResult CreateFlowEvaluationResultFromTuple(ViewFlowEnum viewFlowEnum, NavigationEnum navigationEnum)
        {
            return new FlowEvaluationResult { ViewFlow = GetFlowKvp(viewFlowEnum).Item1, EvaluationFunc = GetEvaluationFunc(viewFlowEnum), Navigation = navigationEnum };
        }

        protected void SetStringProperty(string name, string value)
        {
            FlowTools.PropertyHandler.AddStringProperty(name, value);
        }

        protected void RunApplyFlow(LaunchAction launchAction)
        {
            FlowTools.BootstrapperApp.SetPendingLaunchAction(launchAction);
            ApplyFlow.FlowConfig.LaunchAction = launchAction;
            ApplyFlow.Execute();
        }

        /// <summary>
        /// Ends the flow and closes the window; there is no next view.
        /// </summary>
        protected FlowEvaluationResult HandleNavigationClose()
        {
            FlowMachine?.Finish();
            FlowTools.NavigationManager.Close();
            return null;
        }

        /// <summary>
        /// The progress view hands back Next when the apply completed and Cancel after a rollback;
        /// the success view follows only a completed apply whose result is 0.
        /// </summary>
        public FlowEvaluationResult EvaluateProgress(ButtonEnum buttonEnum)
        {
            ApplyCompleteFlow.Execute();
            var result = _progressResultEvaluator.GetProgressResult(FlowTools.BurnLogger, _rootConfig.ViewFlows.Keys.ToList());
            return buttonEnum != ButtonEnum.Cancel && result == 0
                ? CreateFlowEvaluationResultFromTuple(ViewFlowEnum.Success, NavigationEnum.Next)
                : CreateFlowEvaluationResultFromTuple(ViewFlowEnum.Failure, NavigationEnum.Next);
        }

        public FlowEvaluationResult EvaluateSuccess(ButtonEnum buttonEnum)
        {
            return HandleNavigationClose();
        }

        public FlowEvaluationResult EvaluateFailure(ButtonEnum buttonEnum)
        {
            return HandleNavigationClose();
        }
    }
}
