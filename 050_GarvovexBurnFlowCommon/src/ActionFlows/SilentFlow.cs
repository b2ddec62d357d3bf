using System;
using System.Activities;
using System.Linq;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Exceptions;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    /// <summary>
    /// A run without views: init, then the apply of the pending launch action, then waiting for it
    /// to complete. A failing prerequisite or any error ends the application with an exit code.
    /// </summary>
    public class SilentFlow<TApplyFlow, TInitFlow, TApplyCompleteFlow, TInitFlowConfig, TMsiProperties, TApplyCompleteFlowConfig, TPrerequisiteFlowHelper> : CodeActivity, ISilentFlow
        where TApplyFlow : IApplyFlow
        where TInitFlow : IInitFlow<TInitFlowConfig, TPrerequisiteFlowHelper>
        where TApplyCompleteFlow : IApplyCompleteFlow<TApplyCompleteFlowConfig, TMsiProperties, TInitFlowConfig>
        where TInitFlowConfig : InitFlowConfig
        where TMsiProperties : CommonMsiProperties
        where TApplyCompleteFlowConfig : ApplyCompleteFlowConfig
        where TPrerequisiteFlowHelper : IPrerequisiteFlowHelper
    {
        public SilentFlow(IFlowTools flowTools, TApplyFlow applyFlow, TInitFlow initFlow, TApplyCompleteFlow applyCompleteFlow)
        {
            FlowTools = flowTools;
            ApplyFlow = applyFlow;
            InitFlow = initFlow;
            ApplyCompleteFlow = applyCompleteFlow;
        }

        public IFlowTools FlowTools { get; }
        public TApplyFlow ApplyFlow { get; }
        public TInitFlow InitFlow { get; }
        public TApplyCompleteFlow ApplyCompleteFlow { get; }

        public void Setup()
        {
            // Subscribes to the apply completion before ApplyFlow starts the engine.
            ApplyCompleteFlow.Setup();
        }

        public virtual void Execute()
        {
            try
            {
                Setup();
                InitFlow.Execute();
                // Only an Error message stops the run, and the first one's text becomes the
                // exception message; warnings do not stop it.
                var error = InitFlow.FlowConfig.PrerequisiteMessages.FirstOrDefault(message => message.MessageType == MessageTypeEnum.Error);
                if (error != null)
                {
                    throw new ExitApplicationException(error.Message, ExitCodes.ErrorSystemRequirementsNotMet, null);
                }
                // The launch action comes from the product config and must be set before the apply
                // flow runs.
                ApplyFlow.FlowConfig.LaunchAction = FlowTools.BootstrapperApp.ProductConfig.PendingLaunchAction;
                ApplyFlow.Execute();
                // Blocks until the engine reports that the apply has completed.
                ApplyCompleteFlow.Execute();
            }
            catch (Exception exception) when (!(exception is ExitApplicationException))
            {
                throw new ExitApplicationException(exception.Message, ExitCodes.GeneralSilentWorkflowError, exception);
            }
        }

        /// <summary>
        /// The Windows Workflow entry point; the context is not used, and the whole run completes
        /// within this call.
        /// </summary>
        protected override void Execute(CodeActivityContext context)
        {
            Execute();
        }
    }
}
