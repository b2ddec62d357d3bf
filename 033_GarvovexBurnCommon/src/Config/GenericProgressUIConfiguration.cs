/*
 * Holds the state of a progress view and builds the summary and error view configurations it owns
 * from its three constructor arguments, so all three objects share one resource handler, product
 * configuration and existing setup. Result, IsPatch, the service-start flag and the close and
 * title settings start at their type defaults; callers set them as the install runs.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class GenericProgressUIConfiguration : BaseViewConfiguration, IFallbackConfiguration
    {
        public GenericProgressUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            InstallSummaryUiConfiguration = new GenericInstallSummaryUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            GeneralErrorUiConfiguration = new ErrorUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            // Both deletion-failure flags start false, so a run in which nothing fails reports no
            // deletion problem.
            CertificateDeletionFailure = false;
            DataFileDeletionFailure = false;
        }

        public int Result { get; set; }

        public bool IsPatch { get; set; }

        public bool StartServicesWhenInstallationHasCompleted { get; set; }

        public bool CertificateDeletionFailure { get; set; }

        public bool DataFileDeletionFailure { get; set; }

        public virtual GenericInstallSummaryUIConfiguration InstallSummaryUiConfiguration { get; set; }
        public bool CloseSetupOnSuccess { get; set; }
        public string Title { get; set; }
        public string ProgressType { get; set; }
        public ErrorUIConfiguration GeneralErrorUiConfiguration { get; set; }
    }
}
