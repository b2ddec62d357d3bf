/*
 * Steps through views by mapping each ViewFlowEnum to a function that turns a ButtonEnum into a
 * FlowEvaluationResult. ExecuteFlow runs one view flow together with such a function.
 */
using System;
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface INavigationFlow : IFlow
    {
        IFlowMachine FlowMachine { get;  }

        Func<ButtonEnum, FlowEvaluationResult> StartEvaluationFunc { get; }

        NavigationEnum StartNavigationEnum { get; }

        Dictionary<ViewFlowEnum, Func<ButtonEnum, FlowEvaluationResult>> FlowEvaluationFuncs { get; }

        Func<IFlowMachine> FlowMachineGenerationFunc { get; }

        /// <summary>
        /// The types line up so that the ButtonEnum returned by IViewFlow.Execute can be passed to
        /// evaluationFunc.
        /// </summary>
        FlowEvaluationResult ExecuteFlow(IViewFlow viewFlow, Func<ButtonEnum, FlowEvaluationResult> evaluationFunc);

        /// <summary>
        /// Takes the same key type as FlowEvaluationFuncs, which holds the per-view functions.
        /// </summary>
        Func<ButtonEnum, FlowEvaluationResult> GetEvaluationFunc(ViewFlowEnum viewFlowEnum);

        string FlowName { get; }

        void Execute();
    }
}
