namespace SelneTro.Net.Dns.DnsRecord
{
    /// <summary>
    /// A resource record of a DNS message.
    /// </summary>
    public interface IDnsRecord
    {
        string Name { get; }
        RecordType RecordType { get; }
        int TimeToLive { get; }
    }

    /// <summary>
    /// A record holding an address (A, AAAA).
    /// </summary>
    public interface IAddressRecord : IDnsRecord
    {
        System.Net.IPAddress Address { get; }
    }

    /// <summary>
    /// A record pointing at a domain name (PTR).
    /// </summary>
    public interface IDomainNameRecord : IDnsRecord
    {
        string PointerDomainName { get; }
    }
}
