using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Garvovex.Burn.App.Sense.IoC;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Helpers;
using Garvovex.Burn.Common.Sense.Ioc;
using SelneTro.Logging;
using SelneTro.Net.Dns;

namespace Garvovex.Burn.App.Sense
{
    /// <summary>
    /// Supplies the host names found for this machine and picks the one offered as the default.
    /// </summary>
    public class HostNameHelper : IHostNameHelper
    {
        private readonly IDns _dnsWrapper;
        private readonly IFileSystemManager _fileSystemManager;
        private static readonly char[] _dot = new[] { '.' };

        /// <summary>
        /// Parameterless constructor builds the container itself, so it registers modules and
        /// builds before resolving anything.
        /// </summary>
        public HostNameHelper()
        {
            // Must run first, since every GetObject call below resolves from the container this
            // builds.
            RegisterAutofaq();
            var logManger = Singleton<AutofacHelperSingleton>.Instance.GetObject<IQSLogManager>();
            // Logging is turned off before the other services are resolved, so the common
            // libraries write no logs during setup.
            TurnOffSelneTroCommonLogging(logManger);
            _dnsWrapper = Singleton<AutofacHelperSingleton>.Instance.GetObject<IDns>();
            _fileSystemManager = Singleton<AutofacHelperSingleton>.Instance.GetObject<IFileSystemManager>();
        }

        /// <summary>
        /// Sets every Facility value to NoInstance, so facilities added to the enum later are
        /// covered too.
        /// </summary>
        private static void TurnOffSelneTroCommonLogging(IQSLogManager logManger)
        {
            IDictionary<Facility, QSLogLevel> facilityLogLevelDictonaries = new Dictionary<Facility, QSLogLevel>();

            // To prevent hotfixes etc from becoming out-of-sync all facilities are considered here to get turned off and not just the latest known when writing this code. 
            // Making the code more future prove
            foreach (var facility in Enum.GetValues(typeof(Facility)).Cast<Facility>())
            {
                facilityLogLevelDictonaries.Add(facility, QSLogLevel.NoInstance);
            }

            logManger.SetLogLevel(facilityLogLevelDictonaries);
        }

        /// <summary>
        /// Constructor for callers that supply the services directly; it never touches the shared
        /// container or the log levels.
        /// </summary>
        public HostNameHelper(IDns dnsWrapper, IFileSystemManager fileSystemManager)
        {
            _dnsWrapper = dnsWrapper;
            _fileSystemManager = fileSystemManager;
        }

        private void RegisterAutofaq()
        {
            Singleton<AutofacHelperSingleton>.Instance.RegisterModule<BootstrapperApplicationServerInjectionModule>();
            Singleton<AutofacHelperSingleton>.Instance.RegisterModule<BootstrapperCommonInjectionModule>();
            Singleton<AutofacHelperSingleton>.Instance.Build();
        }

        /// <summary>
        /// DNS names come first with IsReadFromHostFile false; the Host.cfg name is then flagged or
        /// appended.
        /// </summary>
        public IEnumerable<HostNameEntity> GetAllHostNames()
        {
            var hostNames = new List<HostNameEntity>();
            
            var hostNameFromFile = GetHostNameFromFile();
            var names = _dnsWrapper.GetHostNamesParallel();
            if (names != null)
            {
                // A null result from DNS is treated as no names rather than an error.
                var uniqueHosts = names.ToList();
                foreach (var name in uniqueHosts)
                {
                    hostNames.Add(new HostNameEntity() { HostName = name, IsReadFromHostFile = false });
                }
            }
            if (string.IsNullOrEmpty(hostNameFromFile) == false)
            {
                // The match ignores case, so "HOST.demo.com" in the file flags the DNS entry
                // "host.demo.com" instead of adding a duplicate.
                var userSetFromFile = hostNames.FirstOrDefault(x => x.HostName.ToLower(CultureInfo.InvariantCulture) == hostNameFromFile.ToLower(CultureInfo.InvariantCulture));
                if (userSetFromFile == null)
                {
                    // A file name unknown to DNS is still offered, appended after the DNS names.
                    hostNames.Add(new HostNameEntity() { HostName = hostNameFromFile, IsReadFromHostFile = true });
                }
                else
                {
                    userSetFromFile.IsReadFromHostFile = true;
                }
            }
            return hostNames;
        }

        /// <summary>
        /// Reads the Base64 host name from Host.cfg under the common application data folder; never
        /// returns null.
        /// </summary>
        private string GetHostNameFromFile()
        {
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            var pathProgData = _fileSystemManager.Combine(path, "Garvovex\\Sense");
            var pathHostCfg = _fileSystemManager.Combine(pathProgData, "Host.cfg");
            string hostName = null;
            if (_fileSystemManager.FileExists(pathHostCfg))
            {
                var input = _fileSystemManager.ReadText(pathHostCfg);
                try
                {
                    // Contents that are not valid Base64 count as no host name rather than failing
                    // the caller.
                    hostName = Base64Helper.DecodeString(input);
                }
                catch (FormatException)
                {
                    hostName = string.Empty;
                }
            }
            return hostName ?? string.Empty;
        }

        /// <summary>
        /// We expect a list of hostnames that is between 1 record to 3. 
        /// If we have the value that was set in the host file is among the list of host, return that.
        /// Else select the host name with the most dots e.g. SelneTro.demo.com not the one that has just Garvovex Sense is the host name.
        /// This way we do not change the behavior that the user want or we expect.
        /// </summary>
        public string GetDefaultHostName(List<HostNameEntity> hostNames)
        {
            // A name flagged as read from Host.cfg always wins over the dot count.
            var readFromFileEntry = hostNames.FirstOrDefault(x => x.IsReadFromHostFile);
            if (readFromFileEntry != null)
            {
                // If the host is set in the host.cfg file return it as the default. Else it is unset and there is Multiple DNS entries
                return readFromFileEntry.HostName;
            }
            // The most dots wins: "a.demo.com" splits into 3 parts and beats "a" with 1. Ties keep
            // list order because OrderByDescending is stable. An empty list gives null.
            var highestDotTLD = hostNames.Select(x => x.HostName).OrderByDescending(s => s.Split(_dot).Length).FirstOrDefault();
            return highestDotTLD;
        }

        public string GetHostNameFromCertificate()
        {
            X509Store my = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            // The store is closed in the finally block even when a match returns early.
            my.Open(OpenFlags.MaxAllowed);
            try
            {
                foreach (X509Certificate2 enumeratedCertificate in my.Certificates)
                {
                    foreach (X509Extension extension in enumeratedCertificate.Extensions)
                    {
                        // Returns on the first certificate in the store that carries this
                        // extension OID.
                        if (extension.Oid.Value.Equals("1.3.6.1.5.5.7.13.3"))
                        {
                            // Drops the first three characters of the subject, e.g. "CN=host"
                            // gives "host".
                            return enumeratedCertificate.Subject.Substring(3);
                        }
                    }
                }
            }
            finally
            {
                my.Close();
            }

            return string.Empty;
        }
    }
}
