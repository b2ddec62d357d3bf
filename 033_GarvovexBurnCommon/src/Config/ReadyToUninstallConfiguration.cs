/*
 * Extends the general information view with uninstall choices: removing everything, removing the
 * client certificate, the current and service user names, the service password and a data
 * collection flag. The constructor sets the user names and validation message to empty rather than
 * null and every choice to off, except CollectData, which starts true.
 */
using System.Security;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class ReadyToUninstallConfiguration : GeneralInformationConfiguration
    {
        public ReadyToUninstallConfiguration(IResourceHandler resourceHandler,
                                             ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            RemoveEverything = false;
            IsRemoveEverythingVisible = false;
            RemoveClientCertificate = false;
            CurrentServiceUserName = string.Empty;
            CurrentUserName = string.Empty;
            ValidationMessage = string.Empty;
            CurrentUserIsServiceUser = false;
            CollectData = true;
        }

        public string ValidationMessage { set; get; }
        public string CurrentServiceUserName { get; set; }
        public string CurrentUserName { get; set; }       
        public bool RemoveEverything { set; get; }       
        public bool IsRemoveEverythingVisible { set; get; }       
        public bool RemoveClientCertificate { get; set; }
        /// <summary>
        /// The constructor does not set it, so it stays null until a caller supplies the password.
        /// </summary>
        public SecureString CurrentServicePassword { set; get; }
        public bool CurrentUserIsServiceUser { set; get; }
        public bool CollectData { get; set; }
        public string InstallerId { get; set; }
    }
}
