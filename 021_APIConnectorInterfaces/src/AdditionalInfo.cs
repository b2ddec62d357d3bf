/*
 * An ordered list of log context items: keyed values stored as DictionaryEntry, loose objects, and
 * the flattened items of other AdditionalInfo instances. Add calls can be chained, ToString writes
 * one item per line, and the KEY_ constants name the entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace APIConnectorInterfaces
{
    public class AdditionalInfo : IEnumerable
    {
        public static readonly string KEY_LOAD_ACCESS_TOKEN = CONSTS.ReservedParameterNames.loadAccessToken;

        public static readonly string KEY_USER = "User";
        public static readonly string KEY_USERIP = "UserIP";
        public static readonly string KEY_ISWEBEDITION = "IsWebEdition";
        public static readonly string KEY_AUTHTYPE = "AuthenticationType";
        public static readonly string KEY_ISAUTHENTICATED = "IsAuthenticated";

        public static readonly string KEY_REQUEST_PARAMSPATH = "ParamsPath";
        public static readonly string KEY_REQUEST_MODE = "RequestMode";
        public static readonly string KEY_USER_AGENT = "UserAgent";

        public static readonly string KEY_REQUEST_FORMAT = "RequestFormat";
        public static readonly string KEY_REQUEST_ISRAW = "IsRawRequest";

        public static readonly string KEY_APPID = "GarvovexAppID";

        /// <summary>
        /// The connector base attaches these four keys to each table load, the last one only after
        /// onRequestTable returns.
        /// </summary>
        public static readonly string KEY_REQUEST_ID = "RequestId";
        public static readonly string KEY_CONNECTOR_ID = "ConnectorId";
        public static readonly string KEY_TABLE = "Table";
        public static readonly string KEY_TOTAL_REQUEST_TIME_SECONDS = "TotalRequestTimeSeconds";
        public static readonly string KEY_REQUEST_URL = "RequestUrl";
        public static readonly string KEY_REQUEST_URL_DECODED = "RequestUrlDecoded";
        public static readonly string KEY_REQUEST_START = "RequestStartTimestamp";

        public static readonly string KEY_SENDER = "OriginalSender";
        public static readonly string KEY_WEB_EX_EXCP = "WebExcp";

        public static readonly string KEY_WEB_EX_RESPONSE = "WebResponse";
        public static readonly string KEY_WEB_EX_STATUS_CODE = "WebStatusCode";
        public static readonly string KEY_WEB_EX_STATUS_DESC = "WebStatusDescription";
        private readonly List<object> _objects = new List<object>();

        /// <summary>
        /// A read-only view over the live list, so later additions show through it.
        /// </summary>
        public IEnumerable<object> Items => _objects?.AsReadOnly();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        /// <summary>
        /// With ignoreIfEmpty set, null values and empty strings are skipped. Spaces in the key
        /// become underscores, so "Request Id" is stored as "Request_Id", and a null key throws.
        /// </summary>
        public AdditionalInfo Add(string key, object value, bool ignoreIfEmpty = false)
        {
            if (ignoreIfEmpty)
            {
                if (value == null || (value is string s && string.IsNullOrEmpty(s)))
                {
                    return this;
                }
            }

            _objects.Add(new DictionaryEntry(key.Replace(" ", "_"), value));
            return this;
        }

        public AdditionalInfo Add(object o)
        {
            if (o == null)
            {
                return this;
            }

            // Another AdditionalInfo is merged by copying its items rather than nesting it, which
            // keeps the list flat. Null is ignored.
            if (o is AdditionalInfo ai)
            {
                foreach (var item in ai.Items)
                {
                    _objects.Add(item);
                }
            }
            else
            {
                _objects.Add(o);
            }

            return this;
        }

        /// <summary>
        /// Copies the item list so later adds to either instance stay separate, while the values
        /// themselves are shared.
        /// </summary>
        public AdditionalInfo Clone()
        {
            var j = new AdditionalInfo();
            foreach (var obj in _objects)
            {
                j.Add(obj);
            }

            return j;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            // A loose object added through Add(object) is written as it is, without a key.
            foreach (var item in this)
            {
                // Every item after the first starts on a new line, and each one begins with a
                // space.
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }

                sb.Append(" ");
                if (!(item is DictionaryEntry kv))
                {
                    sb.Append(item);
                    continue;
                }

                sb.Append(kv.Key);
                sb.Append("=");
                sb.Append(kv.Value);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads alternating key and value arguments, and an odd trailing value is dropped, so
        /// ("a", 1, "b") gives only a=1. A null key throws NullReferenceException in ToString,
        /// which is caught, and that pair is skipped.
        /// </summary>
        public static AdditionalInfo FromKeyValuePairArray(params object[] vals)
        {
            var j = new AdditionalInfo();
            for (var i = 0; i < vals.Length - 1; i += 2)
            {
                try
                {
                    j.Add(vals[i].ToString(), vals[i + 1]);
                }
                catch (NullReferenceException)
                {
                    // do nothing
                }
            }

            return j;
        }
    }
}
