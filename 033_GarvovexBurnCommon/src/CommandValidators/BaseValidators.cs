/*
 * Checks single command-line arguments against the context the bootstrapper was launched in. Every
 * validator derives from BaseValidator: its Validate checks the shape of the context array, skips
 * the rule when the flag at index 3 is false, and otherwise calls the subclass's DoValidation. A
 * subclass returns an empty string to accept the argument or a message to reject it. Validate
 * turns any message into a CommandValidationFailedException that carries the validator's Name. The
 * array holds five values by position: a bool at index 0, a LaunchAction at index 1, a string at
 * index 2 that is compared with empty, and a bool at index 3; none of these validators reads index
 * 4.
 */
using System;
using System.Linq;
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.Interfaces;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.CommandValidators
{
    /// <summary>
    /// Template for every validator: Validate is the public entry point, DoValidation holds the
    /// rule, and Name labels the rule in the thrown exception.
    /// </summary>
    public abstract class BaseValidator : ICommandValidator
    {
        /// <summary>
        /// Tool access shared with subclasses; of the validators here, only IsValidPathValidator
        /// uses it.
        /// </summary>
        protected readonly IFlowTools FlowTools;

        public abstract String Name { get; }

        protected BaseValidator(IFlowTools flowTools)
        {
            FlowTools = flowTools;
        }

        /// <summary>
        /// Returns true or throws, never false. It returns true when the rule is switched off or
        /// DoValidation returns null or empty, and throws CommandValidationFailedException
        /// otherwise. Subclasses cast array elements directly, so an element of the wrong type
        /// fails with an InvalidCastException rather than a validation message.
        /// </summary>
        public virtual bool Validate(ICommandEntity commandEntity, params object[] objects)
        {
            // The length check protects the fixed indexes 0 to 4 that subclasses read.
            if (objects.Length != 5)
                throw new ArgumentException("Invalid number of parameters");

            // A false flag at index 3 accepts the argument without running the subclass rule.
            if ((bool)objects[3] == false)
                return true;

            var returnValue = DoValidation(commandEntity, objects);

            if (String.IsNullOrEmpty(returnValue))
                return true;

            throw new CommandValidationFailedException(Name, commandEntity, returnValue);
        }

        /// <summary>
        /// Return null or empty to accept; any other text becomes the failure message of the
        /// exception.
        /// </summary>
        protected abstract String DoValidation(ICommandEntity commandEntity, object[] objects);
    }

    public class IsBooleanValidator : BaseValidator
    {
        public override string Name
        {
            get { return "IsValidBooleanValidator"; }
        }

        public IsBooleanValidator(IFlowTools flowTools) : base(flowTools) {}

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            // Arguments not flagged as boolean always pass.
            if (!commandEntity.IsBoolean) return string.Empty;
            // The match is exact and case-sensitive: "yes" and "0" pass, but "Yes" or " true"
            // fail, and a null Value matches no entry and is rejected.
            if (new[] { "1", "yes", "true", "0", "no", "false" }.Any(x => x.Equals(commandEntity.Value))) return string.Empty;

            // CommandText[0] names the argument in the message, so CommandText needs at least one
            // entry for the error to be built.
            return string.Format("The command line argument {0} can not be interpreted as true or false",
                                 commandEntity.CommandText[0]);
        }
    }

    public class IsValidPathValidator : BaseValidator
    {
        public override string Name
        {
            get { return "IsValidPathValidator"; }
        }

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            try
            {
                // The resolved path is discarded and the call serves only as a test; any exception
                // it raises, whatever the cause, is reported as an invalid path.
                FlowTools.FileSystemManager.GetFullPath(commandEntity.Value);
            }
            catch(Exception)
            {
                return string.Format("The value of argument {0} is not a valid path", commandEntity.CommandText[0]);
            }

            return string.Empty;
        }

        public IsValidPathValidator(IFlowTools flowTools) : base(flowTools) {}
    }

    public class NotUninstallValidator : BaseValidator
    {
        public override string Name
        {
            get { return "NotUninstallValidator"; }
        }

        public NotUninstallValidator(IFlowTools flowTools) : base(flowTools) {}

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            if ((bool)objects[3] == false)
                return string.Empty;

            // The argument is rejected only when the action at index 1 is Uninstall; every other
            // action passes.
            if ((LaunchAction) objects[1] != LaunchAction.Uninstall)
                return string.Empty;

            return string.Format("Argument {0} cannot be combined with the uninstall command",
                                 commandEntity.CommandText[0]);
        }
    }

    public class OnlyValidIfUninstallValidator : BaseValidator
    {
        public override string Name
        {
            get { return "OnlyValidIfUninstallValidator"; }
        }

        public OnlyValidIfUninstallValidator(IFlowTools flowTools) : base(flowTools) {}

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            // Every action other than Uninstall, such as Install, Modify or Repair, rejects the
            // argument.
            if ((LaunchAction) objects[1] != LaunchAction.Uninstall)
                return string.Format("Argument {0} is only supported when started as uninstall",
                                     commandEntity.CommandText[0]);

            return string.Empty;
        }
    }

    public class NoUpgradeAllowedValidator : BaseValidator
    {
        public override string Name
        {
            get { return "NewInstallValidator"; }
        }

        public NoUpgradeAllowedValidator(IFlowTools flowTools) : base(flowTools) {}

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            // Only an exactly empty string at index 2 passes; any text there, such as "1.0",
            // rejects the argument.
            if (!((string) objects[2]).Equals(string.Empty))
                return string.Format("Argument {0} is only supported for clean installations (where no existing version exists on the machine).", commandEntity.CommandText[0]);

            return string.Empty;
        }
    }

    public class OnlyValidIfInstallOrUpgradeValidator : BaseValidator
    {
        public override string Name
        {
            get { return "OnlyValidIfInstallOrUpgradeValidator"; }
        }

        public OnlyValidIfInstallOrUpgradeValidator(IFlowTools flowTools) : base(flowTools) {}

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            // Only LaunchAction.Install passes; Modify, Repair and Uninstall are all rejected.
            if ((LaunchAction) objects[1] != LaunchAction.Install)
                return "Parameter " + commandEntity.CommandText[0] +
                       " is only supported for installation or upgrade (not repair or uninstall).";

            return string.Empty;
        }
    }

    public class OnlyValidIfModifyOrInstallValidator : BaseValidator
    {
        public override string Name
        {
            get { return "OnlyValidIfModifyOrInstallValidator"; }
        }

        public OnlyValidIfModifyOrInstallValidator(IFlowTools flowTools) : base(flowTools) {}

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            // Modify and Install pass; any other action, such as Repair or Uninstall, is rejected.
            if ((LaunchAction) objects[1] != LaunchAction.Modify && (LaunchAction) objects[1] != LaunchAction.Install)
                return string.Format("Command {0} is only supported if running modify/install", commandEntity.CommandText[0]);

            return string.Empty;
        }
    }

    public class OnlyValidIfModifyValidator : BaseValidator
    {
        public override string Name
        {
            get { return "OnlyValidIfModifyValidator"; }
        }

        public OnlyValidIfModifyValidator(IFlowTools flowTools) : base(flowTools) {}

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            // Only LaunchAction.Modify passes.
            if ((LaunchAction) objects[1] != LaunchAction.Modify)
                return string.Format("Command {0} only supports to be used when started as modify", commandEntity.CommandText[0]);

            return string.Empty;
        }
    }

    public class SilentRequiredValidator : BaseValidator
    {
        public override string Name
        {
            get { return "SilentRequiredValidator"; }
        }

        public SilentRequiredValidator(IFlowTools flowTools) : base(flowTools) {}

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            // Index 0 is unboxed as a bool, and false rejects the argument.
            if (!(bool) objects[0])
                return string.Format("Command {0} is not supported when not running in silent mode.", commandEntity.CommandText[0]);

            return string.Empty;
        }
    }


    public class OnlyValidIfModifyOrUpgradeValidator : BaseValidator
    {
        public override string Name
        {
            get { return "OnlyValidIfModifyOrUpgradeValidator"; }
        }

        public OnlyValidIfModifyOrUpgradeValidator(IFlowTools flowTools) : base(flowTools) { }

        protected override string DoValidation(ICommandEntity commandEntity, object[] objects)
        {
            bool notModifyOrInstall = (LaunchAction)objects[1] != LaunchAction.Modify && (LaunchAction)objects[1] != LaunchAction.Install;
            // Index 2 is read only for Install, because && stops before the string comparison when
            // the action differs.
            bool cleanInstall = (LaunchAction)objects[1] == LaunchAction.Install && ((string)objects[2]).Equals(string.Empty);

            // Traced: Modify passes; Install with "1.0" at index 2 passes; Install with an empty
            // string there counts as a clean install and fails; Repair or Uninstall fails because
            // notModifyOrInstall is true.
            if (!(notModifyOrInstall || cleanInstall))
                return string.Empty;

            return string.Format("Command(s) {0} is/are only supported if running modify or upgrade", commandEntity.CommandText[0]);

        }
    }
}
