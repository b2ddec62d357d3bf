/*
 * Builds a Uri from a host name or address, and lists the local IP addresses.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IHostHelper
    {
        Uri GetQmcAddress(string hostNameOrAddress);
        IEnumerable<IPAddress> GetLocalIpAddresses();
    }
}
