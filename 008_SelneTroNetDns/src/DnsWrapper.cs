/*
 * Resolves host names and addresses through an injected DNS client whose server list comes from
 * the machine's non-loopback interfaces, using IPv4 DNS servers and A records unless none exist,
 * in which case it uses IPv6 servers and AAAA records. Forward lookups try the bare name plus each
 * DNS search suffix, either taking the first hit in list order or racing them, while IP literals
 * go through a PTR reverse lookup. The synchronous GetHostEntry caches results per name. The
 * local-host-name routine reverse-resolves every local unicast address, falls back to the computer
 * name, then forward-resolves each candidate to collect canonical names.
 */
using SelneTro.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.ExtendedFramework.Tasks;

namespace SelneTro.Net.Dns
{
    public class DnsWrapper : IDns
    {
        private readonly INetworkInterfaceInformation _networkInterfaceInformation;
        private readonly IDnsClient _dnsClient;
        private readonly IQSLog _log;
        /// <summary>
        /// Cache used only by GetHostEntry, keyed with the default ordinal and case-sensitive
        /// comparer, so "Host" and "host" are separate entries.
        /// </summary>
        private readonly ConcurrentDictionary<string, IPHostEntry> _hostEntries = new ConcurrentDictionary<string, IPHostEntry>();
        /// <summary>
        /// Deferred so the interface suffix query runs on the first forward lookup of a plain name,
        /// not in the constructor or for IP literals.
        /// </summary>
        private readonly Lazy<IEnumerable<string>> _dnsSuffixSearchList;
        /// <summary>
        /// Set once in the constructor and never changed; it picks AAAA instead of A queries in
        /// GetHostEntryFromNameAsync.
        /// </summary>
        private readonly bool _isIPv6;

        public DnsWrapper(INetworkInterfaceInformation networkInterfaceInformation,
            Func<INetworkInterfaceInformation, IEnumerable<IPAddress>, IDnsClient> dnsClientProvider, IQSLogManager logManager)
        {
            _log = logManager.GetLogger(Facility.Dns, GetType());
            _networkInterfaceInformation = networkInterfaceInformation;
            _dnsSuffixSearchList = new Lazy<IEnumerable<string>>(() => _networkInterfaceInformation.GetDnsSuffixSearchList());

            // Duplicate server addresses shared by several adapters are dropped so the client gets
            // each server once.
            IList<IPAddress> ipAddressList = _networkInterfaceInformation.GetAllNetworkInterfaces().Where(x => !x.IsLoopback)
                .SelectMany(x => x.DnsAddressesIPv4).Distinct().ToList();

            // Fall back to the IPv6 DNS addresses when there are none for IPv4
            if (!ipAddressList.Any())
            {
                ipAddressList = _networkInterfaceInformation.GetAllNetworkInterfaces().Where(x => !x.IsLoopback)
                    .SelectMany(x => x.DnsAddressesIPv6).Distinct().ToList();
                // From here every forward lookup asks for AAAA records, because the only servers
                // known are reachable over IPv6.
                _isIPv6 = true;
            }

            _dnsClient = dnsClientProvider(_networkInterfaceInformation, ipAddressList);
        }

        #region IDns implementation
        public IEnumerable<string> GetHostNamesParallel()
        {
            // Blocks the caller until all reverse and forward lookups finish; a failure surfaces
            // wrapped in an AggregateException from Result.
            return GetHostNamesInternalParallelAsync().Result;
        }

        public IPHostEntry GetHostEntry(string hostName)
        {
            if (string.IsNullOrEmpty(hostName))
            {
                throw new ArgumentException("Hostname cannot be null or empty.", nameof(hostName));
            }

            IPHostEntry hostEntry = null;

            // Windows Service on some Windows Server 2019 installations failed because of the
            // connection with DnsClient trying to get a DNS server - even though hostname was localhost
            // (but localhost has no DNS server address). There is no reason to have a connection to the
            // DNS server when the hostname is localhost.
            if (hostName == "localhost")
            {
                return new IPHostEntry
                {
                    HostName = "localhost",
                    Aliases = null,
                    AddressList = new[] { IPAddress.Parse("127.0.0.1") }
                };
            }

            try
            {
                // The factory throws on null so that nothing gets stored and the next call
                // retries; an entry with an empty address list is not null, so it is cached. Under
                // concurrent calls for the same name the factory may run more than once, with only
                // one result kept.
                hostEntry =
                    _hostEntries.GetOrAdd(hostName,
                                          f =>
                                          {
                                              IPHostEntry entry = GetHostEntryAsync(hostName).Result;
                                              if (entry == null)
                                              {
                                                  throw new NullReferenceException();
                                              }

                                              return entry;
                                          });
            }
            catch
            {
                // Ignored. Cannot add host. We'll return null.
            }

            return hostEntry;
        }

        public Task<IPHostEntry> GetHostEntryAsync(string hostName)
        {
            if (string.IsNullOrEmpty(hostName))
            {
                // Argument errors are returned as a faulted task rather than thrown, so callers
                // see them when awaiting, consistent with lookup failures.
                return TaskBuilder.FailedTask<IPHostEntry>(
                    new ArgumentException("Hostname cannot be null or empty.", nameof(hostName)));
            }

            _log.Debug(() => String.Format(CultureInfo.InvariantCulture, "Getting host entry for '{0}'", hostName));

            IPAddress address;
            if (IPAddress.TryParse(hostName, out address))
            {
                // A literal address gets no forward lookup; the entry holds that address and the
                // PTR name, or the input text when no PTR name comes back.
                return GetNameFromIPAddressAsync(address)
                    .Then(name => CreateHostEntry(!string.IsNullOrEmpty(name) ? name : hostName, address));
            }

            string[] hostNames = {hostName};

            // Check if the given hostname already contains a valid suffix. In that case the domain
            // name is not being check to prevent unneccessary domain name appending.
            if (!_dnsSuffixSearchList.Value.Any(s => hostName.EndsWith(s, StringComparison.OrdinalIgnoreCase)))
            {
                hostNames = hostNames.Concat(_dnsSuffixSearchList.Value.Select(s => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", hostName, s))).ToArray();
            }

            // Return the first host entry of all the attempted names. An entry without addresses is
            // returned if none of the host names received a valid address.
            return hostNames.Where(s => !string.IsNullOrEmpty(s))
                .ForEach(s => GetHostEntryFromNameAsync(s))
                .Then(entries => entries.FirstOrDefault(entry => entry != null) ?? new IPHostEntry
                {
                    HostName = hostName,
                    AddressList = new IPAddress[0]
                });
        }

        /// <summary>
        /// Same candidate rules as GetHostEntryAsync, but lookups for all candidates start together
        /// and the earliest successful one wins.
        /// </summary>
        public async Task<IPHostEntry> GetHostEntryParallellAsync(string hostName)
        {
            if (string.IsNullOrEmpty(hostName))
            {
                return await TaskBuilder.FailedTask<IPHostEntry>(
                    new ArgumentException("Hostname cannot be null or empty.", nameof(hostName)));
            }

            _log.Debug(() => String.Format(CultureInfo.InvariantCulture, "Getting host entry for '{0}'", hostName));


            if (IPAddress.TryParse(hostName, out var address))
            {
                return await GetNameFromIPAddressAsync(address)
                    .Then(name => CreateHostEntry(!string.IsNullOrEmpty(name) ? name : hostName, address));
            }

            string[] hostNames = { hostName };

            // Check if the given hostname already contains a valid suffix. In that case the domain
            // name is not being check to prevent unneccessary domain name appending.
            if (!_dnsSuffixSearchList.Value.Any(s => hostName.EndsWith(s, StringComparison.OrdinalIgnoreCase)))
            {
                hostNames = hostNames.Concat(_dnsSuffixSearchList.Value.Select(s => String.Format(CultureInfo.InvariantCulture, "{0}.{1}", hostName, s))).ToArray();
            }

            // Races every candidate name and takes whichever lookup finishes first with an entry;
            // an entry without addresses is returned if none of the names resolve.
            // Unlike GetHostEntryAsync, the result does not follow suffix order.
            var pending = hostNames.Where(s => !string.IsNullOrEmpty(s))
                        .Select(GetHostEntryFromNameAsync).ToList();
            // Each finished task is removed so WhenAny only waits on the rest; awaiting a faulted
            // lookup rethrows its exception and ends the race with it.
            while (pending.Count > 0)
            {
                var finished = await Task.WhenAny(pending);
                pending.Remove(finished);
                var entry = await finished;
                if (entry != null)
                {
                    return entry;
                }
            }

            return new IPHostEntry
                        {
                            HostName = hostName,
                            AddressList = new IPAddress[0]
                        };
        }

        #endregion
        #region Get computer name

        private Task<IEnumerable<string>> GetHostNamesInternalParallelAsync()
        {
            // Reverse lookups for all local addresses run at once; null results are dropped and
            // the HashSet removes names reported for several addresses.
            return  Task.WhenAll(GetLocalAddresses().ToArray().Select(address => GetNameFromIPAddressAsync(address)))
                        .Then(result => new HashSet<string>(result.Where(x => x != null)).AsEnumerable())
                        .Then(hostnames =>
                        {
                            var namelist = hostnames.ToList();
                            if (namelist.Count() == 0)
                            {
                                _log.Debug(() => "No hostnames found for local IP addresses");

                                // Only reached when no local address has a PTR record.
                                string computerName = _dnsClient.GetComputerName();

                                // Use DNS to resolve canonical computer name. Handles environments where
                                // Windows thinks that the Garvovex Sense Service is in a domain but the rest
                                // of the network thinks the service is in a workgroup.
                                var hostEntry = GetHostEntry(computerName);
                                // GetHostEntry returns null when its lookup fails, so the raw
                                // computer name is used then; otherwise the entry's HostName,
                                // which is the candidate that resolved, such as the name with a
                                // search suffix appended.
                                namelist.Add(hostEntry != null ? hostEntry.HostName : computerName);
                            }

                            if (namelist.Count != 1)
                            {
                                // Several names usually mean addresses on different interfaces
                                // registered under different names; the list is still used in
                                // full.
                                _log.Warn(() => String.Format(CultureInfo.InvariantCulture, "Resolving local host name resulted in {0} names: {1}", namelist.Count, string.Join(", ", namelist)));
                            }

                            // Each name is forward-resolved in parallel so the final set holds the
                            // names as DNS answered them, including any suffix added during the
                            // lookup.
                            return Task.WhenAll(namelist.Select(hostname => GetHostEntryParallellAsync(hostname)));
                        })
                        .Then(entries => new HashSet<string>(entries.Where(entry => entry != null).Select(entry => entry.HostName)).AsEnumerable());
        }

        private Task<string> GetNameFromIPAddressAsync(IPAddress address)
        {
            _log.Debug(() => String.Format(CultureInfo.InvariantCulture, "Getting host name from address '{0}'", address));

            // Issues a PTR query for the reverse-lookup form of the address through the client's
            // Begin/End pair wrapped as a task.
            return Task<IDnsMessage>.Factory.FromAsync<string, RecordType>(_dnsClient.BeginResolve, _dnsClient.EndResolve, address.GetReverseLookupAddress(), RecordType.Ptr, null)
                .Then(message =>
                {
                    if (message == null || message.AnswerRecords.Count == 0)
                    {
                        _log.Debug(() => String.Format(CultureInfo.InvariantCulture, "No result when getting host name from address '{0}'", address));
                        return null;
                    }

                    // Answers can hold other record types, so only the first record carrying a
                    // pointer name is used; null means no usable name.
                    var record = message.AnswerRecords.OfType<DnsRecord.IDomainNameRecord>().FirstOrDefault();
                    _log.Debug(() => String.Format(CultureInfo.InvariantCulture, "Host name from address '{0}': {1}", address, record != null ? record.PointerDomainName : "<null>"));

                    if (record == null)
                    {
                        return null;
                    }

                    return record.PointerDomainName;
                });
        }

        private Task<IPHostEntry> GetHostEntryFromNameAsync(string hostName)
        {
            _log.Debug(() => String.Format(CultureInfo.InvariantCulture, "Getting host entry from name '{0}'", hostName));

            // Record type follows the server family chosen in the constructor, so on IPv4 servers
            // only A records are requested and IPv6 addresses are never returned here.
            return Task<IDnsMessage>.Factory.FromAsync<string, RecordType>(_dnsClient.BeginResolve, _dnsClient.EndResolve, hostName, _isIPv6 ? RecordType.Aaaa : RecordType.A, null)
                .Then(message =>
                {
                    if (message == null || message.AnswerRecords.Count == 0)
                    {
                        _log.Debug(() => String.Format(CultureInfo.InvariantCulture, "No result when getting host entry from name '{0}'", hostName));
                        return null;
                    }

                    // Only the first address record is kept, so the entry always holds exactly one
                    // address, and its HostName is the queried name rather than any canonical name
                    // in the answer.
                    var record = message.AnswerRecords.OfType<DnsRecord.IAddressRecord>().FirstOrDefault();
                    var hostEntry = record != null ? CreateHostEntry(hostName, record.Address) : null;

                    // First() cannot fail here because CreateHostEntry always builds a one-element
                    // address list.
                    _log.Debug(() => String.Format(CultureInfo.InvariantCulture, "Host entry from name '{0}': {1}", hostName, hostEntry != null ? hostEntry.AddressList.First().ToString() : "<null>"));

                    return hostEntry;
                });
        }

        /// <summary>
        /// Used for both forward and reverse results; Aliases stays unset.
        /// </summary>
        private static IPHostEntry CreateHostEntry(string hostName, IPAddress address)
        {
            return new IPHostEntry { AddressList = new[] { address }, HostName = hostName };
        }

        /// <summary>
        /// Returns IPv4 and IPv6 unicast addresses from every non-loopback interface regardless of
        /// which server family was chosen, so reverse lookups may be sent for both kinds.
        /// </summary>
        public IEnumerable<IPAddress> GetLocalAddresses()
        {
            return _networkInterfaceInformation.GetAllNetworkInterfaces().Where(x => !x.IsLoopback)
                .SelectMany(networkInterface => networkInterface.UnicastAddresses);
        }

        #endregion
    }
}
