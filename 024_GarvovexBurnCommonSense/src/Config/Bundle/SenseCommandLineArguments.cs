/*
 * Declares the command-line options for this bundle as string properties, each tagged with a
 * Command attribute that carries its aliases, a flag and the names of its validators. Nothing in
 * this class parses or checks values; that work is driven from the attribute data. Even the yes/no
 * options stay strings and are checked by IsValidBooleanValidator.
 */
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.Config.Bundle;

namespace Garvovex.Burn.Common.Sense.Config.Bundle
{
    public class SenseCommandLineArguments : BaseCommandLineArguments
    {
        [Command(new[] { "-userwithdomain", "-serviceuserwithdomain", "-serviceuser", "-u" }, "", true,
            isBasicCommand: false, Validators = new[] { "SilentRequiredValidator", "NewInstallValidator", "NotUninstallValidator" })]
        public string UserWithDomain { get; set; }

        [Command(new[] { "-userpassword", "-password", "-p" }, "", true,
             isBasicCommand: false, Validators = new[] { "SilentRequiredValidator" })]
        public string Password { get; set; }

        /// <summary>
        /// These five aliases match the first-node constants in SenseCommandLineConstants, so
        /// renaming one here means changing the constant too.
        /// </summary>
        [Command(new[] { "-centralnode", "-cn", "-firstnode", "-f", "-fn" }, "", true,
            isBasicCommand: true, Validators = new[] { "SilentRequiredValidator", "NewInstallValidator", "NotUninstallValidator", "IsValidBooleanValidator" })]
        public string FirstNode { get; set; }

        [Command("-skipstartservices", "", true,
            true, Validators = new[] { "SilentRequiredValidator", "NotUninstallValidator", "IsValidBooleanValidator" })]
        public string SkipStartServicesCommand { get; set; }

        [Command("-skipvalidation", "", true,
             true, Validators = new[] { "IsValidBooleanValidator" })]
        public string SkipValidation { get; set; }


        /// <summary>
        /// This option has no IsValidBooleanValidator, so its value is free text, unlike the
        /// neighbouring options.
        /// </summary>
        [Command(new[] { "-hostname" }, "", true,
            isBasicCommand: false, Validators = new[] { "SilentRequiredValidator", "NotUninstallValidator" })]
        public string HostNameCommand { get; set; }

        /// <summary>
        /// OnlyValidIfUninstallValidator ties this option to uninstall runs, the reverse of the
        /// NotUninstallValidator used on the options above.
        /// </summary>
        [Command(new[] { "-cleanup" }, "", true,
            isBasicCommand: true, Validators = new[] { "SilentRequiredValidator", "OnlyValidIfUninstallValidator", "IsValidBooleanValidator" })]
        public string UninstallCleanupCommand { get; set; }

    }
}
