/*
 * Resolves host names and addresses through a DNS client aimed at the machine's own DNS servers,
 * using a per-name cache and the interfaces' DNS suffix search list. The constructor picks the
 * servers. GetHostEntryAsync and GetHostEntryParallellAsync expand a short name into suffixed
 * candidates and resolve them. GetHostEntry adds blocking access and caching on top, and
 * GetHostNamesParallel reverse-resolves the local addresses to find the machine's names. A name
 * lookup that finds nothing returns an entry with an empty address list rather than null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.ExtendedFramework.Tasks;
using SelneTro.Net;
using SelneTro.Net.Dns;
using SelneTro.Net.Dns.DnsRecord;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public partial class LightDnsWrapper : IDns
    {
        readonly INetworkInterfaceInformation _networkInterfaceInformation;
        readonly IDnsClient _dnsClient;
        readonly Lazy<IEnumerable<string>> _dnsSuffixSearchList;

        readonly bool _isIPv6;

        /// <summary>
        /// Used only by GetHostEntry; failed lookups are not stored, so they are retried on the
        /// next call.
        /// </summary>
        readonly ConcurrentDictionary<string, IPHostEntry> _hostEntries = new ConcurrentDictionary<string, IPHostEntry>();

        public LightDnsWrapper(INetworkInterfaceInformation networkInterfaceInformation,
            Func<INetworkInterfaceInformation, IEnumerable<IPAddress>, IDnsClient> dnsClientProvider)
        {
            _networkInterfaceInformation = networkInterfaceInformation;

            _dnsSuffixSearchList = new Lazy<IEnumerable<string>>(() => _networkInterfaceInformation.GetDnsSuffixSearchList());

            // Collects the IPv4 DNS servers of all non-loopback interfaces; IPv6 servers are used
            // only when no interface has an IPv4 one.
            var dnsAddresses = _networkInterfaceInformation.GetAllNetworkInterfaces().Where(x => !x.IsLoopback).SelectMany(x => x.DnsAddressesIPv4).Distinct().ToList();

            if (dnsAddresses.Any() == false)
            {
                dnsAddresses = _networkInterfaceInformation.GetAllNetworkInterfaces().Where(x => !x.IsLoopback).SelectMany(x => x.DnsAddressesIPv6).Distinct().ToList();
                _isIPv6 = true;
            }
            _dnsClient = dnsClientProvider(_networkInterfaceInformation, dnsAddresses);
        }

        public IEnumerable<string> GetHostNamesParallel()
        {
            // Blocks until every local address has been resolved; faults arrive wrapped in an
            // AggregateException.
            return GetHostNamesInternalParallelAsync().Result;
        }

        public IPHostEntry GetHostEntry(string hostName)
        {
            if (String.IsNullOrEmpty(hostName))
            {
                throw new ArgumentException("Hostname cannot be null or empty.", "hostName");
            }

            IPHostEntry hostEntry = null;

            if (hostName == "localhost")
            {
                var localHost = new IPHostEntry();
                localHost.HostName = "localhost";
                localHost.Aliases = null;
                localHost.AddressList = new []{IPAddress.Parse("127.0.0.1")};
                return localHost;
            }

            try
            {
                hostEntry = _hostEntries.GetOrAdd(hostName, f =>
                {
                    var entry = GetHostEntryAsync(hostName).Result;

                    if (entry == null)
                    {
                        // Throwing keeps a null result out of the cache; the empty catch below
                        // turns this, and any lookup failure, into a null return.
                        throw new NullReferenceException();
                    }

                    return entry;
                });
            } catch {}

            return hostEntry;
        }

        public Task<IPHostEntry> GetHostEntryAsync(string hostName)
        {
            IPAddress address;

            if (String.IsNullOrEmpty(hostName))
            {
                // Returns a faulted task instead of throwing, so callers see the error when they
                // await.
                return TaskBuilder.FailedTask<IPHostEntry>(new ArgumentException("Hostname cannot be null or empty.", "hostName"));
            }

            if (IPAddress.TryParse(hostName, out address))
            {
                // An address literal is reverse-resolved; if no name comes back, the input text
                // becomes the host name.
                return GetNameFromIPAddressAsync(address).Then(name => CreateHostEntry(!string.IsNullOrEmpty(name) ? name : hostName, address));
            }

            var hostNamesToTry = new[] { hostName };

            // Example: "srv" with suffixes "corp.local" and "lab.local" gives "srv",
            // "srv.corp.local" and "srv.lab.local", while "srv.corp.local" already ends with a
            // suffix and is tried alone. The test is a plain string suffix with no dot boundary.
            if (_dnsSuffixSearchList.Value.Any(s => hostName.EndsWith(s, StringComparison.OrdinalIgnoreCase)) == false)
            {
                hostNamesToTry = hostNamesToTry.Concat(_dnsSuffixSearchList.Value.Select(s => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", hostName, s))).ToArray();
            }

            return hostNamesToTry
                .Where(s => !string.IsNullOrEmpty(s))
                .ForEach(GetHostEntryFromNameAsync)
                .Then(entries => {
                    // Picks the first non-null result among the candidates; if there is none, the
                    // entry carries the requested name and no addresses.
                    var hostEntry = entries.FirstOrDefault(entry => entry != null);

                    if (hostEntry == null)
                    {
                        hostEntry = new IPHostEntry();
                        hostEntry.HostName = @hostName;
                        hostEntry.AddressList = new IPAddress[0];
                    }

                    return hostEntry;
                });
        }

        public async Task<IPHostEntry> GetHostEntryParallellAsync(string hostName)
        {
            IPAddress address;

            if (String.IsNullOrEmpty(hostName))
            {
                return await TaskBuilder.FailedTask<IPHostEntry>(new ArgumentException("Hostname cannot be null or empty.", "hostName"));
            }

            if (IPAddress.TryParse(hostName, out address))
            {
                return await GetNameFromIPAddressAsync(address).Then(name => CreateHostEntry(!string.IsNullOrEmpty(name) ? name : hostName, address));
            }

            var hostNamesToTry = new[] { hostName };

            if (_dnsSuffixSearchList.Value.Any(s => hostName.EndsWith(s, StringComparison.OrdinalIgnoreCase)) == false)
            {
                hostNamesToTry = hostNamesToTry.Concat(_dnsSuffixSearchList.Value.Select(s => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", hostName, s))).ToArray();
            }

            // Takes the first lookup to complete with a non-null result. The other lookups
            // keep running and are not awaited.
            var pending = (from s in hostNamesToTry where !string.IsNullOrEmpty(s) select GetHostEntryFromNameAsync(s)).ToList();
            while (pending.Count > 0)
            {
                // A lookup that faults rethrows at the await below and ends the method, even while
                // other candidates are still running.
                var done = await Task.WhenAny(pending);
                pending.Remove(done);
                var entry = await done;
                if (entry != null)
                {
                    return entry;
                }
            }

            return new IPHostEntry()
            {
                HostName = @hostName,
                AddressList = new IPAddress[0]
            };
        }

        Task<IEnumerable<string>> GetHostNamesInternalParallelAsync()
        {
            // Reverse-resolves every non-loopback unicast address at once and keeps the distinct
            // non-null names.
            return Task.WhenAll(GetLocalAddresses().ToArray().Select(address => GetNameFromIPAddressAsync(address)))
                .Then(result => new HashSet<string>(result.Where(x => x != null)).AsEnumerable())
                .Then<IEnumerable<string>, IPHostEntry[]>(hostnames =>
                {
                    var names = hostnames.ToList();

                    // When no local address had a name, this falls back to the DNS client's
                    // computer name, using the resolved host name if GetHostEntry finds one.
                    if (names.Count() == 0)
                    {
                        var computerName = _dnsClient.GetComputerName();
                        var entry = GetHostEntry(computerName);
                        names.Add(entry != null ? entry.HostName : computerName);
                    }

                    // Each name is resolved forward again and the distinct HostName values are
                    // returned; unresolved names come back unchanged in their empty entries.
                    return Task.WhenAll(names.Select(hostname => GetHostEntryParallellAsync(hostname)));
                })
                .Then(entries => new HashSet<string>(entries.Where(entry => entry != null).Select(entry => entry.HostName)).AsEnumerable());
        }

        static IPHostEntry CreateHostEntry(string hostName, IPAddress address)
        {
            IPHostEntry entry = new IPHostEntry();
            entry.AddressList = new[] { address };
            entry.HostName = hostName;
            return entry;
        }

        /// <summary>
        /// Gets all the local IP addresses
        /// </summary>
        /// <returns>An <see cref="IEnumerable{IPAddress}"/> containing the local IP addresses</returns>
        public IEnumerable<IPAddress> GetLocalAddresses()
        {
            return _networkInterfaceInformation.GetAllNetworkInterfaces().Where(x => !x.IsLoopback).SelectMany(networkInterface => networkInterface.UnicastAddresses);
        }
    }
}
