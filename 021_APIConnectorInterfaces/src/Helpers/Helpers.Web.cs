using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces
{
    public static partial class Helpers
    {
        public static partial class Web
        {
            /// <summary>
            /// Names the environment variable that maps the API roots the connectors name to other
            /// roots, such as a stand-in on this machine: "https://api.example.com=http://127.0.0.1:18080;...".
            /// </summary>
            public static readonly string ApiRootsVariable = "APICONNECTOR_API_ROOTS";

            /// <summary>
            /// Matches the HttpWebRequest default of 100 seconds.
            /// </summary>
            private static int _defaultTimeoutMs = 100000;

            public static bool UseProxy { get; private set; }

            public static IProxyConfig ProxyConfig { get; private set; }

            /// <summary>
            /// Process-wide: every request created after this call uses the new settings.
            /// </summary>
            public static void SetupProxy(bool useProxy, IProxyConfig proxyConfig)
            {
                UseProxy = useProxy;
                ProxyConfig = proxyConfig;
            }

            public static void SetDefaultRequestTimeout(int timeoutMs, Action<string> log)
            {
                // Only requests created after this call get the new timeout.
                _defaultTimeoutMs = timeoutMs;
                log($"Default request timeout is {timeoutMs} ms.");
            }

            public static IWebProxy GetProxy()
            {
                // Both the flag and a config are needed. Otherwise null is returned.
                if (!UseProxy || ProxyConfig == null)
                {
                    return null;
                }
                var helper = new ProxyConfigHelper(ProxyConfig);
                var proxy = new WebProxy(helper.Host, helper.Port);
                // Without a user name the proxy is used without credentials.
                if (!string.IsNullOrEmpty(helper.Username))
                {
                    proxy.Credentials = new NetworkCredential(helper.Username, helper.Password, helper.Domain);
                }
                return proxy;
            }

            public static HttpWebRequest CreateWebRequestWithProxyAndOtherDefaults(string url)
            {
                // The root is mapped before the request exists, so the host and scheme used are
                // those of the mapped URL.
                var request = (HttpWebRequest)WebRequest.Create(MapApiRoot(url));
                request.Timeout = _defaultTimeoutMs;
                var proxy = GetProxy();
                // With no proxy configured the request keeps the WebRequest default proxy rather
                // than being made direct.
                if (proxy != null)
                {
                    request.Proxy = proxy;
                }
                return request;
            }

            private static string MapApiRoot(string url)
            {
                // The variable is read on every request, so a change applies without a restart.
                var roots = Environment.GetEnvironmentVariable(ApiRootsVariable) ?? "";
                foreach (var pair in roots.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2)))
                {
                    if (pair.Length == 2 && url.StartsWith(pair[0].Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        return pair[1].Trim() + url.Substring(pair[0].Trim().Length);
                    }
                }
                return url;
            }

            public static string HttpWebRequestGet(string url, string accept = null, Action<HttpWebRequest> configure = null)
            {
                var request = CreateWebRequestWithProxyAndOtherDefaults(url);
                request.Method = "GET";
                return Send(request, null, accept, configure);
            }

            public static string HttpWebRequestPost(string url, string data, string contentType, string accept = null, Action<HttpWebRequest> configure = null)
            {
                var request = CreateWebRequestWithProxyAndOtherDefaults(url);
                request.Method = "POST";
                request.ContentType = contentType;
                // Null data is sent as an empty body with ContentLength 0.
                return Send(request, Encoding.UTF8.GetBytes(data ?? ""), accept, configure);
            }

            private static string Send(HttpWebRequest request, byte[] body, string accept, Action<HttpWebRequest> configure)
            {
                if (accept != null)
                {
                    request.Accept = accept;
                }
                // configure runs before the body is written, because headers cannot change once
                // the request stream is opened.
                configure?.Invoke(request);
                if (body != null)
                {
                    // ContentLength has to be set before GetRequestStream is called.
                    request.ContentLength = body.Length;
                    using (var stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                // A status outside the success range makes GetResponse throw WebException, so no
                // text is returned for it.
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }

            public static string GetHttpPostString(IDictionary<string, string> parts)
            {
                // Keys and values are both percent-encoded. A null value gives "key=".
                return string.Join("&", parts.Select(p => UrlEncode(p.Key) + "=" + UrlEncode(p.Value)));
            }

            public static NameValueCollection ParseQueryString(string query, bool urlDecode = true)
            {
                var result = new NameValueCollection();
                // A leading "?" is dropped and empty pieces such as those from "&&" are skipped. A
                // piece without "=" gets the value "".
                foreach (var part in (query ?? "").TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var keyValue = part.Split(new[] { '=' }, 2);
                    var value = keyValue.Length > 1 ? keyValue[1] : "";
                    // WebUtility.UrlDecode turns "+" into a space. Add keeps repeated keys, and
                    // reading such a key returns the values joined by commas.
                    result.Add(urlDecode ? WebUtility.UrlDecode(keyValue[0]) : keyValue[0], urlDecode ? WebUtility.UrlDecode(value) : value);
                }
                return result;
            }

            /// <summary>
            /// RFC 3986 percent-encoding: a space becomes "%20"; null gives "".
            /// </summary>
            public static string UrlEncode(string value)
            {
                return value == null ? "" : new RFC3986Encoder().Encode(value);
            }

            public static string HtmlEncode(string value)
            {
                return WebUtility.HtmlEncode(value);
            }

            public static string HtmlDecode(string value)
            {
                return WebUtility.HtmlDecode(value);
            }

            /// <summary>
            /// True for "localhost", a loopback or unspecified address, or a host name that resolves
            /// to one; a name that cannot be resolved counts as not local.
            /// </summary>
            public static bool IsLocalHost(string host)
            {
                // Uri.Host keeps the brackets of an IPv6 literal, so "[::1]" must lose them to
                // parse. A null host throws.
                host = host.Trim().Trim('[', ']');
                if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase) || host.EndsWith(".localhost", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                IPAddress[] addresses;
                if (IPAddress.TryParse(host, out var address))
                {
                    addresses = new[] { address };
                }
                else
                {
                    try
                    {
                        // A DNS lookup can block. Any failure counts as not local.
                        addresses = Dns.GetHostAddresses(host);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return addresses.Select(a => a.IsIPv4MappedToIPv6 ? a.MapToIPv4() : a)
                    .Any(a => IPAddress.IsLoopback(a) || a.Equals(IPAddress.Any) || a.Equals(IPAddress.IPv6Any));
            }
        }

        public static partial class Validation
        {
            public static bool IsHttps(string url)
            {
                return Uri.TryCreate(url, UriKind.Absolute, out var uri) && uri.Scheme == Uri.UriSchemeHttps;
            }

            public static bool IsHttpOrHttps(string url)
            {
                return Uri.TryCreate(url, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp);
            }

            /// <summary>
            /// Throws when value is an absolute URL whose host is this machine; other values pass.
            /// </summary>
            public static void ValidateUrlIsNotLocalhost(string key, string value)
            {
                // Relative or unparsable values and file URIs pass without a DNS lookup.
                if (Uri.TryCreate(value, UriKind.Absolute, out var uri) && !uri.IsFile && Web.IsLocalHost(uri.Host))
                {
                    throw new APIConnectorInvalidParameterException("Access to localhost is denied", key, typeof(Validation));
                }
            }
        }
    }
}
