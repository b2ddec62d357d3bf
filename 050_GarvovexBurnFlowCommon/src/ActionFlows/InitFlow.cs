using System.Linq;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    /// <summary>
    /// First step of a run: Setup checks the prerequisites into the config's messages, and the
    /// product's flow reads its command line.
    /// </summary>
    public abstract class InitFlow<TInitFlowConfig, TPrerequisiteFlowHelper> : IInitFlow<TInitFlowConfig, TPrerequisiteFlowHelper>
        where TInitFlowConfig : InitFlowConfig
        where TPrerequisiteFlowHelper : IPrerequisiteFlowHelper
    {
        /// <summary>
        /// Programs that hold the services and files setup replaces.
        /// </summary>
        private static readonly string[] ForbiddenProcesses = { "Taskmgr", "mmc", "procexp64" };

        protected InitFlow(IFlowTools flowTools, TInitFlowConfig initFlowConfig, TPrerequisiteFlowHelper prerequisiteFlowHelper)
        {
            FlowTools = flowTools;
            FlowConfig = initFlowConfig;
            PrerequisiteFlowHelper = prerequisiteFlowHelper;
        }

        public IFlowTools FlowTools { get; }
        public TInitFlowConfig FlowConfig { get; set; }
        public TPrerequisiteFlowHelper PrerequisiteFlowHelper { get; }
        protected bool SetupHasRun { get; private set; }

        /// <summary>
        /// Too little space for the install is an error; less than the recommended space only a
        /// warning.
        /// </summary>
        public virtual void Setup()
        {
            var resources = FlowTools.ResourceHandler;
            var installdir = FlowConfig.CommonProperties.Installdir;
            var messages = FlowConfig.PrerequisiteMessages;
            messages.AddRange(PrerequisiteFlowHelper.ValidateDiskspace(installdir, FlowConfig.RequiredDiskspace, MessageTypeEnum.Error, resources.GetStringResource("PREREQUISITE_ERROR_DISKSPACE")));
            if (!messages.Any())
            {
                messages.AddRange(PrerequisiteFlowHelper.ValidateDiskspace(installdir, FlowConfig.RecommendedDiskspace, MessageTypeEnum.Warning, resources.GetStringResource("PREREQUISITE_WARNING_DISKSPACE")));
            }
            messages.AddRange(PrerequisiteFlowHelper.ValidateRunningProcesses(ForbiddenProcesses));
            messages.AddRange(PrerequisiteFlowHelper.ValidateRunningInstaller());
            SetupHasRun = true;
        }

        public virtual void Execute()
        {
            if (!SetupHasRun) Setup();
            HandleCommandLine();
        }

        protected abstract void HandleCommandLine();
    }
}
