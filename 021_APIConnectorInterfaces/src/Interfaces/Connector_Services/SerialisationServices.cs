/*
 * Two key/value stores behind ISerialisationService. The file-based one keeps all entries for a
 * file as one JSON dictionary. Every get, save or remove reads the whole file and changes it;
 * writes then rewrite it as indented JSON. All of this runs inside a machine-wide serialisation
 * keyed on the file name. The in-memory one keeps objects in a locked dictionary, with keys
 * prefixed by a scope. In both, a missing key gives the shared NotFound result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using static APIConnectorInterfaces.Helpers;


namespace APIConnectorInterfaces.Interfaces.Connector_Services
{

    public class FileBasedSerialisationService : ISerialisationService
    {
        private readonly string _dirName;
        private readonly string _fileName;
        private readonly IQwcLogger _logger;
        private readonly bool _superVerbose;
        /// <summary>
        /// Passed as the wait limit to every serialised call on the file.
        /// </summary>
        private static readonly TimeSpan maxWaitTime = TimeSpan.FromSeconds(2);

        public FileBasedSerialisationService(string fileName, IQwcLogger logger, bool superVerbose = false)
        {
            _fileName = fileName;
            // Kept so that save and remove can create the folder before the first write.
            _dirName = new FileInfo(_fileName).DirectoryName;
            _logger = logger;
            _superVerbose = superVerbose;
        }

        public SerialisationServiceResult<T> GetObject<T>(string key)
        {
            // Starts as the shared NotFound instance and stays so on a miss or an error;
            // SetIfNotFound on it returns a new result rather than changing it.
            var res = SerialisationServiceResult<T>.NotFound;
            try
            {
                // The read runs through the same RunSerialisedMachineWide call, keyed on the same
                // file name, that save and remove use.
                res = Util.RunSerialisedMachineWide(_fileName, maxWaitTime, () =>
                {
                    var dic = getDictNotThreadsafe<T>();
                    try
                    {
                        if (dic.ContainsKey(key))
                        {
                            var retrieved = dic[key];
                            _logger.Trace(this, $"{nameof(FileBasedSerialisationService)} retrieving {retrieved} for key={key}.");

                            res = new SerialisationServiceResult<T> { WasFound = true, Value = retrieved };
                        }
                        else
                        {
                            _logger.Trace(this, $"{nameof(FileBasedSerialisationService)} does not contain value for key={key}.");
                        }

                        return res;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                });
            }
            catch (Exception ex)
            {
                // Any failure here is logged and NotFound is returned, while save and remove let
                // their errors through to the caller.
                var msg = $"Error retrieving value for {key}" +
                    $" from {nameof(FileBasedSerialisationService)} (file={_fileName}) Returning null and carrying" +
                    $" on as we do not want this to error in cache request.";

                _logger.Warn(this, ex, msg);
            }

            return res;
        }

        /// <summary>
        /// Has no locking of its own and is called only inside RunSerialisedMachineWide. A missing
        /// or empty file gives an empty dictionary. Every value is read as T, so content that does
        /// not deserialize as a dictionary of T causes the file to be deleted and an empty
        /// dictionary to be returned.
        /// </summary>
        private Dictionary<string, T> getDictNotThreadsafe<T>()
        {
            string contents = "";
            if (File.Exists(_fileName))
            {
                contents = File.ReadAllText(_fileName);
            }

            if (string.IsNullOrEmpty(contents))
            {
                // Its not really an error
                return new Dictionary<string, T>();
            }

            try
            {
                return DeserializeObject<T>(contents);
            }
            catch (Exception ex)
            {
                _logger.Warn(
                    this,
                    ex,
                    "There was an error deserialising the JSON representing the cached data. Resetting cache (deleting " + _fileName + ").");

                // Delete the unreadable serialisation file
                File.Delete(_fileName);

                return new Dictionary<string, T>();
            }
        }

        public void SaveObject<T>(string key, T obj)
        {
            Util.RunSerialisedMachineWide(_fileName, maxWaitTime, () =>
            {
                var dic = getDictNotThreadsafe<T>();
                // Indexer assignment adds or replaces, so saving an existing key overwrites its
                // value.
                dic[key] = obj;

                var json = SerializeObject(dic);

                // A null obj is logged with an empty type name.
                _logger.Trace(this, $"{nameof(FileBasedSerialisationService)} serialising {obj?.GetType()} for key={key}.");

                if (!Directory.Exists(_dirName))
                {
                    Directory.CreateDirectory(_dirName);
                }

                File.WriteAllText(_fileName, json);
            });
        }

        public bool RemoveObject<T>(string key)
        {
            return Util.RunSerialisedMachineWide(_fileName, maxWaitTime, () =>
            {
                var dic = getDictNotThreadsafe<T>();
                // The file is rewritten even when the key was absent; the return value reports
                // whether it was present.
                var removed = dic.Remove(key);


                var json = SerializeObject(dic);

                _logger.Trace(this, $"{nameof(FileBasedSerialisationService)} removed key={key}.");

                if (!Directory.Exists(_dirName))
                {
                    Directory.CreateDirectory(_dirName);
                }

                File.WriteAllText(_fileName, json);

                return removed;
            });
        }

        private static Dictionary<string, T> DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, T>>(json, Json.JsonDefaultSettings);
        }

        private static string SerializeObject<T>(Dictionary<string, T> dic)
        {
            JsonSerializerSettings settings = Json.JsonDefaultSettings;
            settings.Formatting = Formatting.Indented;
            return JsonConvert.SerializeObject(dic, settings);
        }
    }

    public class InMemorySerialisationService : ISerialisationService
    {
        readonly Dictionary<String, Object> _dic = new Dictionary<string, object>();
        readonly object _lock = new object();
        readonly string _keyPrefix;

        public InMemorySerialisationService(string scope)
        {
            // A null scope becomes empty: with scope fb, key tok is stored as fb_tok, and with a
            // null scope as _tok.
            _keyPrefix = scope ?? "";
        }

        private string BuildKey(string key)
        {
            return _keyPrefix + "_" + key;
        }


        public SerialisationServiceResult<T> GetObject<T>(string key)
        {
            lock (_lock)
            {
                var res = SerialisationServiceResult<T>.NotFound;

                var fullKey = BuildKey(key);

                if (_dic.ContainsKey(fullKey))
                {
                    // The cast throws InvalidCastException when the key was saved with an
                    // incompatible type.
                    var obj = (T)_dic[fullKey];
                    res = new SerialisationServiceResult<T> { WasFound = true, Value = obj };
                }

                return res;
            }
        }

        public void SaveObject<T>(string key, T obj)
        {
            lock (_lock)
            {
                var fullKey = BuildKey(key);
                _dic[fullKey] = obj;
            }
        }

        public bool RemoveObject<T>(string key)
        {
            lock (_lock)
            {
                var fullKey = BuildKey(key);
                return _dic.Remove(fullKey);
            }
        }
    }
}
