namespace SelneTro.Communication.Communication.Header
{
    /// <summary>
    /// The value of a Cache-Control header as received.
    /// </summary>
    public class CacheControlHeader
    {
        public CacheControlHeader(string value)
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
