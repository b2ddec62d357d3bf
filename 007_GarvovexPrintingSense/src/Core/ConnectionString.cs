/*
 * Wraps a key/value connection string parsed by DbConnectionStringBuilder and rejects it at
 * construction unless a non-empty Navigator entry is present. Subclasses read typed values through
 * Get and TryGet, which convert the stored object with Convert.ChangeType under the invariant
 * culture. TryGet turns a missing key, a null value or a failed conversion into false with a
 * default value, while Get lets the builder's or the converter's exception escape.
 */
using System;
using System.Data.Common;
using System.Globalization;

namespace Garvovex.Printing.Sense.Core
{
    public class ConnectionString
    {
        private readonly DbConnectionStringBuilder _builder = new DbConnectionStringBuilder();

        protected ConnectionString(string connectionString)
        {
            _builder.ConnectionString = connectionString;
            // CheckValid is virtual and runs inside the base constructor, so an override runs
            // before the subclass constructor body has set any of its fields.
            CheckValid();
        }

        protected virtual void CheckValid()
        {
            if (!TryGet("Navigator", out string navigator) || string.IsNullOrEmpty(navigator))
            {
                throw new ArgumentException("Missing parameter", "Navigator");
            }
        }

        public string Navigator
        {
            // Builder keys match regardless of case, and the value is lowercased, so Navigator=Hub
            // reads back as hub.
            get { return ((string)_builder["Navigator"]).ToLower(); }
        }

        public static string GetNavigator(string connectionString)
        {
            // This static variant parses a throwaway builder. Unlike the constructor it skips the
            // non-empty check, and the builder throws if the key is absent.
            return ((string)new DbConnectionStringBuilder() {ConnectionString = connectionString}["navigator"]).ToLower();
        }

        private bool TryGet<T>(string property, TryParse<T> tryConvert, out T value)
        {
            if (_builder.TryGetValue(property, out object obj))
            {
                if (tryConvert(obj, out value))
                {
                    return true;
                }
            }

            value = default(T);
            return false;
        }

        protected bool TryGet<T>(string property, out T value) where T : IConvertible
        {
            return TryGet(property, (object o, out T v) =>
            {
                try
                {
                    // A null stored value counts as absent. For example, Port=80 read as int gives
                    // 80, while Port=abc fails the conversion and returns false with 0.
                    v = o == null ? default : (T)Convert.ChangeType(o, typeof(T), CultureInfo.InvariantCulture);
                    return o != null;
                }
                catch
                {
                    v = default(T);
                    return false;
                }
            }, out value);
        }

        private T Get<T>(string keyword, Func<object, T> cast)
        {
            return cast(_builder[keyword]);
        }

        protected T Get<T>(string keyword) where T : IConvertible
        {
            return Get(keyword, o => (T)Convert.ChangeType(o, typeof(T), CultureInfo.InvariantCulture));
        }

        protected T Get<T>(string keyword, T defaultValue) where T : IConvertible
        {
            // A key that is present but cannot be converted also falls back to defaultValue
            // instead of throwing.
            if (!TryGet(keyword, out T value))
            {
                return defaultValue;
            }
            return value;
        }

        public override int GetHashCode()
        {
            // Equals is not overridden, so equality between two instances stays by reference.
            return _builder.GetHashCode();
        }

        public override string ToString()
        {
            return _builder.ToString();
        }

        private delegate bool TryParse<T>(object obj, out T value);
    }
}
