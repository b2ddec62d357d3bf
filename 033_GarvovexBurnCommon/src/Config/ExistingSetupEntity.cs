using Garvovex.Burn.Common.Enums;
using System.Security;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Facts found about an installation that is already present, used to prefill and limit the
    /// pages.
    /// </summary>
    public class ExistingSetupEntity
    {
        public ExistingSetupEntity()
        {
            // Services are assumed to be running until detection says otherwise, so stop and
            // restart steps are not skipped by default.
            ServicesAreRunning = true;
            DestinationEntity = new DestinationEntity();
        }

        /// <summary>
        /// The existing username for the installation.
        /// </summary>
        public string ExistingUserName { get; set; }

        /// <summary>
        /// The existing PerUser indication.
        /// </summary>
        public bool ExistingUseUserName { get; set; }

        /// <summary>
        /// Whether the repository role is central or not currently.
        /// </summary>
        public bool RepositoryRoleIsCentral { get; set; }

        /// <summary>
        /// Indicates if the services is running.
        /// </summary>
        public bool ServicesAreRunning { get; set; }

        /// <summary>
        /// Whether the webserver exists or not.
        /// </summary>
        public bool WebserverExists { get; set; }

        public RimNodeTypeEnum RimNodeType { get; set; }
        public DestinationEntity DestinationEntity { get; set; }
    }
}
