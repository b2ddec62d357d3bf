/*
 * Builds JSON-RPC 2.0 style messages from a version fixed to "2.0", a method and an optional
 * string-keyed parameter dictionary, and serializes them with Newtonsoft under the
 * DataContract/DataMember names and order. The subclasses fill Params in their constructors, and
 * their typed getters read values back from that same dictionary. The getters therefore need
 * Params to be non-null, and they see any later change made to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace SelneTro.Common.Communication.Proxy
{
    [DataContract(Name = "message")]
    public class ClientMessage
    {
        /// <summary>
        /// With no parameters Params stays null, and under Newtonsoft defaults it is then written
        /// as "params": null rather than left out.
        /// </summary>
        public ClientMessage(ClientMessageMethod method) :
            this(method, null)
        {
        }

        public ClientMessage(ClientMessageMethod method, IDictionary<string, object> parameters)
        {
            JsonRpcVersion = "2.0";
            Method = method;
            Params = parameters;
        }

        [DataMember(Order = 1, IsRequired = true, Name = "jsonrpc")]
        public string JsonRpcVersion { get; set; }

        [DataMember(Order = 2, IsRequired = true, Name = "method")]
        public ClientMessageMethod Method { get; set; }

        [DataMember(Order = 3, IsRequired = false, Name = "params")]
        public IDictionary<string, object> Params { get; set; }

        /// <summary>
        /// Serializes again on every read and returns the UTF-8 bytes with no byte-order mark.
        /// </summary>
        public byte[] JsonBytes
        {
            get
            {
                return Encoding.UTF8.GetBytes(ToJson());
            }
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class ClientAuthenticationInformation : ClientMessage
    {
        public ClientAuthenticationInformation(Uri loginUri, Uri logoutUri, string token = null,
            string userDirectory=null,string userId=null,bool mustAuthenticate=false)
            : base(ClientMessageMethod.AuthenticationInformation)
        {
            // Replaces the null dictionary left by the base constructor. Optional values are added
            // only when present, so readers must expect missing keys, while mustAuthenticate is
            // added in every case.
            Params = new Dictionary<string, object>();

            if(!string.IsNullOrWhiteSpace(userId))
                Params.Add(new KeyValuePair<string, object>("userId",userId));

            if (!string.IsNullOrWhiteSpace(userDirectory))
                Params.Add(new KeyValuePair<string, object>("userDirectory", userDirectory));

            if (!string.IsNullOrWhiteSpace(token))
                Params.Add(new KeyValuePair<string, object>("token", token));

            if (loginUri!=null)
                Params.Add(new KeyValuePair<string, object>(LOGIN_URI, loginUri));

            if (logoutUri != null)
                Params.Add(new KeyValuePair<string, object>("logoutUri", logoutUri));

            Params.Add(new KeyValuePair<string, object>(MUST_AUTH, mustAuthenticate));
        }

        private const string MUST_AUTH = "mustAuthenticate";
        private const string LOGIN_URI = "loginUri";

        public bool MustAuthenticate
        {
            get
            {
                object o;
                // A missing key gives false. Otherwise the value's text is parsed, so a stored
                // bool (text "True") or a string such as "true" both give true, and unparsable
                // text gives false.
                if (!Params.TryGetValue(MUST_AUTH, out o))
                    return false;

                bool mustAuth;
                if (Boolean.TryParse(o.ToString(), out mustAuth))
                    return mustAuth;

                return false;
            }
        }

        public string LoginUri
        {
            get
            {
                object uri;
                // Returns the stored value's text, so a Uri comes back in its ToString form, or
                // null when no login URI was given.
                return !Params.TryGetValue(LOGIN_URI, out uri) ? null : uri.ToString();
            }
        }
    }

    [DataContract(Name = "notification")]
    public class ClientNotification : ClientMessage
    {
        public ClientNotification(ClientMessageMethod method, string message = "",
            ClientNotificationSeverity severity = ClientNotificationSeverity.Fatal) : base(method)
        {
            // The timestamp is taken in UTC when the notification is constructed, not when it is
            // serialized.
            Params = new Dictionary<string, object>() { { SEVERITY_KEY, severity }, { "timestamp", DateTime.UtcNow } };

            // Empty or whitespace text is left out, so Message then reads back as null instead of
            // the original string.
            if (!string.IsNullOrWhiteSpace(message))
            {
                Params.Add(new KeyValuePair<string, object>(MESSAGE_KEY, message));
            }
        }

        private const string SEVERITY_KEY = "severity";
        private const string MESSAGE_KEY = "message";

        public string Message
        {
            get
            {
                object msg;
                return !Params.TryGetValue(MESSAGE_KEY, out msg) ? null : msg.ToString();
            }
        }

        public ClientNotificationSeverity NotificationSeverity
        {
            get
            {
                object severity;
                ClientNotificationSeverity severityValue;

                // Parses the stored value's text case-insensitively, so either the stored enum or
                // its name as a string works. A missing key or unparsable text gives Fatal, which
                // matches the constructor default.
                return Params.TryGetValue(SEVERITY_KEY, out severity) && 
                       Enum.TryParse(severity.ToString(), true, out severityValue) ? severityValue : ClientNotificationSeverity.Fatal;
            }
        }
    }
}
