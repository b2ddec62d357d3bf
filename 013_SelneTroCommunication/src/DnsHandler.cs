/*
 * Maps host names, addresses and URIs to a machine host name and caches each answer per Uri. A
 * lookup first checks whether the host is this machine, either by the literal "localhost" or by
 * matching the hostname kept by the persistence service or its DNS-resolved form. Such hosts map
 * to the stored hostname; other hosts map to the canonical name from a DNS lookup. The stored
 * hostname is loaded lazily and reloaded after a failed load.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace SelneTro.Communication
{
    public class DnsHandler : SelneTro.Communication.Security.Certificates.IDnsHandler
    {
        private readonly ConcurrentDictionary<Uri, string> _uriToMachineHost = new ConcurrentDictionary<Uri, string>();

        private System.Lazy<LocalHostInfo> _localHostInfo;
        private readonly System.Lazy<string> _localHostResolved;

        private readonly ILocalHostInfoPersistence _localHostInfoPersistence;

        public DnsHandler(ILocalHostInfoPersistence localHostInfoPersistence)
        {
            InitializeLocalHostInfo();
            // Both lazies run only on first use, so the persistence field assigned after them is
            // already set when their factories run.
            _localHostResolved = new System.Lazy<string>(() => GetLocalHostResolved());
            _localHostInfoPersistence = localHostInfoPersistence;
        }

        private void InitializeLocalHostInfo()
        {
            _localHostInfo = new System.Lazy<LocalHostInfo>(() => GetLocalHostInfo());
        }

        private string GetLocalHostResolved()
        {
            // Falls back to the stored hostname if resolution returns null or fails.
            var hostname = GetLocalHostInfoValue().Hostname;
            IPHostEntry resolved;
            // A SocketException from the lookup counts as unresolved and falls back to the stored
            // hostname; other exceptions propagate.
            try
            {
                resolved = this.GetHostEntry(hostname);
            }
            catch (SocketException)
            {
                resolved = null;
            }
            if (resolved == null)
            {
                return GetLocalHostInfoValue().Hostname;
            }
            return resolved.HostName;
        }

        private LocalHostInfo GetLocalHostInfoValue()
        {
            try
            {
                return _localHostInfo.Value;
            }
            catch
            {
                // A Lazy built this way caches a thrown exception, so replacing it lets the next
                // access retry the load instead of rethrowing the same failure.
                InitializeLocalHostInfo();
                throw;
            }
        }

        protected virtual LocalHostInfo GetLocalHostInfo()
        {
            LocalHostInfo result;
            // A false return from the persistence service is fatal here, so without a host file,
            // resolving any uncached host throws HostFileNotFoundException.
            if (!_localHostInfoPersistence.TryGetLocalHostInfo(out result))
                throw new Security.Exceptions.HostFileNotFoundException("No host name file present. Installation may be corrupt.");

            return result;
        }

        public string FindDnsMachineForLocalhost()
        {
            return FindDnsMachineFor("localhost");
        }

        public string FindDnsMachineFor(string machineName)
        {
            var uri = new UriBuilder("http", machineName).Uri;
            return FindDnsMachineFor(uri);
        }

        public string FindDnsMachineFor(IPEndPoint endPoint)
        {
            // Only the address is used, so endpoints that differ only in port share one cache
            // entry.
            var uri = new UriBuilder("http", endPoint.Address.ToString()).Uri;
            return FindDnsMachineFor(uri);
        }

        public string FindDnsMachineFor(Uri uri)
        {
            // GetOrAdd stores only successful results, so a lookup that throws is retried on the
            // next call. Under concurrency, NewHost may run more than once for the same Uri.
            return _uriToMachineHost.GetOrAdd(uri, NewHost);
        }

        public virtual IPHostEntry GetHostEntry(string hostname)
        {
            return Dns.GetHostEntry(hostname);
        }

        private string NewHost(Uri uri)
        {
            var dnsSafeHost = uri.DnsSafeHost;

            if (IsLocalhost(dnsSafeHost))
            {
                var localHostInfo = GetLocalHostInfoValue();
                // This is a reference comparison: only the shared Empty instance makes the host
                // name be returned unchanged.
                if(localHostInfo == LocalHostInfo.Empty)
                    return dnsSafeHost;
                
                return localHostInfo.Hostname;
            }

            // Here a SocketException from DNS is not caught and reaches the caller.
            var hostEntry = GetHostEntry(dnsSafeHost);
            if (hostEntry == null)
            {
                return dnsSafeHost;
            }

            return hostEntry.HostName;
        }

        private bool IsLocalhost(string dnsSafeHost)
        {
            if (dnsSafeHost.Equals("localhost", StringComparison.OrdinalIgnoreCase))
                return true;

            LocalHostInfo localHostInfo = GetLocalHostInfoValue();

            string[] possibleHostnamesToValidate =
                {
                    localHostInfo.Hostname, this._localHostResolved.Value
                };

            // Matching ignores case; for example, a stored name "Box1" matches "BOX1". The Empty
            // instance never counts as local.
            return localHostInfo != LocalHostInfo.Empty &&
                possibleHostnamesToValidate.Any(s => s.Equals(dnsSafeHost, StringComparison.OrdinalIgnoreCase));
        }
    }
}
