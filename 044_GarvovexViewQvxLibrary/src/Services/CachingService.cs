using System;
using System.Collections.Concurrent;

namespace GarvovexView.Qvx.QvxLibrary.Services
{
    /// <summary>
    /// WasFound tells a stored null or default apart from a missing entry; a new instance means not
    /// found, with Result at its default.
    /// </summary>
    public class CachingServiceResult<T>
    {
        public bool WasFound { get; set; }
        public T Result { get; set; }
    }

    /// <summary>Values kept for a number of minutes, by key.</summary>
    public interface ICachingService
    {
        string GetValue(string key);
        void SaveValue(string key, string value, int expiryMinutes);
        CachingServiceResult<T> GetObject<T>(string key);
        void SaveObject<T>(string key, T value, int expiryMinutes);
        /// <summary>True when the key was there.</summary>
        bool Remove(string key);
    }

    /// <summary>The cache of one process: an entry is gone once its minutes have passed.</summary>
    public class InMemoryCachingService : ICachingService
    {
        /// <summary>
        /// Each value is kept with the UTC time it stops being valid; keys always include the
        /// prefix.
        /// </summary>
        private readonly ConcurrentDictionary<string, Tuple<object, DateTime>> entries = new ConcurrentDictionary<string, Tuple<object, DateTime>>();
        private readonly string prefix;

        public InMemoryCachingService() : this(null)
        {
        }

        public InMemoryCachingService(string prefix)
        {
            // With prefix "a" the key "k" is stored as "a:k"; a null or empty prefix adds nothing.
            this.prefix = string.IsNullOrEmpty(prefix) ? string.Empty : prefix + ":";
        }

        /// <summary>The clock expiry is measured by; tests may move it.</summary>
        public Func<DateTime> UtcNow { get; set; } = () => DateTime.UtcNow;

        public string GetValue(string key)
        {
            var found = GetObject<string>(key);
            // A missing entry and a stored null both come back as null; use GetObject to tell them
            // apart.
            return found.WasFound ? found.Result : null;
        }

        public void SaveValue(string key, string value, int expiryMinutes)
        {
            SaveObject(key, value, expiryMinutes);
        }

        public CachingServiceResult<T> GetObject<T>(string key)
        {
            if (entries.TryGetValue(prefix + key, out var entry))
            {
                // An entry must expire strictly after now to count. Reading it as a type other
                // than the stored one throws InvalidCastException.
                if (entry.Item2 > UtcNow()) return new CachingServiceResult<T> { WasFound = true, Result = (T)entry.Item1 };
                // Expired entries are only dropped when read; nothing sweeps them otherwise.
                entries.TryRemove(prefix + key, out entry);
            }
            return new CachingServiceResult<T>();
        }

        public void SaveObject<T>(string key, T value, int expiryMinutes)
        {
            // Overwrites any entry under the key. Saved at 10:00 with 5 minutes, it is found until
            // 10:05. Zero or negative minutes make it missing on the next read.
            entries[prefix + key] = Tuple.Create((object)value, UtcNow().AddMinutes(expiryMinutes));
        }

        public bool Remove(string key)
        {
            // Also true for an entry that has expired but not yet been read.
            return entries.TryRemove(prefix + key, out var unused);
        }
    }

    /// <summary>The names of the environment variables the connectors read.</summary>
    public static class EnvVarProvider
    {
        public const string REDIS_CONNECTIONSTRING = "REDIS_CONNECTIONSTRING";
        public const string QWC_ENC_KEY_FOR_TEMP_STATE_FILE = "QWC_ENC_KEY_FOR_TEMP_STATE_FILE";
        public const string QWC_ENC_KEY_FOR_PARAMS_FILE = "QWC_ENC_KEY_FOR_PARAMS_FILE";
        public const string QWC_ENC_KEY_FOR_CONNECTOR_SETTINGS_FILE = "QWC_ENC_KEY_FOR_CONNECTOR_SETTINGS_FILE";
        public const string CONNECTOR_SETTINGS_FILE = "CONNECTOR_SETTINGS_FILE";
        public const string QWC_PROXY = "QWC_PROXY";
        public const string QWC_ALLOW_REFERENCE_CONNECTOR = "QWC_ALLOW_REFERENCE_CONNECTOR";
        public const string QWC_LOG_LEVEL = "QWC_LOG_LEVEL";
        public const string QWC_LOG_GC = "QWC_LOG_GC";

        /// <summary>The variable's value, or the default when it is not set.</summary>
        public static string Get(string name, string defaultValue = null)
        {
            // Only an unset variable falls back to the default.
            return System.Environment.GetEnvironmentVariable(name) ?? defaultValue;
        }
    }
}
