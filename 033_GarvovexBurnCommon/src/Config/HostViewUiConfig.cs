/*
 * Settings for a host-name selection view: a list of host entries, empty at construction, and the
 * name the user selected.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public class HostViewUiConfig : BaseUiConfig
    {
        public HostViewUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
            HostNames = new List<HostNameEntity>();
        }

        public string SelectedHostName { get; set; }

        public List<HostNameEntity> HostNames { get; set; }
    }
}
