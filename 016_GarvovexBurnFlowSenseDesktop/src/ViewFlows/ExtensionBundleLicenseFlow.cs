/*
 * Licence page for the extension bundles: the shared LicenseFlow with its own flow id and
 * constructor pass-through.
 */
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Flow.Common.ViewFlows;

namespace Garvovex.Burn.Flow.Sense.Desktop.ViewFlows
{
    public class ExtensionBundleLicenseFlow : LicenseFlow
    {
        /// <summary>
        /// This id lets navigation tell this page apart from the product licence page that uses the
        /// same base flow.
        /// </summary>
        public override ViewFlowEnum FlowId { get { return ViewFlowEnum.ExtensionLicense; } }

        public ExtensionBundleLicenseFlow(IFlowTools flowTools, LicenseFlowConfig licenseConfig, IViewDisplayer viewDisplayer)
            : base(flowTools, licenseConfig, viewDisplayer)
        {
        }
    }
}
