/*
 * Extends the general information view with the details of a failed install: the failing MSI, log
 * file, message, error type and result code. Every added member starts at its default, so
 * CollectData is false here, unlike the true set by the ready-to-install and ready-to-uninstall
 * configurations.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class InstallFailureUIConfiguration : GeneralInformationConfiguration
    {
        public InstallFailureUIConfiguration(IResourceHandler resourceHandler,
                                             ProductConfiguration productConfiguration,
                                             ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        public GeneralInformationViewEnum ViewType { get; set; }
        public string FailingMsiName { get; set; }
        public string SetupLogFile { get; set; }
        public string ErrorMessage { get; set; }
        public BootstrapperApplicationErrorTypes ErrorType { get; set; }
        public int Result { get; set; }
        public bool CollectData { get; set; }
    }
}
