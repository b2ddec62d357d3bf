using System.Threading;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Messaging;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    /// <summary>
    /// Ends a run once the engine's apply has completed. Setup starts listening for the
    /// completion, so it runs before the apply; Execute waits for it and keeps a failing status as
    /// the exit value. After a rollback the progress view is left with Cancel.
    /// </summary>
    public class ApplyCompleteFlow<TApplyCompleteFlowConfig, TMsiProperties, TInitFlowConfig> : IApplyCompleteFlow<TApplyCompleteFlowConfig, TMsiProperties, TInitFlowConfig>
        where TApplyCompleteFlowConfig : ApplyCompleteFlowConfig
        where TMsiProperties : CommonMsiProperties
        where TInitFlowConfig : InitFlowConfig
    {
        /// <summary>
        /// Starts unsignaled, so Execute blocks until the completion handler sets it.
        /// </summary>
        private readonly ManualResetEvent _applyCompleted = new ManualResetEvent(false);
        private InstallCompletedEventArgs _installCompleted;

        public ApplyCompleteFlow(IFlowTools flowTools, TApplyCompleteFlowConfig flowConfig, TMsiProperties msiProperties, TInitFlowConfig initFlowConfig)
        {
            FlowTools = flowTools;
            FlowConfig = flowConfig;
            MsiProperties = msiProperties;
            InitFlowConfig = initFlowConfig;
        }

        public IFlowTools FlowTools { get; }
        public TApplyCompleteFlowConfig FlowConfig { get; }
        public TMsiProperties MsiProperties { get; set; }
        public TInitFlowConfig InitFlowConfig { get; set; }
        protected bool SetupHasRun { get; private set; }

        public virtual void Setup()
        {
            // This must be subscribed before the apply starts; a completion raised before the
            // subscription is missed, and Execute then waits forever.
            FlowTools.MessageHelper.InstallCompletedReceived += OnInstallCompleted;
            SetupHasRun = true;
        }

        public virtual void Execute()
        {
            // There is no timeout. When Setup has not run, nothing sets the event.
            _applyCompleted.WaitOne();
            FlowTools.BurnLogger.AppendToLog("Apply completed with status {0}, rollback: {1}.", _installCompleted.Success, _installCompleted.Rollback);
            // The first failure wins: an exit value that is already non-zero is kept.
            if (_installCompleted.Success != 0 && FlowTools.BootstrapperApp.ExitValue == 0)
            {
                FlowTools.BootstrapperApp.ExitValue = _installCompleted.Success;
            }
        }

        private void OnInstallCompleted(object sender, InstallCompletedEventArgs installCompleted)
        {
            // Stored before Set, so Execute finds it once it wakes.
            _installCompleted = installCompleted;
            _applyCompleted.Set();
            if (installCompleted.Rollback)
            {
                // Cancel makes the progress evaluation go to the failure view.
                FlowTools.FlowManager.RetrieveDialogOutput(new InputMessage { Action = ButtonEnum.Cancel });
            }
        }
    }
}
