/*
 * Resolves DNS machine names for the local host, a machine name, an IP endpoint or a Uri, and
 * returns the IPHostEntry for a hostname.
 */
namespace SelneTro.Communication.Security.Certificates
{
    using System;
    using System.Net;
    using System.Net.NetworkInformation;

    public interface IDnsHandler
    {
        string FindDnsMachineForLocalhost();
        string FindDnsMachineFor(string machineName);
        string FindDnsMachineFor(IPEndPoint endPoint);
        string FindDnsMachineFor(Uri uri);
        IPHostEntry GetHostEntry(string hostname);
    }
}
