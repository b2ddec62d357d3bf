/*
 * Resolves assemblies the runtime cannot find on its own by searching DLLs in known folders. The
 * static constructor gathers the process, application and executing assembly folders, scans the
 * lib subfolder of each and the executing folder itself, and hooks AppDomain.AssemblyResolve.
 * AddReferences keeps the found assembly names sorted newest first and limited to the core
 * library's architecture or neutral builds. The resolve handler picks from that list by name and
 * version. Names that resolved to nothing are remembered until the list grows. Initialize adds the
 * calling assembly's folder and its lib subfolder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Garvovex.Printing.Sense.Core.Util
{
    public class LibsManager
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so this is set before
        /// the first scan uses it.
        /// </summary>
        private static readonly ProcessorArchitecture ProcessorArchitecure = GetProcessorArchitecture();

        /// <summary>
        /// Names a previous lookup failed to resolve; the handler returns null for them without
        /// searching.
        /// </summary>
        private static readonly HashSet<string> MissingReferences = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Folders already scanned, compared without case, so no folder is scanned twice.
        /// </summary>
        private static string[] ReferenceFolders = new string[0];
        /// <summary>
        /// Kept sorted newest version first, so a FirstOrDefault in the handler picks the highest
        /// matching version.
        /// </summary>
        private static AssemblyName[] References = new AssemblyName[0];

        static LibsManager()
        {
            var log = Logging.GlobalLoggingContainer.GetSystemLog(typeof(LibsManager));

            var processDirectory = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            // MainModule gives the executable's file path; its folder is kept only if that file
            // exists.
            processDirectory = File.Exists(processDirectory) ? Path.GetDirectoryName(processDirectory) : null;

            var appDirectory = AppDomain.CurrentDomain.BaseDirectory;
            appDirectory = Directory.Exists(appDirectory) ? appDirectory : null;

            var executingDirectory = System.Reflection.Assembly.GetExecutingAssembly().Location;
            executingDirectory = !string.IsNullOrEmpty(executingDirectory) && File.Exists(executingDirectory) ? Path.GetDirectoryName(executingDirectory) : null;

            // Trailing backslashes are trimmed so one folder written two ways is kept once; each
            // remaining folder contributes its lib subfolder, and the executing folder itself is
            // scanned as well.
            AddReferences(new[] { processDirectory, appDirectory, executingDirectory }
                .Select(f => f == null ? null : f.TrimEnd('\\'))
                .Distinct(StringComparer.InvariantCultureIgnoreCase)
                .Where(f=>f != null)
                .Select(f => Path.Combine(f, "lib"))
                .Concat(new[] { executingDirectory }));

            AppDomain.CurrentDomain.AssemblyResolve += (s, args) =>
            {
                if (Locked(MissingReferences, () => MissingReferences.Contains(args.Name)))
                {
                    return null;
                }

                var argsName = new AssemblyName(args.Name);

                try
                {
                    var refs = Locked(References, () =>
                        References
                            .Where(ran => ran.Name.Equals(argsName.Name, StringComparison.OrdinalIgnoreCase)).ToArray());

                    var reference
                        = refs.FirstOrDefault(ran => ran.FullName.Equals(args.Name, StringComparison.OrdinalIgnoreCase))
                        ?? (argsName.Version == null ? refs.FirstOrDefault() : null)
                        ?? refs.FirstOrDefault(ran => ran.Version.Major == argsName.Version.Major && ran.Version.Minor == argsName.Version.Minor && ran.Version >= argsName.Version)
                        ?? refs.FirstOrDefault(ran => ran.Version.Major == argsName.Version.Major && ran.Version >= argsName.Version);

                    var assembly = reference == null ? null : Assembly.Load(reference);
                    if (reference != null)
                    {
                        log.DebugFormat("Assembly {0} requested: found in {1}", args.Name, reference.CodeBase);
                    }
                    else
                    {
                        // Recording the miss lets repeated requests for the same name skip the
                        // search.
                        Locked(MissingReferences, () => MissingReferences.Add(args.Name));
                        log.DebugFormat("Assembly {0} requested: not found", args.Name);
                    }

                    return assembly;
                }
                catch (Exception error)
                {
                    // A load failure returns null without marking the name missing, so a later
                    // request tries again.
                    log.Error(string.Format("Assembly {0} requested: error", args.Name), error);
                    return null;
                }
            };
        }

        private static ProcessorArchitecture GetProcessorArchitecture()
        {
            PortableExecutableKinds peKind;
            ImageFileMachine machine;
            // The PE machine of the core library stands for the architecture the process runs as;
            // any machine not listed counts as x86.
            typeof(object).Module.GetPEKind(out peKind, out machine);
            switch (machine)
            {
                case ImageFileMachine.AMD64:
                    return ProcessorArchitecture.Amd64;
                case ImageFileMachine.IA64:
                    return ProcessorArchitecture.IA64;
                case ImageFileMachine.ARM:
                    return ProcessorArchitecture.Arm;
                default:
                    return ProcessorArchitecture.X86;
            }
        }

        /// <summary>
        /// Runs code while holding a lock on the given object and returns its result.
        /// </summary>
        private static T Locked<T>(object @lock, Func<T> code)
        {
            lock (@lock)
            {
                return code();
            }
        }

        /// <summary>
        /// Wraps the action so both overloads share one locking path.
        /// </summary>
        private static void Locked(object @lock, Action code)
        {
            Locked(@lock, () =>
            {
                code();
                return (object)null;
            });
        }

        private static void AddReferences(IEnumerable<string> folders)
        {
            // Folders that do not exist, or are null, are dropped before anything is compared.
            var validFolders = folders.Where(Directory.Exists).Distinct().ToArray();

            // Only folders not seen before are kept, and they are appended to ReferenceFolders
            // under its lock; an empty result ends the call.
            validFolders = Locked(ReferenceFolders, () =>
            {
                var difference = validFolders.Except(ReferenceFolders, StringComparer.OrdinalIgnoreCase).ToArray();
                if (difference.Length == 0)
                {
                    return difference;
                }

                ReferenceFolders = ReferenceFolders.Concat(difference).ToArray();

                return difference;
            });

            if (validFolders.Length == 0)
            {
                return;
            }

            // Local file paths of the known references, so files already in the list are not read
            // again.
            var currentReferences = Locked(References, () => References.Select(r => new { Filename = new Uri(r.CodeBase).LocalPath, AssemblyName = r }).ToArray());

            // Subfolders are searched as well.
            var newReferentsFiles = validFolders
                .SelectMany(f => Directory.GetFiles(f, "*.dll", SearchOption.AllDirectories))
                .Except(currentReferences.Select(rf => rf.Filename), StringComparer.OrdinalIgnoreCase).Distinct().ToArray();

            if (newReferentsFiles.Length == 0)
            {
                return;
            }

            // Files that are not managed assemblies throw BadImageFormatException and are skipped;
            // builds for another architecture are left out, while neutral ones are kept. The
            // result is merged with the known references and sorted by assembly version, then by
            // file version, both descending.
            var libraries = newReferentsFiles
                .Select(f => { try { return new { Filename = f, AssemblyName = AssemblyName.GetAssemblyName(f) }; } catch (BadImageFormatException) { return null; } })
                .Where(an => an != null && an.AssemblyName != null
                    && (an.AssemblyName.ProcessorArchitecture == ProcessorArchitecure || an.AssemblyName.ProcessorArchitecture == ProcessorArchitecture.None || an.AssemblyName.ProcessorArchitecture == ProcessorArchitecture.MSIL))
                .Union(currentReferences).OrderByDescending(an => an.AssemblyName.Version)
                .ThenByDescending(an =>
                {
                    try
                    {
                        var versionInfo = FileVersionInfo.GetVersionInfo(an.Filename);
                        return new Version(versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart, versionInfo.FilePrivatePart);
                    }
                    catch
                    { }

                    // A file whose version information cannot be read is ordered by its assembly
                    // version.
                    return an.AssemblyName.Version;
                })
                .Select(an => an.AssemblyName).Distinct().ToArray();

            // An unchanged count means nothing new was found, so the list and the missing set stay
            // as they are.
            if (libraries.Length == currentReferences.Length)
            {
                return;
            }

            Locked(References, () => References = libraries);
            // A grown list may now satisfy names that failed before, so they are forgotten.
            Locked(MissingReferences, MissingReferences.Clear);
        }

        public static void Initialize()
        {
            // Calling this method has already run the static constructor, so the resolve hook is
            // in place before the caller's folder is added.
            var dllPath = Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);          
            // Nothing is added when the caller has no folder or sits in the same folder as the
            // core library.
            if (dllPath == null || dllPath.Equals(Path.GetDirectoryName(typeof(object).Assembly.Location), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            AddReferences(new[] { dllPath, Path.Combine(dllPath, "lib") });
        }
    }
}
