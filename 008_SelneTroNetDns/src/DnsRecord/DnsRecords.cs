using System.Net;

namespace SelneTro.Net.Dns.DnsRecord
{
    /// <summary>
    /// A record of a type this library does not read further.
    /// </summary>
    public class OtherRecord : IDnsRecord
    {
        /// <summary>
        /// AddressRecord and DomainNameRecord derive from this, so a test for OtherRecord matches
        /// every record that Parse returns.
        /// </summary>
        public OtherRecord(string name, RecordType recordType, int timeToLive)
        {
            Name = name;
            RecordType = recordType;
            TimeToLive = timeToLive;
        }

        public string Name { get; }
        public RecordType RecordType { get; }
        public int TimeToLive { get; }
    }

    /// <summary>
    /// An A or AAAA record; Address is built from the 4 or 16 bytes of the record data.
    /// </summary>
    public class AddressRecord : OtherRecord, IAddressRecord
    {
        public AddressRecord(string name, RecordType recordType, int timeToLive, IPAddress address) : base(name, recordType, timeToLive)
        {
            Address = address;
        }

        public IPAddress Address { get; }
    }

    /// <summary>
    /// A PTR record; the name in its data is read with compression pointers followed.
    /// </summary>
    public class DomainNameRecord : OtherRecord, IDomainNameRecord
    {
        public DomainNameRecord(string name, RecordType recordType, int timeToLive, string pointerDomainName) : base(name, recordType, timeToLive)
        {
            PointerDomainName = pointerDomainName;
        }

        public string PointerDomainName { get; }
    }
}
