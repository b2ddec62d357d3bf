using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    /// <summary>
    /// State for the progress view. It shares the product config and progress results objects with
    /// the other views, so changes made here are seen by the later pages.
    /// </summary>
    public class ProgressUiConfig : IUiConfig, IProductConfig
    {
        public ProgressUiConfig(ProductConfig productConfig, ProgressResults progressResults)
        {
            ProductConfig = productConfig;
            ProgressResults = progressResults;
        }

        /// <summary>
        /// The exit code of the operation.
        /// </summary>
        public int Result { get; set; }

        /// <summary>
        /// Operation is a patch
        /// </summary>
        public bool IsPatch { get; set; }

        /// <summary>
        /// Start services if true.
        /// </summary>
        public bool StartServicesWhenInstallationHasCompleted { get; set; }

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
        /// Operation Title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The progress type of the operation.
        /// </summary>
        public string ProgressType { get; set; }

        /// <summary>
        /// Collection of progress of the operation.
        /// </summary>
        public ProgressResults ProgressResults { get; set; }

        /// <summary>
        /// Product Configuration.
        /// </summary>
        public ProductConfig ProductConfig { get; set; }

        public ButtonConfig ButtonConfig { get; set; }
    }
}
