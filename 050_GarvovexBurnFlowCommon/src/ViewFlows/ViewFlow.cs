using System;
using System.Security;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// One page of a wizard: Setup prepares its UI config once, then each Execute shows the view
    /// through its displayer and returns the button the view was left with.
    /// </summary>
    public abstract class ViewFlow : IViewFlow
    {
        protected ViewFlow(IFlowTools flowTools, IViewConfig config, IViewDisplayer viewDisplayer)
        {
            FlowTools = flowTools;
            Config = config;
            ViewDisplayer = viewDisplayer;
        }

        public abstract ViewFlowEnum FlowId { get; }
        public IViewConfig Config { get; protected set; }
        public IFlowTools FlowTools { get; protected set; }
        public IViewDisplayer ViewDisplayer { get; set; }
        protected bool SetupHasRun { get; private set; }
        protected Action<string, string> SetStringProperty { get; private set; }
        protected Action<string, SecureString> SetSecureStringProperty { get; private set; }

        public virtual void Setup()
        {
            SetupHasRun = true;
        }

        public void Connect(Action<string, string> setStringPropertyAction, Action<string, SecureString> setSecureStringPropertyAction = null)
        {
            SetStringProperty = setStringPropertyAction;
            SetSecureStringProperty = setSecureStringPropertyAction;
        }

        public ButtonEnum Execute()
        {
            if (!SetupHasRun) Setup();
            FlowTools.FlowManager.CurrentViewDisplayer = ViewDisplayer;
            NavigateBegin();
            ViewDisplayer.Navigate();
            NavigateComplete();
            return MapButton(ViewDisplayer.InputMessage.Action);
        }

        public virtual void NavigateBegin()
        {
        }

        public virtual void NavigateComplete()
        {
        }

        /// <summary>
        /// Apply on a page that is ready to run an action means to go ahead with it.
        /// </summary>
        protected virtual ButtonEnum MapButton(ButtonEnum buttonEnum)
        {
            return buttonEnum == ButtonEnum.Apply ? ButtonEnum.Proceed : buttonEnum;
        }

        protected string GetString(string resource)
        {
            return FlowTools.ResourceHandler.GetStringResource(resource);
        }

        /// <summary>
        /// The pending action as the resources name it, followed by an underscore: install (as
        /// given), UPGRADE_ over an installed version, PATCH_ or the patch removal (as given) for a
        /// patch, else the action itself, e.g. REPAIR_.
        /// </summary>
        protected string LaunchActionName(string install, string removePatch)
        {
            var productConfig = Config.ViewDisplayerArgs.Configuration.ProductConfig;
            var launchAction = productConfig.PendingLaunchAction;
            if (productConfig.IsPatch)
            {
                return launchAction == LaunchAction.Uninstall ? removePatch : "PATCH_";
            }
            if (launchAction == LaunchAction.Install)
            {
                return string.IsNullOrEmpty(productConfig.InstalledVersion) ? install : "UPGRADE_";
            }
            return launchAction.ToString().ToUpperInvariant() + "_";
        }
    }
}
