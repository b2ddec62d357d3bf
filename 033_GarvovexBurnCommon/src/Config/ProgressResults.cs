using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Results collected while the operation runs and read later by the finish and failure pages.
    /// </summary>
    public class ProgressResults
    {
        public int Result { get; set; }

        /// <summary>
        /// Failed to remove certificates
        /// </summary>
        public bool CertificateDeletionFailure { get; set; }

        /// <summary>
        /// Failed to remove data files.
        /// </summary>
        public bool DataFileDeletionFailure { get; set; }

        /// <summary>
        /// True if the user wants to close the setup on success.
        /// </summary>
        public bool CloseSetupOnSuccess { get; set; }


        /// <summary>
        ///  Whether the installation requires a restart
        /// </summary>
        public bool RequiresRestart { get; set; }

        public string FailingMsiName { get; set; }
        public BootstrapperApplicationErrorTypes ErrorType { get; set; }
        public string ErrorMessage { get; set; }

        public ProgressResults()
        {
            CertificateDeletionFailure = false;
            DataFileDeletionFailure = false;
            // The service list starts out empty rather than null. The startup error list and the
            // deletion summary stay null until they are set.
            ServiceInformation = new List<ServiceEntity>();
        }
        public List<ServiceEntity> ServiceInformation { get; set; }

        public DirectoryTreeDeletionSummaryEntity DirectoryTreeDeletionSummary { get; set; }

        public List<SerializableKeyValuePairEntity<MsiServiceStartupEnum, string>> MsiServiceStartupErrors { get; set; }

        /// <summary>
        /// Set from ReadyToUninstallUiConfig.RemoveEverything.
        /// </summary>
        public bool UninstallCleanup { get; set; }
    }
}
