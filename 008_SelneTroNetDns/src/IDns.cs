using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace SelneTro.Net.Dns
{
    /// <summary>
    /// Name resolution through the DNS servers of this machine's network interfaces.
    /// </summary>
    public interface IDns
    {
        IEnumerable<string> GetHostNamesParallel();
        IPHostEntry GetHostEntry(string hostName);
        Task<IPHostEntry> GetHostEntryAsync(string hostName);
        Task<IPHostEntry> GetHostEntryParallellAsync(string hostName);
        IEnumerable<IPAddress> GetLocalAddresses();
    }
}
