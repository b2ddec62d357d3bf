using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// Static helpers shared by the connectors and the engine, grouped by topic.
    /// </summary>
    public static partial class Helpers
    {
        /// <summary>
        /// Field names are written in brackets in load scripts, so brackets, quotes and control
        /// characters become "_"; an empty name becomes "_".
        /// </summary>
        public static string EnsureColNameGarvovexCompatible(string colName)
        {
            // Example: "a[b]" gives "a_b_". Trimming after replacement means a name of spaces also
            // becomes "_".
            var chars = (colName ?? "").Select(c => char.IsControl(c) || "[]\"`".IndexOf(c) >= 0 ? '_' : c).ToArray();
            var name = new string(chars).Trim();
            return name.Length == 0 ? "_" : name;
        }

        public static partial class Util
        {
            /// <summary>
            /// Copies every key of from into to, replacing values that are already there.
            /// </summary>
            public static void AddAcross(NameValueCollection from, NameValueCollection to)
            {
                foreach (string key in from.AllKeys)
                {
                    // Setting the indexer replaces every value of the key in to. A key with
                    // several values in from arrives as one comma-joined value.
                    to[key] = from[key];
                }
            }

            public static byte[] ConcatenateArrays(byte[] first, byte[] second)
            {
                var result = new byte[first.Length + second.Length];
                Buffer.BlockCopy(first, 0, result, 0, first.Length);
                Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
                return result;
            }

            /// <summary>
            /// Throws when the space-separated scopes granted by a token lack one that was asked for.
            /// </summary>
            public static void ErrorIfNotAllScopesReturned(System.Collections.Generic.IEnumerable<string> requested, string returned)
            {
                // Scopes may be separated by spaces or commas. Matching is exact and
                // case-sensitive. A null returned means all requested scopes are missing, and an
                // empty request never throws.
                var granted = (returned ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                var missing = requested.Where(s => !granted.Contains(s)).ToList();
                if (missing.Any())
                {
                    throw new QwcException("The following permissions were not granted: " + string.Join(", ", missing) + ". Please authenticate again and allow all of them.");
                }
            }

            public static Mutex GetGloballyAccessibleMutex(string name)
            {
                // The "Global\" prefix makes the mutex visible across sessions. A backslash is not
                // allowed after the prefix, so it is replaced. The mutex is not owned on creation.
                return new Mutex(false, "Global\\" + name.Replace("\\", "_"));
            }

            public static string RemoveControlCharacters(string s)
            {
                // A null s throws.
                return new string(s.Where(c => !char.IsControl(c)).ToArray());
            }

            public static void RunSerialised(Mutex mutex, Action action)
            {
                // With an infinite wait this overload never times out.
                RunSerialised(mutex, Timeout.InfiniteTimeSpan, () => { action(); return 0; });
            }

            public static T RunSerialisedMachineWide<T>(string name, TimeSpan maxWait, Func<T> func)
            {
                // Hashing gives a fixed 64-character name free of backslashes, whatever the length
                // of name. The mutex is disposed after release.
                using (var mutex = GetGloballyAccessibleMutex(Security.Hash(name)))
                {
                    return RunSerialised(mutex, maxWait, func);
                }
            }

            public static void RunSerialisedMachineWide(string name, TimeSpan maxWait, Action action)
            {
                RunSerialisedMachineWide(name, maxWait, () => { action(); return 0; });
            }

            private static T RunSerialised<T>(Mutex mutex, TimeSpan maxWait, Func<T> func)
            {
                try
                {
                    // A timeout throws before the try/finally, so ReleaseMutex is never called on
                    // a mutex this thread does not hold.
                    if (!mutex.WaitOne(maxWait))
                    {
                        throw new QwcException($"Timed out after {maxWait} waiting for a lock.");
                    }
                }
                catch (AbandonedMutexException)
                {
                    // The lock is ours now; its last holder ended without releasing it.
                }

                try
                {
                    return func();
                }
                finally
                {
                    // A mutex is owned by the thread that took it, so func must return on that
                    // thread for this release to succeed.
                    mutex.ReleaseMutex();
                }
            }

            public static string Sha1HashNotSecure(string s)
            {
                using (var sha = System.Security.Cryptography.SHA1.Create())
                {
                    // Gives 40 lower-case hex characters.
                    return Security.ToHex(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s)));
                }
            }
        }

        public static partial class Env
        {
            /// <summary>
            /// Identifies this process in log entries.
            /// </summary>
            public static readonly string Session = Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static partial class Throttling
        {
            public static int MsFromMaxCallsPerSecond(double maxCallsPerSecond)
            {
                // Rounding up keeps the rate at or below the limit. Example: 3 calls per second
                // gives ceil(333.3) = 334 ms between calls.
                return (int)Math.Ceiling(1000 / maxCallsPerSecond);
            }
        }

        /// <summary>
        /// Hooks that the host program sets; each does nothing until set.
        /// </summary>
        public static partial class Injected
        {
            /// <summary>
            /// 0.0 until SetEngineVersion is called.
            /// </summary>
            public static Version EngineVersion { get; private set; } = new Version(0, 0);

            public static void SetEngineVersion(Version version)
            {
                EngineVersion = version;
            }

            /// <summary>
            /// Gives "" until the host sets it.
            /// </summary>
            public static Func<string> BaseUrlResolver = () => "";

            public static Action<string> ShowBalloon = message => { };

            /// <summary>
            /// Null until set, so callers must check before use.
            /// </summary>
            public static IHTTPRequestInterceptor ApiRequestInterceptor { get; set; }
        }

        public static partial class Resources
        {
            /// <summary>
            /// Reads a text resource embedded in assembly whose name ends with nameWithExtension.
            /// </summary>
            public static string GetEmbeddedResource(Assembly assembly, string nameWithExtension)
            {
                var text = GetEmbeddedResource(assembly, nameWithExtension, null);
                if (text == null)
                {
                    throw new QwcException($"Could not find resource {nameWithExtension} in {assembly.GetName().Name}.");
                }
                return text;
            }

            public static string GetEmbeddedResource(Assembly assembly, string nameWithExtension, string valueIfMissing)
            {
                // Matching on "." plus the name keeps "a.txt" from matching "data.txt". When
                // several resources match, the first is used.
                var name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + nameWithExtension, StringComparison.OrdinalIgnoreCase) || n.Equals(nameWithExtension, StringComparison.OrdinalIgnoreCase));
                if (name == null)
                {
                    return valueIfMissing;
                }
                using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public static partial class Changelogs
        {
            /// <summary>
            /// The change log embedded beside the type, or an empty text when it has none and
            /// emptyIfMissing is set.
            /// </summary>
            public static string GetChangeLog(Type type, string nameWithExtension, bool emptyIfMissing)
            {
                // With emptyIfMissing false, a missing change log throws QwcException.
                return emptyIfMissing ? Resources.GetEmbeddedResource(type.Assembly, nameWithExtension, "") : Resources.GetEmbeddedResource(type.Assembly, nameWithExtension);
            }
        }

        public static partial class UnixTime
        {
            /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
            public static long ConvertToUnixTime(DateTime dateTime)
            {
                // A DateTime of Unspecified kind is taken as local time. Example: 1970-01-01
                // 00:00:01 UTC gives 1000.
                return new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeMilliseconds();
            }
        }
    }
}
