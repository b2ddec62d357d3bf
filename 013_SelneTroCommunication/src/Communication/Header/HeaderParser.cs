/*
 * Reads the start line and header fields of an HTTP request or response one line at a time from an
 * asynchronous stream. For each parse, the injected factory builds a line reader from the stream
 * and the shared ParseHeaderConfig, and a new GUID tags the audit log entries. The private
 * overloads then chain reads through callbacks: the start-line callback builds the headers object
 * and calls AddHeaderValues, which starts the next read from its own callback until a lone CRLF
 * arrives. Line and byte counts are passed along as arguments and checked against the config
 * limits by UpdateBytesAndLinesRead. Results and failures leave only through the onComplete and
 * onError delegates.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using SelneTro.Communication.Log;

namespace SelneTro.Communication.Communication.Header
{
    public class HeaderParser : IHeaderParser
    {
        /// <summary>
        /// The request line must hold one of nine verbs, a target with no whitespace and an
        /// optional HTTP/1.0 or HTTP/1.1, separated by single whitespace characters and ending in
        /// CRLF; "GET /a HTTP/1.1\r\n" gives the groups GET, /a and HTTP/1.1.
        /// </summary>
        private static readonly Regex _requestExpression = new Regex(@"^(HEAD|GET|POST|PUT|DELETE|TRACE|OPTIONS|CONNECT|PATCH)\s([^\s]+)\s(HTTP/1\.[01])?\r\n$");
        /// <summary>
        /// The status line yields the version, a three-digit code and the rest of the line as
        /// reason, so "HTTP/1.1 404 Not Found\r\n" gives HTTP/1.1, 404 and Not Found; the lines
        /// passed in are matched with their trailing CRLF.
        /// </summary>
        private static readonly Regex _responseExpression = new Regex(@"^(HTTP/1.[01]) (\d\d\d) (.*)\r\n$");
        /// <summary>
        /// Evaluated during type initialization, so it resolves to HeaderParser itself and is used
        /// to name the audit logger.
        /// </summary>
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        private readonly ICommLog _auditLog;
        private readonly ParseHeaderConfig _config;
        private readonly Func<IAsyncStream, ParseHeaderConfig, IHttpHeaderLineReader> _newHeaderLineReader;

        public HeaderParser(ICommLogManager logManager, Func<IAsyncStream, ParseHeaderConfig, IHttpHeaderLineReader> newHeaderLineReader, ParseHeaderConfig config)
        {
            if (logManager == null) throw new ArgumentNullException("logManager");
            if (newHeaderLineReader == null) throw new ArgumentNullException("newHeaderLineReader");
            if (config == null) throw new ArgumentNullException("config");

            _newHeaderLineReader = newHeaderLineReader;
            _config = config;
            _auditLog = logManager.GetLogger(CommLogFacility.Audit, _declaringType);
        }

        public void ParseRequestHeaders(IAsyncStream requestStream, Action<IHttpRequestHeaders> onComplete, Action<Exception> onError)
        {
            // A fresh identifier per parse appears in every audit message of that parse, so log
            // lines from concurrent connections can be told apart.
            var parseId = Guid.NewGuid();

            if (requestStream != null && _auditLog.IsDebugEnabled)
            {
                _auditLog.Debug(string.Format("Parsing request headers; {0} <-> {1} [{2}]", requestStream.LocalEndPoint, requestStream.RemoteEndPoint, parseId));
            }

            var reader = _newHeaderLineReader(requestStream, _config);
            ParseRequestHeaders(reader, 0, parseId, onComplete, onError);
        }

        public void ParseResponseHeaders(IAsyncStream targetStream, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError)
        {
            var parseId = Guid.NewGuid();

            if (targetStream != null && _auditLog.IsDebugEnabled)
            {
                _auditLog.Debug(string.Format("Parsing response headers; stream {0} <-> {1} [{2}]", targetStream.LocalEndPoint, targetStream.RemoteEndPoint, parseId));
            }

            var reader = _newHeaderLineReader(targetStream, _config);
            ParseResponseHeaders(reader, 0, parseId, onComplete, onError);
        }

        // We are tracking the total bytes read just to keep a clear track of 'maximum bytes' allowed. The number
        // of bytes read may exceed maxBytes because of our buffering.
        private void ParseRequestHeaders(IHttpHeaderLineReader reader, int linesRead, Guid parseId, Action<IHttpRequestHeaders> onComplete, Action<Exception> onError)
        {
            // Each call reads one candidate request line with the configured keep-alive timeout;
            // linesRead carries over from skipped blank lines, while the byte count restarts at
            // zero inside the callback.
            reader.ReadLine(_config.KeepAliveTimeoutMilliseconds, 0, firstLine =>
            {
                int bytesRead = 0;
                // The limits apply to the start line too: "GET / HTTP/1.1\r\n" is 16 characters
                // and adds 18 bytes and one line, and going over either limit throws a 431
                // exception from inside this callback.
                UpdateBytesAndLinesRead(firstLine, ref bytesRead, ref linesRead, parseId);

                // RFC 2068 (http://www.w3.org/Protocols/rfc2068/rfc2068) recommends the server reading a
                // request to ignore an empty line read prior to the request line. RFC 2616 recommends ignoring
                // at least one blank line prior to the request line
                if (firstLine == "\r\n")
                {
                    // Retrying through a new read skips any number of leading blank lines, but
                    // each one counts toward MaxHeaderLines, so with the default config the 101st
                    // ends in 431.
                    ParseRequestHeaders(reader, linesRead, parseId, onComplete, onError);
                    return;
                }

                MatchCollection matchCollection = _requestExpression.Matches(firstLine);
                // Both ends of the pattern are anchored, so any count other than one means the
                // line is not a valid request line.
                if (matchCollection.Count == 1)
                {
                    var match = matchCollection[0];
                    IHttpRequestHeaders requestHeaders = new HttpRequestHeaders
                    {
                        Verb = match.Groups[1].Value,
                        Path = match.Groups[2].Value,
                        Version = match.Groups.Count > 3 ? match.Groups[3].Value : ""
                    };

                    // The request line's byte count seeds the running total for the header lines
                    // that follow.
                    AddHeaderValues(requestHeaders, reader, "request", bytesRead, linesRead, parseId,
                        () => onComplete(requestHeaders),
                        onError);
                }
                else
                {
                    // An empty string, unlike a bare CRLF, completes with null instead of an
                    // error, which lets the caller tell an empty read apart from a malformed line.
                    if (string.IsNullOrEmpty(firstLine))
                    {
                        onComplete(null);
                        return;
                    }

                    // Invalid as first line in request
                    _auditLog.Warn(string.Format("Bad request, malformed first line: {0} [{1}]", firstLine, parseId));
                    onError(new GeneralCommunicationException(CommunicationErrorType.MalformedRequestHeader, 400));
                }
            }, onError);
        }

        private void ParseResponseHeaders(IHttpHeaderLineReader reader, int linesRead, Guid parseId, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError)
        {
            // The status line is read with zero for both the timeout and the byte-count arguments,
            // while the header lines after it use the configured keep-alive timeout.
            reader.ReadLine(0, 0, firstLine =>
            {
                int bytesRead = 0;
                UpdateBytesAndLinesRead(firstLine, ref bytesRead, ref linesRead, parseId);

                // RFC 2068 (http://www.w3.org/Protocols/rfc2068/rfc2068) recommends the server reading a
                // response to ignore an empty line read prior to the status line
                if (firstLine == "\r\n")
                {
                    ParseResponseHeaders(reader, linesRead, parseId, onComplete, onError);
                    return;
                }

                MatchCollection matchCollection = _responseExpression.Matches(firstLine);
                if (matchCollection.Count == 1)
                {
                    var match = matchCollection[0];
                    IHttpResponseHeaders responseHeaders = new HttpResponseHeaders
                    {
                        Version = match.Groups[1].Value,
                        Code = match.Groups[2].Value,
                        Reason = match.Groups[3].Value,
                    };

                    AddHeaderValues(responseHeaders, reader, "response", bytesRead, linesRead, parseId,
                        () => onComplete(responseHeaders),
                        onError);
                    return;
                }

                // Invalid as first line in response
                _auditLog.Warn(string.Format("Bad response, malformed first line: {0} [{1}]", firstLine, parseId));
                onError(new GeneralCommunicationException(CommunicationErrorType.MalformedResponseHeader, 500));
            }, onError);
        }

        private void AddHeaderValues(IHeaderContainer headers, IHttpHeaderLineReader reader, string type, int bytesRead, int linesRead, Guid parseId, Action onComplete, Action<Exception> onError)
        {
            // Reads one header line per call and passes the running byte total; the next read is
            // started from inside this callback with the updated counts.
            reader.ReadLine(_config.KeepAliveTimeoutMilliseconds, bytesRead, line =>
            {
                // Consume the last empty line that is sent at the completion of the headers
                if (line == "\r\n")
                {
                    _auditLog.Debug(string.Format("Finished parsing {0} headers [{1}]", type, parseId));
                    onComplete();
                    return;
                }

                // Counting happens after the check for the terminating CRLF, so the final blank
                // line never counts toward either limit.
                UpdateBytesAndLinesRead(line, ref bytesRead, ref linesRead, parseId);

                // Splitting at the first colon only keeps later colons in the value: "Host:
                // a:80\r\n" gives the name "Host" and the value "a:80", because Trim strips the
                // leading space and the trailing CRLF; the name is stored untrimmed.
                string[] pair = line.Split(new[] { ':' }, 2);
                if (pair.Length < 2)
                {
                    _auditLog.WarnFormat("Bad {0}, malformed header line: {1} [{2}]", type, line, parseId);
                    // The status code follows the type string: 400 for "request" and 500 for
                    // anything else.
                    onError(type == "request"
                        ? new GeneralCommunicationException(CommunicationErrorType.MalformedRequestHeader, 400)
                        : new GeneralCommunicationException(CommunicationErrorType.MalformedResponseHeader, 500));
                    return;
                }
                headers[pair[0]] = pair[1].Trim();

                AddHeaderValues(headers, reader, type, bytesRead, linesRead, parseId, onComplete, onError);
            }, onError
            );
        }

        private void UpdateBytesAndLinesRead(string line, ref int bytesRead, ref int linesRead, Guid parseId)
        {
            // Find the total length of data received from start of header parsing
            bytesRead += (line.Length + 2);
            // Each line adds its length plus two; the check is strictly greater, so a total of
            // exactly MaxHeaderSizeBytes still passes.
            if (bytesRead > _config.MaxHeaderSizeBytes)
            {
                _auditLog.Warn(string.Format("Header size exceeded maximum allowed size ({0}) [{1}]", _config.MaxHeaderSizeBytes, parseId));
                ThrowTooLarge();
            }
            linesRead++;
            if (linesRead > _config.MaxHeaderLines)
            {
                _auditLog.Warn(string.Format("Header size exceeded maximum allowed number of lines ({0}) [{1}]", _config.MaxHeaderLines, parseId));
                ThrowTooLarge();
            }
        }

        private static void ThrowTooLarge()
        {
            // 431 is the HTTP status for request header fields that are too large; the exception
            // propagates out of whichever read callback ran the update.
            throw new GeneralCommunicationException(CommunicationErrorType.HttpHeaderTooLarge, 431);
        }
    }
}
