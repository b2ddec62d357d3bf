/*
 * Registers under the MEF contract name "ReadyToRemovePatchViewModel" a view model that adds only
 * a typed Configuration accessor to GeneralInformationViewModel. That accessor yields null unless
 * the stored configuration is an UninstallPatchViewConfiguration.
 */
using System.Linq.Expressions;
using System.ComponentModel.Composition;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("ReadyToRemovePatchViewModel")]
    public class ReadyToRemovePatchViewModel : GeneralInformationViewModel
    {
        public UninstallPatchViewConfiguration Configuration { get { return _configuration as UninstallPatchViewConfiguration; } }

        [ImportingConstructor]
        public ReadyToRemovePatchViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
        }
    }
}
