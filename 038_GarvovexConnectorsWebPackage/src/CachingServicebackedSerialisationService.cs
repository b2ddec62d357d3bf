/*
 * Stores and reads back DateTime values in a string cache, under keys built from the prefix, an
 * underscore and the caller's key. SaveObject formats the value with DT_FORMAT_STRING and saves it
 * with STATE_MINUTES as its lifetime argument. GetObject parses the text back with the same
 * pattern and the invariant culture, so both sides must keep one format. Values of any other type
 * are not stored, only logged as a warning.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using GarvovexView.Qvx.QvxLibrary.Services;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Garvovex.Connectors.WebPackage
{
    public class CachingServicebackedSerialisationService : ISerialisationService
    {
        /// <summary>
        /// FFF drops trailing fractional zeros, so 9.500 seconds is written as "09.5"; ParseExact
        /// with the same pattern accepts that shorter form.
        /// </summary>
        public static readonly string DT_FORMAT_STRING = "dd-MM-yyyy HH:mm:ss.FFF";

        /// <summary>
        /// Passed to SaveValue on every save; reads do not refresh it.
        /// </summary>
        private const int STATE_MINUTES = 60;

        private readonly ICachingService _cachingService;
        private readonly IQwcLogger _logger;
        private readonly string _prefix;

        public CachingServicebackedSerialisationService(string prefix, ICachingService cachingService, IQwcLogger logger)
        {
            _cachingService = cachingService;
            _logger = logger;
            _prefix = prefix;
            if (_logger.Level <= eLogLevel.trace)
            {
                _logger.Trace(this, string.Format("Created with cachingService={0}, prefix={1}", cachingService, prefix));
            }
        }

        /// <summary>
        /// A prefix "p" and key "k" give "p_k".
        /// </summary>
        private string prefixKey(string key)
        {
            return _prefix + "_" + key;
        }

        public SerialisationServiceResult<T> GetObject<T>(string key)
        {
            var prefixedKey = prefixKey(key);
            var valueRaw = _cachingService.GetValue(prefixedKey);
            // A missing entry and an empty string both count as not found.
            if (string.IsNullOrEmpty(valueRaw))
            {
                _logger.Trace(this, "GetObject called, prefixedKey=" + prefixedKey + ". Not found.");
                return SerialisationServiceResult<T>.NotFound;
            }

            _logger.Trace(this, "GetObject called, prefixedKey=" + prefixedKey + ".");
            // Throws FormatException if the stored text does not match the pattern; the parsed
            // value has DateTimeKind.Unspecified, as the format holds no offset.
            var dateTimeValue = DateTime.ParseExact(valueRaw, 
                format: DT_FORMAT_STRING, 
                provider: System.Globalization.CultureInfo.InvariantCulture);

            return new SerialisationServiceResult<T>
            {
                WasFound = true,
                Value = (T)(Object)dateTimeValue
            };
        }

        public bool RemoveObject<T>(string key)
        {
            var prefixedKey = prefixKey(key);
            var res = _cachingService.Remove(prefixedKey);
            if (_logger.Level <= eLogLevel.trace)
            {
                _logger.Trace(this, string.Format("{0} called, prefixedKey={1}. res={2}", "RemoveObject", prefixedKey, res));
            }
            return res;
        }

        public void SaveObject<T>(string key, T obj)
        {
            var prefixedKey = prefixKey(key);
            if (obj is DateTime) // because we can't just serailse object to cache 
            {
                var dt = (DateTime)(Object)obj;
                _cachingService.SaveValue(prefixedKey, dt.EXT_ToStringInvariant(DT_FORMAT_STRING), STATE_MINUTES);
                if (_logger.Level <= eLogLevel.trace)
                {
                    _logger.Trace(this, "SaveObject called, prefixedKey=" + prefixedKey);
                }
            }
            else
            {
                // The caller gets no error, so a later GetObject for this key returns whatever was
                // stored earlier, or NotFound.
                _logger.Warn(this, "SaveObject called with unsupported type. Only DateTime type is currently supported. prefixedKey=" + prefixedKey);
            }
        }
    }
}
