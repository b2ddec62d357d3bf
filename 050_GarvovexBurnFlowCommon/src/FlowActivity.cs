using System;
using System.Activities;
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// The Activity the bootstrapper holds for a navigation flow. The main window runs it as the
    /// navigation flow it is, and Windows Workflow runs it as an activity; both run the flow.
    /// </summary>
    public class FlowActivity : CodeActivity, INavigationFlow
    {
        /// <summary>
        /// Every member forwards to this flow; the activity holds no state of its own.
        /// </summary>
        private readonly INavigationFlow _navigationFlow;

        public FlowActivity(INavigationFlow navigationFlow)
        {
            _navigationFlow = navigationFlow;
        }

        public IFlowTools FlowTools => _navigationFlow.FlowTools;
        public IFlowMachine FlowMachine => _navigationFlow.FlowMachine;
        public Func<ButtonEnum, FlowEvaluationResult> StartEvaluationFunc => _navigationFlow.StartEvaluationFunc;
        public NavigationEnum StartNavigationEnum => _navigationFlow.StartNavigationEnum;
        public Dictionary<ViewFlowEnum, Func<ButtonEnum, FlowEvaluationResult>> FlowEvaluationFuncs => _navigationFlow.FlowEvaluationFuncs;
        public Func<IFlowMachine> FlowMachineGenerationFunc => _navigationFlow.FlowMachineGenerationFunc;
        public string FlowName => _navigationFlow.FlowName;

        public void Setup() => _navigationFlow.Setup();

        public FlowEvaluationResult ExecuteFlow(IViewFlow viewFlow, Func<ButtonEnum, FlowEvaluationResult> evaluationFunc) => _navigationFlow.ExecuteFlow(viewFlow, evaluationFunc);

        public Func<ButtonEnum, FlowEvaluationResult> GetEvaluationFunc(ViewFlowEnum viewFlowEnum) => _navigationFlow.GetEvaluationFunc(viewFlowEnum);

        public void Execute() => _navigationFlow.Execute();

        /// <summary>
        /// Runs the same Execute the main window calls, so the flow behaves the same when run as an
        /// activity.
        /// </summary>
        protected override void Execute(CodeActivityContext context)
        {
            Execute();
        }
    }
}
