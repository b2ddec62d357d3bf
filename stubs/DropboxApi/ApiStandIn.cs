// Stand-in base for web APIs that cannot be had here (Dropbox, Google Drive): an HttpListener on
// 127.0.0.1 that serves the files of one folder, runs an OAuth 2 sign-in (authorize, code and
// refresh-token grants) and checks the bearer token of each API call.
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DropboxApi
{
    public abstract class ApiStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, string> _codes = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, string> _refreshTokens = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, string> _accessTokens = new ConcurrentDictionary<string, string>();

        protected ApiStandIn(string root, int port)
        {
            Root = Path.GetFullPath(root);
            BaseUrl = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(BaseUrl + "/");
        }

        /// <summary>The folder whose files the API serves.</summary>
        public string Root { get; }

        public string BaseUrl { get; }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery);
                if (!Handle(request, body, response))
                {
                    Reply(response, 404, new JObject { ["error"] = "not_found", ["error_summary"] = "Unknown endpoint " + request.Url.AbsolutePath });
                }
            }
            catch (Exception ex)
            {
                Failed(response, ex);
            }
            finally
            {
                response.Close();
            }
        }

        protected virtual void Failed(HttpListenerResponse response, Exception ex)
        {
            // A missing path in the API's own error form: {"error": {".tag": "path", "path": {".tag": "not_found"}}}.
            Reply(response, 409, new JObject { ["error"] = new JObject { [".tag"] = "path", ["path"] = new JObject { [".tag"] = "not_found" } }, ["error_summary"] = ex.Message });
        }

        /// <summary>Answers one request; false for an endpoint the API does not have.</summary>
        protected abstract bool Handle(HttpListenerRequest request, string body, HttpListenerResponse response);

        /// <summary>
        /// The sign-in page: it grants at once and sends the browser back to redirect_uri with a
        /// new code (and the state), remembering the requested scopes for the token.
        /// </summary>
        protected void Authorize(HttpListenerRequest request, HttpListenerResponse response)
        {
            var query = request.QueryString;
            if (string.IsNullOrEmpty(query["client_id"]) || string.IsNullOrEmpty(query["redirect_uri"]))
            {
                Reply(response, 400, new JObject { ["error"] = "invalid_request" });
                return;
            }
            var code = NewToken("code");
            _codes[code] = query["scope"] ?? "";
            response.StatusCode = 302;
            response.RedirectLocation = query["redirect_uri"] + "?code=" + code + "&state=" + HttpUtility.UrlEncode(query["state"]);
        }

        /// <summary>
        /// The token endpoint: a code (used once) gives a refresh and an access token, a refresh
        /// token a new access token; anything else is an invalid grant.
        /// </summary>
        protected void Token(string body, HttpListenerResponse response, JObject extra)
        {
            var form = HttpUtility.ParseQueryString(body);
            string scope;
            var result = new JObject { ["token_type"] = "bearer", ["expires_in"] = 14400 };
            if (string.IsNullOrEmpty(form["client_id"]))
            {
                Reply(response, 400, new JObject { ["error"] = "invalid_client" });
                return;
            }
            if (form["grant_type"] == "authorization_code" && form["code"] != null && _codes.TryRemove(form["code"], out scope))
            {
                var refreshToken = NewToken("refresh");
                _refreshTokens[refreshToken] = scope;
                result["refresh_token"] = refreshToken;
            }
            else if (form["grant_type"] != "refresh_token" || form["refresh_token"] == null || !_refreshTokens.TryGetValue(form["refresh_token"], out scope))
            {
                Reply(response, 400, new JObject { ["error"] = "invalid_grant", ["error_description"] = "The code or refresh token is not valid." });
                return;
            }
            var accessToken = NewToken("access");
            _accessTokens[accessToken] = scope;
            result["access_token"] = accessToken;
            result["scope"] = scope;
            result.Merge(extra ?? new JObject());
            Reply(response, 200, result);
        }

        /// <summary>True when the request carries an access token this stand-in issued; else answers 401.</summary>
        protected bool Authorised(HttpListenerRequest request, HttpListenerResponse response)
        {
            var header = request.Headers["Authorization"] ?? "";
            if (header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && _accessTokens.ContainsKey(header.Substring(7).Trim()))
            {
                return true;
            }
            Reply(response, 401, new JObject { ["error"] = "invalid_access_token", ["error_summary"] = "invalid_access_token/" });
            return false;
        }

        /// <summary>The file or folder under Root that an API path names; outside Root is refused.</summary>
        protected string Local(string path)
        {
            var full = Path.GetFullPath(Path.Combine(Root, (path ?? "").TrimStart('/', '\\')));
            if (!full.StartsWith(Root, StringComparison.Ordinal))
            {
                throw new IOException("path/not_found/");
            }
            return full;
        }

        protected static string NewToken(string kind)
        {
            return kind + "-" + Guid.NewGuid().ToString("N");
        }

        protected static void Reply(HttpListenerResponse response, int status, JToken json)
        {
            Reply(response, status, Encoding.UTF8.GetBytes(json.ToString(Formatting.None)), "application/json");
        }

        protected static void Reply(HttpListenerResponse response, int status, byte[] bytes, string contentType)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        protected static string Iso(DateTime utc)
        {
            return utc.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
        }

        /// <summary>Runs a stand-in until Enter or the end of input.</summary>
        public static int Run(ApiStandIn server, string name)
        {
            using (server)
            {
                server.Start();
                Console.WriteLine(name + " stand-in serving " + server.Root + " on " + server.BaseUrl);
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
