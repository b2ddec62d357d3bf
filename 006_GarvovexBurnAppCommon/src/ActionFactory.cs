/*
 * Maps each Burn launch action to a handler delegate. Handlers are registered first and looked up
 * later, and an action with no handler yields null instead of an exception.
 */
using System;
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.App.Common
{
    public class ActionFactory
    {
        private readonly Dictionary<LaunchAction, Action> _actions = new Dictionary<LaunchAction, Action>();

        public void RegisterAction(LaunchAction action, Action actionMethod)
        {
            // Dictionary.Add throws if the same action is registered twice.
            _actions.Add(action, actionMethod);
        }

        public Action GetAction(LaunchAction launchAction)
        {
            if (!_actions.ContainsKey(launchAction))
            {
                return null;
            }

            return _actions[launchAction];
        }
    }
}
