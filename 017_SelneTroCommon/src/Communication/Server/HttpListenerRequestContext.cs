/*
 * Wraps one listener context and carries it through the pipeline. The constructor marks the
 * response as HTTP/1.1 and uncacheable. SetState applies the status, description, body and
 * exception, fills the recording for the new state and closes the output stream once the request
 * is served or rejected. When response duplication is on and the method is GET, a key built from
 * the request's X-Garvovex- headers, combined with the URL, drives Equals and GetHashCode, so two
 * matching requests compare equal. TryCopyResponse then lets such a duplicate take the original's
 * response instead of running its handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Common.Communication.Server
{
    internal sealed class HttpListenerRequestContext : IHttpListenerRequestContext
    {
        /// <summary>
        /// Sent on every response together with an Expires equal to Date, so every response is
        /// stale as soon as it arrives.
        /// </summary>
        private const string DEFAULT_CACHE_CONTROL_HEADER_VALUE = "private, must-revalidate, max-age=0";
        private readonly string _connectionName;
        private readonly string _connectionCategory;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly IHttpListenerContextWrapper _context;
        /// <summary>
        /// These two headers are left out of the duplication key, so requests that differ only in
        /// them still match.
        /// </summary>
        private readonly HashSet<string> _headersToIgnore = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "X-Garvovex-XrfKey", "X-Garvovex-Trace"
        };
        /// <summary>
        /// A random value for each instance, so non-duplicatable contexts get unrelated hashes.
        /// Duplicatable contexts replace it with the hash of their header key.
        /// </summary>
        private readonly int _headerHash = Guid.NewGuid().GetHashCode();

        /// <summary>
        /// Set from outside. InnerHandleConnection rejects the request with 403 while this is
        /// false.
        /// </summary>
        public bool IsXrfKeyOk { get; set; }
        public string RawUrl { get; }

        public bool IsSecureConnection
        {
            get { return _context.Request.IsSecureConnection; }
        }

        public HttpListenerRequestContext(IDateTimeProvider dateTimeProvider,
                                          bool useResponseDuplication,
                                          IHttpListenerContextWrapper context,
                                          string rawUrl,
                                          string connectionName, 
                                          string connectionCategory)
        {
            RawUrl = rawUrl;
            _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException("dateTimeProvider");
            _context = context ?? throw new ArgumentNullException("context");
            _connectionName = connectionName;
            _connectionCategory = connectionCategory;

            // The method comparison is ordinal and case-sensitive, so only the exact text "GET"
            // makes a context duplicatable.
            if (useResponseDuplication && _context.Request.HttpMethod == "GET")
            {
                var significantHeaders = _context.Request.Headers.AllKeys.Where(item =>
                                                                                     item.StartsWith("X-Garvovex-", StringComparison.OrdinalIgnoreCase)
                                                                                     && !_headersToIgnore.Contains(item));

                // Example: "X-Garvovex-A=1|X-Garvovex-B=2". The order follows the header
                // collection, so the same headers sent in a different order do not match.
                SignificantHeaders = string.Join("|",
                                                 significantHeaders.Select(
                                                                            header =>
                                                                            Format.AsInvariant($"{header}={_context.Request.Headers[header]}")));

                // Request is assigned only on this path. Equals reads it only after both header
                // keys are non-empty, which only duplicatable contexts can have.
                Request = context.Request;
                // Equal header keys give equal hashes, which keeps GetHashCode consistent with
                // Equals.
                _headerHash = SignificantHeaders.GetHashCode();
                IsDuplicatable = true;
            }

            HttpMethod = _context.Request.HttpMethod;
            // A missing user header becomes an empty string, never null.
            UserHeader = _context.Request.Headers["X-Garvovex-User"] ?? string.Empty;
            context.Response.ProtocolVersion = HttpVersion.Version11;
            // Date and Expires use DateTime.UtcNow directly rather than the injected provider,
            // formatted with the RFC 1123 "r" pattern.
            context.Response.Headers.Add(HttpResponseHeader.Date, DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture));
            context.Response.Headers.Add(HttpResponseHeader.CacheControl, DEFAULT_CACHE_CONTROL_HEADER_VALUE);
            context.Response.Headers.Add(HttpResponseHeader.Expires, DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture));
        }

        public IHttpListenerRequestWrapper Request { get; set; }
        public string SignificantHeaders { get; }
        public bool IsDuplicatable { get; }
        public string HttpMethod { get; }
        public string UserHeader { get; }

        public IHttpRecording Recording
        {
            get { return _context.Recording; }
        }

        public ContextState State
        {
            get { return _context.State; }
        }

        /// <summary>
        /// Computed as (_headerHash * 397) XOR the hash of the absolute URL. A missing URL
        /// contributes 0, so only the header hash remains.
        /// </summary>
        public override int GetHashCode()
        {
            return _headerHash * 397 ^ (_context?.Request.Url?.AbsoluteUri.GetHashCode() ?? 0);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            HttpListenerRequestContext other = obj as HttpListenerRequestContext;
            // Empty SignificantHeaders never equals anything but itself. A GET without X-Garvovex-
            // headers therefore always has no duplicates.
            return other != null && !string.IsNullOrEmpty(SignificantHeaders) && !string.IsNullOrEmpty(other.SignificantHeaders) && 
                SignificantHeaders == other.SignificantHeaders && other.Request.Url?.AbsoluteUri == Request.Url?.AbsoluteUri;
        }

        /// <summary>
        /// The optional status, description, body and exception are applied in that order before
        /// the work for the new state, and the method returns this so callers can return it
        /// directly.
        /// </summary>
        public IHttpListenerRequestContext SetState(ContextState contextState,
                                                    HttpStatusCode? statusCode = null,
                                                    string statusDescription = null,
                                                    string responseBody = null,
                                                    Exception exception = null)
        {
            if (statusCode.HasValue)
            {
                _context.Response.StatusCode = (int) statusCode.Value;
            }

            if (exception != null)
            {
                // The exception is kept only when the context has a recording.
                _context.Recording.IfNotNull(recording => recording.Exception = exception);
            }

            if (statusDescription != null)
            {
                _context.Response.StatusDescription = statusDescription;
            }

            // The body is written here, before the switch below flushes and closes the stream for
            // terminal states.
            if (responseBody != null)
            {
                HttpConnectionHandler.WriteResponse(_context.Request, _context.Response, _context.Recording, responseBody);
            }

            switch (contextState)
            {
            // Arrived tags the recording with the connection's name and category.
            case ContextState.Arrived:
                _context.Recording.IfNotNull(recording =>
                                             {
                                                 recording.ServerName = _connectionName;
                                                 recording.Category = _connectionCategory;
                                             });
                break;
            case ContextState.Running:
                _context.Recording.IfNotNull(recording => recording.Request.HandleTime = _dateTimeProvider.UtcNow());
                break;
            case ContextState.InvalidConnection:
            // Both terminal states copy the response into the recording and then flush and close
            // the output stream, so no more bytes can be written afterwards.
            case ContextState.Served:
                _context.Recording?.WithResponse(_context.Response);
                _context.Response.OutputStream.Flush();
                _context.Response.OutputStream.Close();
                break;
            // Failure records the response but leaves the output stream open.
            case ContextState.FailedToServe:
                _context.Recording?.WithResponse(_context.Response);
                break;
            // Any other state throws, and State is not updated in that case.
            default:
                throw new ArgumentOutOfRangeException(nameof(contextState), contextState, null);
            }
            // The state is stored on the wrapped context, and the State property reads it back
            // from there.
            _context.State = contextState;
            return this;
        }

        public X509Certificate2 GetClientCertificate()
        {
            return _context.Request.GetClientCertificate();
        }

        public void HandleRequest(IRequestHandler requestHandler)
        {
            requestHandler.HandleRequest(_context.Request, _context.Response, _context.Recording);
        }

        public void ActivateRecording(StreamRecording streamRecording)
        {
            _context.Response.ActivateRecording(streamRecording);
        }

        public IHttpListenerResponseWrapper Response
        {
            get { return _context.Response; }
        }

        /// <summary>
        /// Copies only when the original is this concrete type and its response is an
        /// HttpListenerResponseWrapper, and copies the recording too when this context has one.
        /// Otherwise it returns false without copying, and the caller runs the handler.
        /// </summary>
        public bool TryCopyResponse(IHttpListenerRequestContext context)
        {
            if (context is HttpListenerRequestContext requestContext && requestContext.Response is HttpListenerResponseWrapper duplicatedResponse)
            {
                _context.Response.CopyFrom(duplicatedResponse);
                Recording.IfNotNull(recording => recording.DuplicateResponseFrom(context.Recording));

                return true;
            }

            return false;

        }

        /// <summary>
        /// Disposes the wrapped listener context.
        /// </summary>
        public void Dispose()
        {
            _context?.Dispose();
        }
    }
}
