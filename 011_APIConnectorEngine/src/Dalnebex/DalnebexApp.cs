/*
 * Discovers, filters and instantiates API connectors from DLLs kept in per-connector subfolders,
 * and every load path checks connector ids against the replaceable IConnectorFilter, which
 * defaults to StandaloneFilter. SetInstalledConnectors runs once at startup. It registers an
 * AssemblyResolve handler that probes the connector folders, loads each DLL's implementations with
 * one shared configuration, and keeps the allowed wrappers in a static list.
 * GetInstalledConnectors, the count and the licence info all read that list.
 * CreateNewApiConnectorWrapper(id, cfg) uses an installed wrapper as a template, so it depends on
 * SetInstalledConnectors having run. The test and metadata loaders use test configurations and
 * collect per-type failures in an errors dictionary instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Licensing;

namespace APIConnectorEngine.Dalnebex
{
    /// <summary>Container for all external services used by DALNEBEX.</summary>
    public static class DalnebexApp
    {
        /// <summary>
        /// Names the build-output subfolder that GetAllConnectorsForTest probes, giving paths such
        /// as &lt;root&gt;\&lt;connectorId&gt;\bin\Release.
        /// </summary>
        private const string BUILD = "Release";

        /// <summary>
        /// Shared by every loading path. Replacing it affects only connectors checked afterwards;
        /// wrappers already in InstalledConnectors are not filtered again.
        /// </summary>
        static IConnectorFilter _connectorFilter = new StandaloneFilter();

        public static IConnectorFilter ConnectorFilter
        {
            // Write-only, so callers can swap the filter but cannot read back the current one.
            set
            {
                // Rejecting null lets every Allow call below run without its own null check.
                if (value == null)
                    throw new ArgumentNullException("ConnectorFilter cannot be null!");
                _connectorFilter = value;
            }
        }

        /// <summary>Create a new instance of the given connector </summary>
        /// <param name="connectorId">Connector's unique identifier. Case sensitive.</param>
        /// <returns>new instance of new API connector wrapper</returns>
        public static IAPIConnectorWrapper CreateNewApiConnectorWrapper(string connectorId, ConnectorCfg cfg)
        {
            // The filter is checked before the lookup, so a disallowed id fails with the "not
            // listed" message and never reaches the installed list.
            ThrowExceptionIfConnectorNotListed(connectorId);

            // Ordinal, case-sensitive match. The installed wrapper is only a template: its DLL
            // path and connector type are passed to Create so that a fresh instance is built with
            // the caller's cfg.
            IAPIConnectorWrapper wrapper = GetInstalledConnectors().FirstOrDefault(a => a.Connector.ConnectorId == connectorId);
            // Also reached when SetInstalledConnectors has not run yet, because the list is then
            // empty.
            if (wrapper == null) throw new QwcException("Could not find connector with name " + connectorId);
            return APIConnectorWrapper.Create(wrapper.DLLContainingConnector, wrapper.Connector.GetType(), cfg, false);
        }

        public static IAPIConnectorWrapper CreateNewApiConnectorWrapper(string connectorId, string connectorsDirectory, ConnectorCfg cfg)
        {
            ThrowExceptionIfConnectorNotListed(connectorId);

            // The id names both the folder and the file, e.g. directory C:\app\Connectors and id
            // Sample give C:\app\Connectors\Sample\Sample.dll.
            var file = Path.Combine(connectorsDirectory, connectorId, connectorId + ".dll");
            var tuple = APIConnectorWrapper.GetImplementations(file);
            // Only the first implementation type found in that DLL is instantiated.
            return APIConnectorWrapper.Create(file, tuple.Item2.First(), cfg, false);
        }

        /// <summary>
        /// Internal check that we should actually allow the connector to be loaded
        /// </summary>
        /// <param name="connectorId">A connector ID</param>
        /// <exception cref="QwcException">Thrown on rejection</exception>
        private static void ThrowExceptionIfConnectorNotListed(string connectorId)
        {
            // Shared by both CreateNewApiConnectorWrapper overloads, so no connector is created by
            // id without passing the filter.
            if (!_connectorFilter.Allow(connectorId))
            {
                throw new QwcException(connectorId + " is not listed as being allowed to be loaded.");
            }
        }

        /// <summary>
        /// Filled only by SetInstalledConnectors, which refuses to run a second time once the list
        /// has any entry.
        /// </summary>
        private static readonly List<IAPIConnectorWrapper> InstalledConnectors = new List<IAPIConnectorWrapper>();

        public static IEnumerable<IAPIConnector> GetAllConnectorsForTest(bool simulateRunningInSense, out Dictionary<string, Exception> errors)
        {
            // Only meant for plugin unit tests - others should use SetInstalledConnectors() and GetInstalledConnectors()!

            var codeBase = Assembly.GetExecutingAssembly().CodeBase;
            // CodeBase is a file URI; LocalPath turns it into an ordinary filesystem path so that
            // Path and DirectoryInfo can work with it.
            var path = new Uri(codeBase).LocalPath;
            var currentDirectory = Path.GetDirectoryName(path);
            // up 3 levels to get to the repository root, then look in each whitelisted connector's build output
            DirectoryInfo di = new DirectoryInfo(currentDirectory).Parent.Parent.Parent;

            // Only whitelisted ids are probed, and folders that don't exist are dropped. Where is
            // lazy, so the existence checks run while CreateConnectorsFromFolders enumerates.
            var folders = StandaloneFilter
                    .WHITELISTED_CONNECTOR_IDs
                    .Select(connId => Path.Combine(di.FullName, connId, "bin", BUILD))
                    .Where(Directory.Exists);

            // Passes the caller's flag and errors dictionary straight through to the shared
            // loader.
            return CreateConnectorsFromFolders(folders, simulateRunningInSense, out errors);
        }

        public static IEnumerable<IAPIConnector> GetAllConnectorsForMetaData(string connectorsFolder, bool simulateRunningInSense, out Dictionary<string, Exception> errors)
        {
            // Every immediate subfolder is treated as a bin folder; connectors are filtered by id
            // only after they are created.
            return CreateConnectorsFromFolders(Directory.GetDirectories(connectorsFolder), simulateRunningInSense, out errors);
        }

        private static IEnumerable<IAPIConnector> CreateConnectorsFromFolders(IEnumerable<string> allowedFolders, bool simulateRunningInSense, out Dictionary<string, Exception> errors)
        {
            var connectors = new List<IAPIConnector>();
            // Assigned before the loop so callers get an empty, non-null dictionary even when
            // there are no folders.
            errors = new Dictionary<string, Exception>();

            foreach (var binFolder in allowedFolders)
            {
                foreach (var file in GetDlls(binFolder))
                {
                    var tuple = APIConnectorWrapper.GetImplementations(file);
                    if (tuple == null) continue; // Error has been reported by APIConnectorWrapper already, don't produce a second 'couldn't load' error.
                    foreach (var type in tuple.Item2)
                    {
                        try
                        {
                            // Warning: When getting lots of connectors, it will be slower to use a real cfg here!
                            var cfg = simulateRunningInSense ? ConnectorCfgBuilder.SenseIntegratedTestServices : ConnectorCfgBuilder.StandaloneTestServices;
                            // The connector is built before the filter is checked because its
                            // ConnectorId is known only from the instance.
                            var connector = APIConnectorWrapper.Create(file, type, cfg, true).Connector;
                            if (_connectorFilter.Allow(connector.ConnectorId))
                            {
                                connectors.Add(connector);
                            }
                        }
                        catch (Exception e)
                        {
                            // Keyed by type name, so a later failure for the same name overwrites
                            // the earlier one. Exceptions from GetDlls or GetImplementations are
                            // not caught here and propagate to the caller.
                            errors[type.ToString()] = e;
                        }
                    }
                }
            }
            // Built eagerly, so the errors dictionary is complete by the time the caller sees the
            // connectors.
            return connectors;
        }

        public static IList<IAPIConnectorWrapper> GetInstalledConnectors()
        {
            // AsReadOnly wraps the live list rather than copying it; callers see later additions
            // but cannot add entries themselves.
            return InstalledConnectors.AsReadOnly();
        }

        public static int GetInstalledConnectorCount()
        {
            return InstalledConnectors.Count;
        }

        public static IEnumerable<IConnectorLicenceInfo> GetInstalledConnectorLicenceInfo()
        {
            // A lazy query that rebuilds licence objects on each enumeration. LefAttributeName is
            // null for connectors that don't implement ILefMetadata.
            return from c in InstalledConnectors
                   select new ConnectorLicenceInfo(c.Connector.ConnectorId, c.Connector.GetPriceBand(), (c.Connector as ILefMetadata)?.LefAttributeName);
        }

        public static void SetInstalledConnectors(IConnectorSettings connectorSettings, Action<string> startupLogger)
        {
            // Resolved against the app domain base directory, not the process working directory.
            string ConnectorsDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONSTS.ConnectorsSubDirectory);

            // Enforces the call-once order; a second call would duplicate every wrapper and
            // register a second resolve handler.
            if (InstalledConnectors.Any())
                throw new APIConnectorException("Installed Connectors already populated - SetInstalledConnectors should only be called once.", typeof(DalnebexApp));

            if (!Directory.Exists(ConnectorsDirectory))
                throw new APIConnectorException("Directory " + ConnectorsDirectory + " does not exist.", typeof(DalnebexApp));

            // Loop through any sub folders in the application folder and try to resolve assembly names - this allows us to
            // have the connectors build to their own "connector_(name)_bin\release" folders and then be pulled in dynamically
            // by this.
            var dirsToResolveConnectorDLLsIn = new List<string>();
            // Closes over dirsToResolveConnectorDLLsIn, which is filled after registration. At
            // resolve time it probes folders in the order they were added and loads the first
            // matching file name.
            ResolveEventHandler resolveEventHandler = (sender, e) =>
                {
                    try
                    {
                        // e.Name expected to be like.
                        // "Sample.Connector.CSV, Version=2.1.0.7984, Culture=neutral, PublicKeyToken=null"
                        // We need to extract the first part, and stick ".dll" back on to get the dll name.
                        string assemblyName = e.Name.Split(',')[0] + ".dll";

                        // sub folders (to application folder)
                        foreach (var fi in dirsToResolveConnectorDLLsIn)
                        {
                            //example: "c:\application\Sample-Connector_bin\release\Sample.Connector.CSV.dll"
                            var maybeFile = Path.Combine(fi, assemblyName);

                            // A missing file simply moves on to the next folder. If no folder has
                            // the file, the handler falls through and returns null.
                            if (File.Exists(maybeFile))
                            {
                                try
                                {
                                    // LoadFile loads by exact path, so a dependency that sits
                                    // beside a connector in its own subfolder can be found.
                                    var assembly = System.Reflection.Assembly.LoadFile(maybeFile);
                                    startupLogger("Successfully resolved " + maybeFile);
                                    return assembly;
                                }
                                catch (Exception ex)
                                {
                                    //If the exception has the data attached will see it below.
                                    ex.Data.Add("maybeFile", maybeFile);
                                    // The exception is rethrown after the path is attached to
                                    // Data, so the outer catch can report which file failed.
                                    throw;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Separates failures that occur while loading a found file, which carry
                        // the path, from earlier failures such as splitting e.Name.
                        if (ex.Data != null && ex.Data["maybeFile"] != null)
                        {
                            startupLogger("Error resolving " + ex.Data["maybeFile"] + " (" + e.Name + ") - (" + ex + ")");
                        }
                        else
                        {
                            startupLogger("Error resolving " + e.Name + " (" + ex + ")");
                        }

                        // Returning null tells the runtime that this handler could not resolve the
                        // assembly; the handler never throws.
                        return null;
                    }

                    return null;
                };
            // Registered before any connector DLL is examined so that their dependencies can
            // resolve during GetImplementations and Create. The handler is never removed.
            AppDomain.CurrentDomain.AssemblyResolve += resolveEventHandler;

            var allDLLs = new List<string>();

            // Examine sub folders in the application folder
            foreach (var folder in GetAllValidConnectorFolders(ConnectorsDirectory))
            {
                // Adding the folder here makes it searchable by the resolve handler as well as
                // scanned for DLLs.
                dirsToResolveConnectorDLLsIn.Add(folder);
                var folderDLLs = GetDlls(folder);
                allDLLs.AddRange(folderDLLs);
            }

            // Not treated as an error: startup continues and no connectors are installed.
            if (allDLLs.Count == 0)
            {
                startupLogger("No DLL (Connector) files found in " + ConnectorsDirectory);
            }

            // One configuration object is shared by every installed wrapper.
            var configuration = ConnectorCfgBuilder.BuildInstalledConnectorsCfg(ConnectorContext.Standalone, connectorSettings);

            // Each file is isolated: any failure is logged, and loading continues with the next
            // file.
            allDLLs.ForEach(file =>
            {
                try
                {
                    var tuple = APIConnectorWrapper.GetImplementations(file);
                    // A null result is skipped without logging here.
                    if (tuple != null)
                    {
                        foreach (var type in tuple.Item2)
                        {
                            try
                            {
                                var wrapper = APIConnectorWrapper.Create(file, type, configuration, false);
                                // Connectors rejected by the filter are dropped without a log
                                // entry.
                                if (_connectorFilter.Allow(wrapper.Connector.ConnectorId))
                                {
                                    InstalledConnectors.Add(wrapper);
                                    startupLogger(wrapper.Connector.ConnectorId + " found in " + file + ".");
                                }
                            }
                            catch (ReflectionTypeLoadException reflEx)
                            {
                                // ReflectionTypeLoadException is caught first so that its loader
                                // exceptions are expanded by ReflectionTypeLoadExceptionToString
                                // instead of being reduced to the outer message.
                                startupLogger("Error creating connector " + type + " in file " + file + ". Error: " + reflEx.ReflectionTypeLoadExceptionToString());
                            }
                            catch (Exception ex)
                            {
                                startupLogger("Error creating connector " + type + " in file " + file + ". Error: " + ex);
                            }
                        }
                    }
                }
                catch (ReflectionTypeLoadException reflEx)
                {
                    // Same split as the inner catches, but for failures while enumerating a file's
                    // implementation types.
                    startupLogger("Error enumerating connectors in file " + file + ". Error: " + reflEx.ReflectionTypeLoadExceptionToString());
                }
                catch (Exception ex)
                {
                    startupLogger("Error enumerating connectors in file " + file + ". Error: " + ex);
                }
            });
        }

        private static IReadOnlyList<string> GetDlls(string baseDir)
        {
            // Searches only the top level of the folder, not its subfolders.
            return Directory.GetFiles(baseDir, "*.dll").ToList();
        }

        private static IEnumerable<string> GetAllValidConnectorFolders(string baseDir)
        {
            // Yields every immediate subfolder as-is, with no per-folder check.
            foreach (string mainFolder in Directory.GetDirectories(baseDir))
            {
                DirectoryInfo mainFolderInfo = new DirectoryInfo(mainFolder);

                // FullName gives an absolute path, which Path.Combine in the resolve handler
                // relies on when building probe file paths.
                yield return mainFolderInfo.FullName;
            }
        }
    }
}
