/*
 * Gathers candidate host names, picks a default from a supplied list, and reads a host name from a
 * certificate.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IHostNameHelper
    {
        IEnumerable<HostNameEntity> GetAllHostNames();
        string GetDefaultHostName(List<HostNameEntity> hostNames);
        string GetHostNameFromCertificate();
    }
}
