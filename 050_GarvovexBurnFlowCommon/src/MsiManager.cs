using System;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Asks Windows Installer about installed products.
    /// </summary>
    public class MsiManager : IMsiManager
    {
        private readonly IBurnLogger _logger;

        public MsiManager(IBurnLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Where the installed product of the upgrade code lives; empty when none is installed.
        /// </summary>
        public string GetInstalldir(string upgradeGuid)
        {
            try
            {
                return ProductInstallation.GetRelatedProducts(upgradeGuid).Select(product => product.InstallLocation)
                    .FirstOrDefault(location => !string.IsNullOrEmpty(location)) ?? string.Empty;
            }
            catch (Exception exception)
            {
                _logger.AppendToLog("Could not read the install folder of " + upgradeGuid + ": " + exception.Message);
                return string.Empty;
            }
        }
    }
}
