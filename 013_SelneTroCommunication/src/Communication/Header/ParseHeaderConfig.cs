/*
 * Limits for header parsing. The defaults are 16384 bytes (16 KiB) of header, 100 header lines,
 * and a keep-alive timeout of 10000 ms, which is ten seconds.
 */
namespace SelneTro.Communication.Communication.Header
{
    public class ParseHeaderConfig
    {
        public int MaxHeaderSizeBytes { get; set; }

        public int MaxHeaderLines { get; set; }

        public int KeepAliveTimeoutMilliseconds { get; set; }

        public ParseHeaderConfig()
        {
            this.KeepAliveTimeoutMilliseconds = 10000;
            this.MaxHeaderLines = 100;
            this.MaxHeaderSizeBytes = 16384;
        }
    }
}
