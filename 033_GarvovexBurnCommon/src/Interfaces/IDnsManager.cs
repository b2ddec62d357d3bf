/*
 * Same signature as System.Net.Dns.GetHostEntry, behind an interface.
 */
using System.Net;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IDnsManager
    {
        IPHostEntry GetHostEntry(string hostNameOrAddress);
    }
}
