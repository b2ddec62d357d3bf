using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Database listener page: the addresses and clients the shared repository database listens to.
    /// The listen addresses start from the machine's IP addresses.
    /// </summary>
    public class DatabaseListenerUIConfiguration : BaseViewConfiguration
    {
        public DatabaseListenerUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, List<string> ipAddresses)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            ListenAddresses = ipAddresses == null ? string.Empty : string.Join(",", ipAddresses);
        }

        public bool AdvancedSettings { get; set; }
        public string Hostname { get; set; }
        public string ListenAddresses { get; set; }
        public string ListenAddressesValidationMessage { get; set; }
        public string IpRange { get; set; }
        public string IpRangeValidationMessage { get; set; }
        public string MaxConnections { get; set; }
        public string MaxConnectionsValidationMessage { get; set; }
    }
}
