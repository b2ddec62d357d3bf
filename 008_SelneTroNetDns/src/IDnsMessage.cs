using System.Collections.Generic;
using SelneTro.Net.Dns.DnsRecord;

namespace SelneTro.Net.Dns
{
    /// <summary>
    /// A DNS response message.
    /// </summary>
    public interface IDnsMessage
    {
        IList<IDnsRecord> AnswerRecords { get; }
    }
}
