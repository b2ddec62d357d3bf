namespace SelneTro.Communication.Communication.Header
{
    /// <summary>
    /// The value of a Forwarded header (RFC 7239) as received.
    /// </summary>
    public class ForwardedHeader
    {
        public ForwardedHeader(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString()
        {
            return Value;
        }
    }
}
