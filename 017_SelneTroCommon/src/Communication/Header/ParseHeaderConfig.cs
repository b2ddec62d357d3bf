/*
 * Sets the header parsing limits and read timeout, defaulting to a 10-second keep-alive timeout,
 * 100 lines and 16384 bytes.
 */
namespace SelneTro.Common.Communication.Header
{
    public class ParseHeaderConfig
    {
        public ParseHeaderConfig()
        {
            KeepAliveTimeoutMilliseconds = 10000;
            MaxHeaderLines = 100;
            MaxHeaderSizeBytes = 16384;
        }

        public int MaxHeaderSizeBytes { get; set; }

        public int MaxHeaderLines { get; set; }

        public int KeepAliveTimeoutMilliseconds { get; set; }
    }
}
