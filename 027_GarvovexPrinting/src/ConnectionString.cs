/*
 * Wraps a DbConnectionStringBuilder that parses a keyword/value connection string, lower-cases its
 * Navigator keyword, and gives derived classes typed, invariant-culture reads and writes of
 * keywords. Derived types add their own keywords and validation through the protected constructor
 * and CheckValid. The nested Builder types edit a wrapped instance through the same accessors.
 * They produce a finished instance by serializing the wrapped one and handing the text to a
 * derived factory. Equality and hashing compare the keyword sets regardless of their order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Garvovex.Printing
{
    public partial class ConnectionString
    {
        protected const string ParameterNavigator = "Navigator";
        protected const string ParameterIdentity = "Identity";

        /// <summary>
        /// Shape of a conversion attempt used by the private TryGet; TryConvert matches it.
        /// </summary>
        private delegate bool TryParse<T>(object obj, out T value);
        /// <summary>
        /// Holds every keyword/value pair; the accessors, equality, hashing and ToString all read
        /// it.
        /// </summary>
        private readonly DbConnectionStringBuilder _builder = new DbConnectionStringBuilder();
        /// <summary>
        /// Needs at least one character, a backslash, then at least one more character; the lazy
        /// first group splits at the first backslash, so a\b\c matches as a and b\c.
        /// </summary>
        private static readonly Regex IdentityRegex = new Regex(@"^(.+?)\\(.+)$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public static string GetNavigator(string connectionString)
        {
            // The DbConnectionStringBuilder indexer throws ArgumentException when Navigator is
            // absent. Keyword lookup ignores case, so navigator=X yields x.
            return ((string)new DbConnectionStringBuilder { ConnectionString = connectionString }[ParameterNavigator]).ToLower();
        }

        protected ConnectionString(string connectionString, bool checkValidity)
        {
            _builder.ConnectionString = connectionString;
            string lookedUpNavigator;
            // Lower-casing here keeps the Navigator property and GetNavigator in agreement, so the
            // module's name-keyed lookups see one spelling.
            if (TryGet(ParameterNavigator, out lookedUpNavigator))
                _builder[ParameterNavigator] = lookedUpNavigator.ToLower();

            // CheckValid is virtual, so a derived override runs before the derived constructor
            // body and can rely only on the parsed keywords.
            if (checkValidity)
            {
                CheckValid();
            }
        }

        /// <summary>
        /// Rejects a missing or empty Navigator with an ArgumentException naming that keyword;
        /// overrides can add more checks.
        /// </summary>
        protected virtual void CheckValid()
        {
            string navigator;
            if (!TryGet(ParameterNavigator, out navigator) ||
                string.IsNullOrEmpty(navigator))
            {
                throw new ArgumentException("Missing parameter", ParameterNavigator);
            }
        }

        public string Navigator
        {
            get
            {
                // Throws when Navigator is absent, which can happen only if the instance was built
                // without the validity check.
                return ((string)_builder[ParameterNavigator]).ToLower();
            }
        }

        public string Identity
        {
            get
            {
                // A missing Identity yields null rather than throwing.
                return Get(ParameterIdentity, default(string));
            }
            protected set
            {
                // Assigning null removes the keyword, as Set does for any default value.
                Set(ParameterIdentity, value);
            }
        }

        public static bool IsValidIdentity(string identity)
        {
            // Regex.IsMatch throws ArgumentNullException for a null identity.
            return IdentityRegex.IsMatch(identity);
        }

        private bool TryGet<T>(string keyword, TryParse<T> tryConvert, out T value)
        {
            object o;
            // Succeeds only when the keyword exists and its value converts; otherwise value is
            // reset to default.
            if (_builder.TryGetValue(keyword, out o) && tryConvert(o, out value))
                return true;

            value = default(T);
            return false;
        }

        protected bool TryGet<T>(string keyword, out T value) where T : IConvertible
        {
            return TryGet(keyword, TryConvert, out value);
        }

        private T Get<T>(string keyword, Func<object, T> cast)
        {
            object o = _builder[keyword];
            return cast(o);
        }

        protected T Get<T>(string keyword) where T : IConvertible
        {
            // Throws when the keyword is missing, and Convert.ChangeType throws for values that
            // cannot convert, such as abc read as int.
            return Get(keyword, o => (T)Convert.ChangeType(o, typeof(T), CultureInfo.InvariantCulture));
        }

        protected T Get<T>(string keyword, T defaultValue) where T : IConvertible
        {
            T value;
            // Falls back to defaultValue both for a missing keyword and for an unconvertible
            // value.
            return TryGet(keyword, out value) ? value : defaultValue;
        }

        protected void Set<T>(string keyword, T value)
        {
            // Writing the type's default removes the keyword. After Set(k, 0) or Set(k, false),
            // reads treat it as absent, so Get(k, 5) returns 5.
            if (Equals(value, default(T)))
                _builder.Remove(keyword);
            else
                _builder.Add(keyword, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public override int GetHashCode()
        {
            if (_builder == null)
                return 0;

            // Sorting the keys ordinally makes the hash independent of insertion order, to match
            // EquivalentTo; only the values feed the hash.
            var values = _builder.Keys.Cast<string>()
                .OrderBy(k => k, StringComparer.Ordinal)
                .Select(k => _builder[k]).ToArray();
            if (values.Length == 0)
                return 0;

            int hash = values[0] == null ? 0 : values[0].GetHashCode();
            // Each later value is folded in as its hash times 397, XOR the running hash; for value
            // hashes 2 then 3 this gives 3*397 = 1191, and 1191 XOR 2 = 1189.
            for (int index = 1; index < values.Length; ++index)
                hash = ((values[index] == null ? 0 : values[index].GetHashCode()) * 397) ^ hash;

            return hash;
        }

        protected bool Equals(ConnectionString other)
        {
            return _builder == null && other._builder == null ||
                _builder != null && other._builder != null && _builder.EquivalentTo(other._builder);
        }

        public override bool Equals(object obj)
        {
            var connectionString = obj as ConnectionString;
            // Any object that is not a ConnectionString, including null, is unequal.
            if (ReferenceEquals(null, connectionString))
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            return Equals(connectionString);
        }

        public virtual string GetConnectionStringUniqueId()
        {
            // The unique id is the Encrypted text, so a derived ToString(format) override defines
            // what it contains.
            return ToString(ConnectionStringFormat.Encrypted);
        }

        public override string ToString()
        {
            return ToString(ConnectionStringFormat.Encrypted);
        }

        public virtual string ToString(ConnectionStringFormat format)
        {
            // The base form ignores format and returns the builder text.
            return _builder.ToString();
        }

        /// <summary>
        /// Non-generic handle that lets callers read Navigator and Identity and get a
        /// ConnectionString without knowing the derived type.
        /// </summary>
        public abstract class Builder
        {
            public abstract string Navigator { get; }
            public abstract string Identity { get; set; }
            protected abstract ConnectionString GetGenericConnectionString();

            public ConnectionString GetConnectionString()
            {
                return GetGenericConnectionString();
            }
        }

        /// <summary>
        /// Edits a wrapped instance in place through the protected accessors; GetConnectionString
        /// produces the finished instances.
        /// </summary>
        public abstract class Builder<TConnectionString> : Builder where TConnectionString : ConnectionString
        {
            private readonly TConnectionString _connectionString;

            /// <summary>
            /// The given instance is the one every accessor reads and edits.
            /// </summary>
            protected Builder(TConnectionString emptyConnectionString)
            {
                _connectionString = emptyConnectionString;
            }

            /// <summary>
            /// Derived builders turn serialized text back into their own connection string type.
            /// </summary>
            protected abstract TConnectionString GetConnectionString(string connectionString);

            protected TConnectionString ConnectionString
            {
                get { return _connectionString; }
            }

            public sealed override string Navigator
            {
                get { return ConnectionString.Navigator; }
            }

            public sealed override string Identity
            {
                get { return ConnectionString.Identity; }
                set { ConnectionString.Identity = value; }
            }

            protected bool TryGet<T>(string property, out T value) where T : IConvertible
            {
                return ConnectionString.TryGet(property, out value);
            }

            protected T Get<T>(string keyword) where T : IConvertible
            {
                return ConnectionString.Get<T>(keyword);
            }

            protected T Get<T>(string keyword, T defaultValue) where T : IConvertible
            {
                return ConnectionString.Get(keyword, defaultValue);
            }

            protected void Set<T>(string keyword, T value)
            {
                ConnectionString.Set(keyword, value);
            }

            /// <summary>
            /// Routes the non-generic request to the typed GetConnectionString.
            /// </summary>
            protected sealed override ConnectionString GetGenericConnectionString()
            {
                return GetConnectionString();
            }

            public new TConnectionString GetConnectionString()
            {
                // Rebuilds from ToString(), which uses the Encrypted format, so the result holds
                // exactly what that format serializes.
                return GetConnectionString(ConnectionString.ToString());
            }
        }

        private static bool TryConvert<T>(object o, out T v) where T : IConvertible
        {
            try
            {
                // Null counts as failure even though v is set to default. Conversion exceptions
                // such as FormatException also return false with default.
                v = o == null ? default(T) : (T)Convert.ChangeType(o, typeof(T), CultureInfo.InvariantCulture);
                return o != null;
            }
            catch
            {
                v = default(T);
                return false;
            }
        }
    }
}
