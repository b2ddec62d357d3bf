using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// The host names found at start and the one chosen by default.
    /// </summary>
    public class InitHostNameConfiguration
    {
        public List<HostNameEntity> HostNames { get; set; }
        public string SelectedHostName { get; set; }
    }
}
