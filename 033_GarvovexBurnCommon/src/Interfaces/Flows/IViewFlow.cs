/*
 * One view in a navigation sequence, identified by a ViewFlowEnum, whose Execute returns the
 * pressed button.
 */
using System.Security;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IViewFlow
    {
        ViewFlowEnum FlowId { get; }
        IViewConfig Config { get; }
        IFlowTools FlowTools { get; }
        IViewDisplayer ViewDisplayer { get; set; }
        /// <summary>
        /// The SecureString callback defaults to null, so callers that set no secret properties can
        /// omit it.
        /// </summary>
        void Connect(System.Action<string, string> setStringPropertyAction, System.Action<string, SecureString> setSecureStringPropertyAction = null);
        ButtonEnum Execute();
        void NavigateBegin();
        void NavigateComplete();
    }
}
