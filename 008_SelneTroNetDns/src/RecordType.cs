namespace SelneTro.Net.Dns
{
    /// <summary>
    /// DNS resource record types; the values are the type codes used on the wire (RFC 1035, RFC 3596).
    /// </summary>
    public enum RecordType : ushort
    {
        A = 1,
        Ptr = 12,
        Aaaa = 28
    }
}
