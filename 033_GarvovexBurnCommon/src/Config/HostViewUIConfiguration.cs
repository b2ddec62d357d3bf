using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Host name page; its names and choice come from the host names found at start.
    /// </summary>
    public class HostViewUIConfiguration : BaseViewConfiguration
    {
        public HostViewUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, RepositoryRoleUIConfiguration repositoryRoleUiConfiguration, InitHostNameConfiguration initHostNameConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            RepositoryRoleUiConfiguration = repositoryRoleUiConfiguration;
            // With no host name configuration both stay null; the list is the one it holds,
            // shared, not copied.
            HostNames = initHostNameConfiguration?.HostNames;
            SelectedHostName = initHostNameConfiguration?.SelectedHostName;
        }

        public RepositoryRoleUIConfiguration RepositoryRoleUiConfiguration { get; set; }
        public List<HostNameEntity> HostNames { get; set; }
        public string SelectedHostName { get; set; }
    }
}
