/*
 * Holds the identity, security, trace, proxy and capability data that a server call runs under. A
 * new context starts with empty security, trace and proxy objects and is then filled by one of the
 * SetContext overloads. The two string-based overloads parse the security string and the
 * capabilities header, then hand off to the third, which assigns every property in one step.
 * CallContextSecurity keeps parsed key/value pairs in order and looks them up case-insensitively.
 * ProxyInformation carries the proxy id, prefix, route type and session, either passed in directly
 * or read from request headers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Communication.Proxy;
using SelneTro.Common.Communication.Server;

namespace SelneTro.Common.Communication.REST.Server
{
    public class CallContext : ICallContext
    {
        public CallContextSecurity Security { get; private set; }

        public TraceValue TraceValue { get; private set; }

        public string UserDirectory { get; private set; }
        public string UserId { get; private set; }

        public ProxyInformation Proxy { get; private set; }

        /// <summary>
        /// Reads through Proxy, so Proxy must be non-null when this is read; SetContext stores
        /// whatever proxy it is given, including null.
        /// </summary>
        public string ProxySession { get { return Proxy.Session; } }

        public IHttpListenerRequestWrapper HttpRequest { get; private set; }

        public IEnumerable<string> Capabilities { get; private set; }

        public string RequestSequenceId { get; private set; }

        public string CommandSignature { get; private set; }

        /// <summary>
        /// Get-only and created once in the constructor; SetContext never replaces or clears it, so
        /// its entries persist across repeated SetContext calls on the same instance.
        /// </summary>
        public StringDictionary AdditionalInfo { get; }

        public string OriginatorContextId { get; private set; }
        public string UserName { get; private set; }

        public IEnumerable<string> UserAttributes { get; private set; }

        /// <summary>
        /// These defaults keep Security, TraceValue and Proxy non-null before SetContext runs;
        /// UserDirectory, UserId and Capabilities stay null until then.
        /// </summary>
        public CallContext()
        {
            Security = new CallContextSecurity();
            TraceValue = new TraceValue();
            Proxy = new ProxyInformation();
            AdditionalInfo = new StringDictionary();
        }
        public void SetContext(string security, TraceValue traceValue, ProxyInformation proxy, IHttpListenerRequestWrapper httpRequest = null, string capabilities = null, string originatorContextId = "")
        {
            // The "NONE"/"noone" literals match CallContextExtensions.NO_USERDIRECTORY and
            // NO_USERID, so AsHeaders later sends no user header for a context filled here.
            SetContext(new CallContextSecurity(security), traceValue, "NONE", "noone", proxy, httpRequest, HttpConstants.ParseCapabilitiesHeaderValue(capabilities), originatorContextId: originatorContextId);
        }
        public void SetContext(string security, TraceValue traceValue, string userDirectory, string userId, ProxyInformation proxy, IHttpListenerRequestWrapper httpRequest = null, string capabilities = null, string requestSeqId = "", string commandSignature = "", string originatorContextId = "", string userName = "", IEnumerable<string> userAttributes = null)
        {
            SetContext(new CallContextSecurity(security), traceValue, userDirectory, userId, proxy, httpRequest, HttpConstants.ParseCapabilitiesHeaderValue(capabilities), requestSeqId, commandSignature, originatorContextId, userName, userAttributes);
        }
        public void SetContext(CallContextSecurity security, TraceValue traceValue, string userDirectory, string userId, ProxyInformation proxy, IHttpListenerRequestWrapper httpRequest = null, IEnumerable<string> capabilities = null, string requestSeqId = "", string commandSignature = "", string originatorContextId = "", string userName = "", IEnumerable<string> userAttributes = null)
        {
            Security = security;
            TraceValue = traceValue;
            UserDirectory = userDirectory;
            UserId = userId;
            Proxy = proxy;
            HttpRequest = httpRequest;
            // Null capabilities become an empty sequence, and Union then adds the permanent
            // capabilities while dropping exact duplicates. For example, client ["a","a"] plus a
            // permanent "p" gives ["a","p"]. ToArray fixes the result so later reads do not rerun
            // the query.
            Capabilities = (capabilities ?? Enumerable.Empty<string>()).Union(CapabilityUtil.PermanentCapabilities).ToArray();
            RequestSequenceId = requestSeqId;
            CommandSignature = commandSignature;
            OriginatorContextId = originatorContextId;
            UserName = userName;
            UserAttributes = userAttributes;
        }

        public class CallContextSecurity
        {
            /// <summary>
            /// A list rather than a dictionary, so a key may occur several times and the indexers
            /// return every value stored for it.
            /// </summary>
            private readonly List<Tuple<string, object>> _security;

            public CallContextSecurity()
            {
                _security = new List<Tuple<string, object>>();
            }

            public CallContextSecurity(string security) : this()
            {
                Parse(security);
            }

            private void Parse(string security)
            {
                if (security == null)
                {
                    return;
                }

                // Entries are split on ';', trimmed, then split on '=' with empty parts removed.
                // "a=1; b ;a=2" gives (a,"1"), (b,true), (a,"2"); "c=" gives (c,true); in "d=x=y"
                // only "x" is kept; a lone "=" or a blank entry yields no parts and is skipped.
                foreach (var entry in security.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim().Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries)).Where(entry => entry.Length >= 1))
                {
                    _security.Add(new Tuple<string, object>(entry[0], entry.Length > 1 ? entry[1] : true));
                }
            }

            /// <summary>
            /// Looks the value up by the enum member's name through the string indexer.
            /// </summary>
            public IEnumerable<object> this[HttpConstants.SecurityParameter parameter]
            {
                get { return this[parameter.ToString()]; }
            }

            public IEnumerable<object> this[string parameter]
            {
                // Keys match case-insensitively, and a missing key gives an empty sequence. The
                // query is lazy, so it is evaluated each time it is enumerated.
                get { return _security.Where(f => f.Item1.Equals(parameter, StringComparison.OrdinalIgnoreCase)).Select(f => f.Item2); }
            }

            /// <summary>
            /// Rebuilds "key=value" pairs joined by ';'. Flag entries parsed without a value print
            /// as "key=True", so a round trip through Parse turns them into the string "True". Keys
            /// in ignoreList are left out, compared case-insensitively.
            /// </summary>
            public string ToString(List<string> ignoreList = null)
            {
                IEnumerable<Tuple<string, object>> ignoredKeysContext = ignoreList != null ? _security.Where(item => !ignoreList.Any(key => key.Equals(item.Item1, StringComparison.OrdinalIgnoreCase))) : _security;
                return string.Join(";", ignoredKeysContext.Select(item => item.Item1 + "=" + item.Item2));
            }
        }

        public class ProxyInformation
        {
            /// <summary>
            /// The default id, new Guid(), is Guid.Empty.
            /// </summary>
            public ProxyInformation(Guid id = new Guid(), string prefix = null, ProxyRouteType routeType = default(ProxyRouteType), string session = null)
            {
                Id = id;
                Prefix = prefix;
                RouteType = routeType;
                Session = session;
            }

            /// <summary>
            /// A header that is absent reads as null from NameValueCollection, and that null is
            /// passed on as the session or to the proxy header parser.
            /// </summary>
            public ProxyInformation(NameValueCollection requestHeaders)
            {
                var proxyHeaderValue = requestHeaders["X-Garvovex-ProxyId"];
                var session = requestHeaders["X-Garvovex-ProxySession"];
                HttpConstants.ParseProxyHeaderValue(proxyHeaderValue, out Guid id, out string prefix, out ProxyRouteType routeType);
                Id = id;
                Prefix = prefix;
                RouteType = routeType;
                Session = session;
            }

            public Guid Id { get; }
            public string Prefix { get; }
            public ProxyRouteType RouteType { get; }
            public string Session { get; }
        }
    }
}
