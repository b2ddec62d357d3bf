/*
 * Replaces the base DNS handler's local host lookup with a fixed "localhost" entry; the Autofac
 * container in WebSocketFactory registers it as the IDnsHandler.
 */
using SelneTro.Communication;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.JsonRpc
{
    internal class SafeDns : DnsHandler
    {
        public SafeDns(ILocalHostInfoPersistence localHostInfoPersistence) : base(localHostInfoPersistence)
        {
        }

        protected override LocalHostInfo GetLocalHostInfo()
        {
            return DefaultLocalhostInfo;
        }

        /// <summary>
        /// One instance, shared across all calls and all handlers.
        /// </summary>
        private static readonly LocalHostInfo DefaultLocalhostInfo = new LocalHostInfo("localhost");
    }
}
