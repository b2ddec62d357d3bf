/*
 * Carries per-connection security settings: the headers to inject and the SSL connection, both
 * fixed at construction, plus a replaceable ParseHeaderConfig. The parse config starts as a fresh
 * instance with the default limits, and all three members are virtual.
 */
using SelneTro.Common.Communication.Proxy;
using SelneTro.Common.Communication.Header;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.Security
{
    public class SecurityConfiguration
    {
        /// <summary>
        /// Only code in the same assembly can create an instance.
        /// </summary>
        internal SecurityConfiguration(IHeaderContainer headers, SslConnection sslConnection)
        {
            SslConnection = sslConnection;
            HeadersToInject = headers;
        }

        private ParseHeaderConfig _parseConfig = new ParseHeaderConfig();
        public virtual ParseHeaderConfig ParseConfig
        {
            get { return _parseConfig; }
            set { _parseConfig = value; }
        }

        public virtual IHeaderContainer HeadersToInject { get; private set; }

        public virtual SslConnection SslConnection { get; private set; }
    }
}
