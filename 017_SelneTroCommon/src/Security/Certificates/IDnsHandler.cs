/*
 * Resolves DNS machine names for localhost, a machine name, an IP endpoint or a URI, and fetches
 * host entries by hostname.
 */
using System;
using System.Net;

namespace SelneTro.Common.Security.Certificates
{
    public interface IDnsHandler
    {
        string FindDnsMachineForLocalhost();
        string FindDnsMachineFor(string machineName);
        string FindDnsMachineFor(IPEndPoint endPoint);
        string FindDnsMachineFor(Uri uri);
        IPHostEntry GetHostEntry(string hostname);
    }
}
