using System.Security;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    /// <summary>
    /// Hands the MSI properties to the engine and starts its plan and apply of the launch action.
    /// </summary>
    public class ApplyFlow : IApplyFlow
    {
        public ApplyFlow(IFlowTools flowTools, ApplyFlowConfig applyFlowConfig)
        {
            FlowTools = flowTools;
            FlowConfig = applyFlowConfig;
        }

        public IFlowTools FlowTools { get; }
        public ApplyFlowConfig FlowConfig { get; }
        protected bool SetupHasRun { get; private set; }

        /// <summary>
        /// Reads the property dictionaries from the MSI properties object as it stands now.
        /// </summary>
        public virtual void Setup()
        {
            var propertyRetriever = FlowTools.MsiPropertyRetriever;
            FlowConfig.StringProperties = propertyRetriever.GetPropertyDictionary<string>(FlowConfig.CommonMsiProperties);
            FlowConfig.BoolProperties = propertyRetriever.GetPropertyDictionary<bool>(FlowConfig.CommonMsiProperties);
            FlowConfig.SecureStringProperties = propertyRetriever.GetPropertyDictionary<SecureString>(FlowConfig.CommonMsiProperties);
            SetupHasRun = true;
        }

        /// <summary>
        /// With a serialization folder chosen, the properties are also kept in it for later runs.
        /// </summary>
        public virtual void Execute()
        {
            if (!SetupHasRun) Setup();
            var propertyHandler = FlowTools.PropertyHandler;
            propertyHandler.SetProperties(FlowConfig.StringProperties, propertyHandler.AddStringProperty);
            propertyHandler.SetProperties(FlowConfig.BoolProperties, propertyHandler.AddBoolProperty);
            propertyHandler.SetProperties(FlowConfig.SecureStringProperties, propertyHandler.AddSecureStringProperty);
            var serializationFolder = FlowConfig.InitFlowConfig.SerializationFolder;
            if (!string.IsNullOrEmpty(serializationFolder))
            {
                SerializeMsiProperties(serializationFolder + FileConstants.INSTALLINFO_FILE_NAME);
            }
            // The engine plans each package with its feature's request state, so the features are
            // evaluated for the action planned; a modify keeps the features the command line named.
            FlowTools.FeatureHandler.Evaluate(FlowConfig.LaunchAction, true);
            FlowTools.BootstrapperApp.ApplyLaunchAction(FlowConfig.LaunchAction);
        }

        protected virtual void SerializeMsiProperties(string serializationPath)
        {
            FlowTools.FileDataAccess.SaveEntity(serializationPath, (CommonMsiProperties)FlowConfig.CommonMsiProperties);
        }
    }
}
