/*
 * Holds the texts and message list of an invalid certificate view, plus two requests to remove the
 * client and root certificates and two flags for the outcome of each removal.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class InvalidCertificateUIConfiguration : BaseViewConfiguration
    {
        public InvalidCertificateUIConfiguration(IResourceHandler resourceHandler,
                                                 ProductConfiguration productConfiguration,
                                                 ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // The list starts empty rather than null, so callers can add messages straight away.
            ValidationMessageEntities = new List<ValidationMessageEntity>();
            RemoveClientCertificate = false;
            RemoveRootCertificate = false;
            // The removed flags start true, so when no removal is requested both read as done.
            ClientCertificateRemoved = true;
            RootCertificateRemoved = true;
        }

        public string Title { get; set; }
        public string Information { get; set; }
        public string InformationRimNode { get; set; }
        public string InformationReleaseNotes { get; set; }
        public List<ValidationMessageEntity> ValidationMessageEntities { get; set; }
        public bool RemoveClientCertificate { get; set; }
        public bool RemoveRootCertificate { get; set; }
        public bool ClientCertificateRemoved { get; set; }
        public bool RootCertificateRemoved { get; set; }
    }
}
