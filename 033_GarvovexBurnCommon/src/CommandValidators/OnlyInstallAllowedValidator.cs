/*
 * Rejects a command unless the launch action is Install, returning a message that names the
 * command's first text, or an empty string when valid.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.CommandValidators
{
    public class OnlyInstallAllowedValidator : BaseValidator
    {
        public override string Name => "OnlyValidIfInstallValidator";

        public OnlyInstallAllowedValidator(IFlowTools flowTools) : base(flowTools)
        { }

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            // Expects the launch action at index 1 of objects; a missing or non-LaunchAction
            // element throws.
            if ((LaunchAction) objects[1] != LaunchAction.Install)
            {
                return string.Format("Parameter {0} is only supported for installation or upgrade (not modify / repair / uninstall).", commandEntity.CommandText[0]);
            }
            return string.Empty;
        }
    }
}
