/*
 * Extends the generic install summary with Sense results: certificate deletions, service startup
 * information, a directory-tree deletion summary, and flags for data collection and full removal.
 * The constructor only forwards its arguments to the base. Each added property keeps its default
 * (null lists and entity, false flags) until a caller sets it.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Config.Bundle;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Sense.Config.Bundle;
using Garvovex.Burn.Common.Sense.Entities;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    public class InstallSummaryUIConfiguration : GenericInstallSummaryUIConfiguration
    {
        public List<DeleteCertificateResult> DeleteCertificateResult { get; set; }

        public bool CollectData { get; set; }
        public bool ServiceStartupInformationIsVisible { get; set; }
        public List<ServiceEntity> ServiceInformation { get; set; }
        public bool RemoveEverything { get; set; }
        public DirectoryTreeDeletionSummaryEntity DirectoryTreeDeletionSummary { get; set; }

        /// <summary>
        /// Sets none of the properties added above.
        /// </summary>
        public InstallSummaryUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup) : base(resourceHandler, productConfiguration, existingSetup)
        {
        }
    }
}
