using System;

namespace Garvovex.Burn.Common.Interfaces
{
    /// <summary>
    /// Builds the service address for a host name or IP address.
    /// </summary>
    public interface IHostHelper
    {
        Uri GetQmcAddress(string hostNameOrAddress);
    }
}
