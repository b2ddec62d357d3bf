using System.Linq;
using System.Net;
using System.Threading.Tasks;
using SelneTro.ExtendedFramework.Tasks;
using SelneTro.Net.Dns;
using SelneTro.Net.Dns.DnsRecord;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    /// <summary>
    /// The two lookups the light wrapper makes with its DNS client; unlike 008's DnsWrapper it
    /// writes no log.
    /// </summary>
    public partial class LightDnsWrapper
    {
        /// <summary>
        /// The name of the first PTR answer for the address; null when there is none.
        /// </summary>
        private Task<string> GetNameFromIPAddressAsync(IPAddress address)
        {
            return Task<IDnsMessage>.Factory.FromAsync<string, RecordType>(_dnsClient.BeginResolve, _dnsClient.EndResolve, address.GetReverseLookupAddress(), RecordType.Ptr, null)
                .Then(message => message?.AnswerRecords.OfType<IDomainNameRecord>().FirstOrDefault()?.PointerDomainName);
        }

        /// <summary>
        /// An entry with the first address answer (AAAA when only IPv6 servers exist); null when
        /// there is none.
        /// </summary>
        private Task<IPHostEntry> GetHostEntryFromNameAsync(string hostName)
        {
            return Task<IDnsMessage>.Factory.FromAsync<string, RecordType>(_dnsClient.BeginResolve, _dnsClient.EndResolve, hostName, _isIPv6 ? RecordType.Aaaa : RecordType.A, null)
                .Then(message =>
                {
                    var record = message?.AnswerRecords.OfType<IAddressRecord>().FirstOrDefault();
                    return record != null ? CreateHostEntry(hostName, record.Address) : null;
                });
        }
    }
}
