/*
 * Declares the desktop-only command-line switches on top of the shared argument base. Each
 * property is bound by a Command attribute that lists its accepted spellings and the names of the
 * validators that gate it.
 */
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.Config.Bundle;

namespace Garvovex.Burn.Common.Sense.Config.Bundle
{
    public class DesktopCommandLineArguments : BaseCommandLineArguments
    {
        [Command(new[] { "storagepath" }, "", true, Validators = new[] { "OnlyValidIfModifyOrInstallValidator", "NewInstallValidator" })]
        public string StoragePath { get; set; }

        /// <summary>
        /// Three spellings map to this one property: bundleinstall, binstall and bi.
        /// </summary>
        [Command(new[] { "bundleinstall", "binstall", "bi" }, "", true, Validators = new[] { "OnlyValidIfInstallOrUpgradeValidator" })]
        public string BundleInstall { get; set; }

        [Command(new[] { "accepteula" }, "", true, Validators = new[] { "OnlyValidIfInstallOrUpgradeValidator" })]
        public string AcceptEula { get; set; }
    }
}
