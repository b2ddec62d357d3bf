// Stand-in for CefSharp (not served here; a renderer is not rebuilt): event arguments, script
// responses, cookies, resource handlers, request contexts and the Cef process entry points.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CefSharp
{
    public class ConsoleMessageEventArgs : EventArgs
    {
        public ConsoleMessageEventArgs(LogSeverity level, string message, string source, int line)
        {
            Level = level; Message = message; Source = source; Line = line;
        }
        public LogSeverity Level { get; }
        public string Message { get; }
        public string Source { get; }
        public int Line { get; }
    }

    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(IFrame frame) { Frame = frame; }
        public IFrame Frame { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame, int httpStatusCode) { Frame = frame; HttpStatusCode = httpStatusCode; }
        public IFrame Frame { get; }
        public int HttpStatusCode { get; }
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading) { IsLoading = isLoading; }
        public bool IsLoading { get; }
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public object Result { get; set; }
    }

    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; }
        public bool Secure { get; set; }
        public bool HttpOnly { get; set; }
        public DateTime Creation { get; set; }
        public DateTime? Expires { get; set; }
    }

    /// <summary>Keeps the cookies of one request context in memory, keyed by the URL they were set for.</summary>
    public class CookieManager
    {
        private readonly List<Tuple<string, Cookie>> _cookies = new List<Tuple<string, Cookie>>();

        public bool VisitUrlCookies(string url, bool includeHttpOnly, ICookieVisitor visitor)
        {
            lock (_cookies)
            {
                // Matches the stored URL string exactly; CEF instead matches cookies to a URL by
                // domain and path.
                var matching = _cookies.Where(c => c.Item1 == url && (includeHttpOnly || !c.Item2.HttpOnly)).ToList();
                for (var i = 0; i < matching.Count; i++)
                {
                    var delete = false;
                    var goOn = visitor.Visit(matching[i].Item2, i, matching.Count, ref delete);
                    if (delete)
                        _cookies.Remove(matching[i]);
                    if (!goOn)
                        break;
                }
            }
            visitor.Dispose();
            return true;
        }

        public Task<bool> SetCookieAsync(string url, Cookie cookie)
        {
            lock (_cookies)
            {
                _cookies.RemoveAll(c => c.Item1 == url && c.Item2.Name == cookie.Name);
                _cookies.Add(Tuple.Create(url, cookie));
            }
            return Task.FromResult(true);
        }

        public Task<int> DeleteCookiesAsync(string url, string name)
        {
            lock (_cookies)
                return Task.FromResult(_cookies.RemoveAll(c => (url == null || c.Item1 == url) && (name == null || c.Item2.Name == name)));
        }
    }

    public class RequestContextSettings
    {
        public bool PersistSessionCookies { get; set; }
        public string CachePath { get; set; }
    }

    public class RequestContext : IDisposable
    {
        private readonly CookieManager _cookieManager = new CookieManager();

        /// <summary>
        /// Settings are ignored: nothing goes to a cache path, and cookies last only as long as
        /// this object.
        /// </summary>
        public RequestContext(RequestContextSettings settings) { }

        public CookieManager GetCookieManager(ICompletionCallback callback) => _cookieManager;

        public void CloseAllConnections() { }

        public void Dispose() { }
    }

    public interface ICompletionCallback { }

    public class BrowserSettings
    {
        public CefState ApplicationCache { get; set; }
        public CefState Databases { get; set; }
        public CefState JavascriptCloseWindows { get; set; }
        public CefState LocalStorage { get; set; }
        public CefState WebGl { get; set; }
        public CefState WebSecurity { get; set; }
    }

    /// <summary>Answers a request from a stream with a status code and MIME type.</summary>
    public class ResourceHandler : IResourceHandler
    {
        public int StatusCode { get; set; } = 200;
        public string MimeType { get; set; } = "text/html";
        public Stream Stream { get; set; }

        public virtual CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            callback.Continue();
            return CefReturnValue.Continue;
        }

        public static string GetMimeType(string extension)
        {
            // Knows only these extensions; CefSharp's table is far larger, so other extensions
            // fall back to application/octet-stream here.
            switch ((extension ?? "").TrimStart('.').ToLowerInvariant())
            {
                case "js": return "application/javascript";
                case "css": return "text/css";
                case "json": return "application/json";
                case "png": return "image/png";
                case "jpg": case "jpeg": return "image/jpeg";
                case "svg": return "image/svg+xml";
                case "htm": case "html": return "text/html";
                default: return "application/octet-stream";
            }
        }

        public static ResourceHandler FromFilePath(string fileName, string mimeType) =>
            new ResourceHandler { Stream = File.OpenRead(fileName), MimeType = mimeType };

        public static ResourceHandler FromStream(Stream stream, string mimeType) =>
            new ResourceHandler { Stream = stream, MimeType = mimeType };
    }

    public class CefSettings
    {
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
        public bool WindowlessRenderingEnabled { get; set; }
    }

    /// <summary>The browser process: no native browser is loaded, so initialization always succeeds and shutdown has nothing to end.</summary>
    public static class Cef
    {
        public static bool Initialize(CefSettings settings) => true;

        public static void Shutdown()
        {
        }
    }
}
