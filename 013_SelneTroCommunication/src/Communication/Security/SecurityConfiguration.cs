/*
 * Holds the security settings shared by every connection: the headers to inject, the SSL mode, and
 * a header-parsing config that starts as a new default instance and can be replaced. The
 * constructor is internal, so only this assembly creates instances.
 */
using SelneTro.Communication.Communication.Header;

namespace SelneTro.Communication.Communication.Security
{
    public class SecurityConfiguration
    {
        private ParseHeaderConfig _parseConfig = new ParseHeaderConfig();
        internal SecurityConfiguration(IHeaderContainer headers, SslConnection sslConnection)
        {
            SslConnection = sslConnection;
            HeadersToInject = headers;
        }

        public virtual ParseHeaderConfig ParseConfig
        {
            get { return _parseConfig; }
            set { _parseConfig = value; }
        }

        public virtual IHeaderContainer HeadersToInject { get; private set; }

        public virtual SslConnection SslConnection { get; private set; }
    }
}
