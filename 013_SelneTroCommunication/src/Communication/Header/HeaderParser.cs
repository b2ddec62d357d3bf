using System;
using System.Reflection;
using System.Text.RegularExpressions;
using SelneTro.Communication.Log;

namespace SelneTro.Communication.Communication.Header
{
    /// <summary>
    /// Reads the first line and the header lines of an HTTP request or response from a stream, line
    /// by line, within the size and line limits of ParseHeaderConfig.
    /// </summary>
    public class HeaderParser : IHeaderParser
    {
        private static readonly Regex _requestExpression = new Regex(@"^(HEAD|GET|POST|PUT|DELETE|TRACE|OPTIONS|CONNECT|PATCH)\s([^\s]+)\s(HTTP/1\.[01])?\r\n$");
        private static readonly Regex _responseExpression = new Regex(@"^(HTTP/1.[01]) (\d\d\d) (.*)\r\n$");
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        private readonly ICommLog _auditLog;
        private readonly ParseHeaderConfig _config;
        private readonly Func<IAsyncStream, ParseHeaderConfig, IHttpHeaderLineReader> _newHeaderLineReader;

        public HeaderParser(ICommLogManager logManager, Func<IAsyncStream, ParseHeaderConfig, IHttpHeaderLineReader> newHeaderLineReader, ParseHeaderConfig config)
        {
            if (logManager == null) throw new ArgumentNullException(nameof(logManager));
            if (newHeaderLineReader == null) throw new ArgumentNullException(nameof(newHeaderLineReader));
            if (config == null) throw new ArgumentNullException(nameof(config));

            _newHeaderLineReader = newHeaderLineReader;
            _config = config;
            _auditLog = logManager.GetLogger(CommLogFacility.Audit, _declaringType);
        }

        public void ParseRequestHeaders(IAsyncStream requestStream, Action<IHttpRequestHeaders> onComplete, Action<Exception> onError)
        {
            var parseId = Guid.NewGuid();
            ParseRequestHeaders(_newHeaderLineReader(requestStream, _config), 0, parseId, onComplete, onError);
        }

        public void ParseResponseHeaders(IAsyncStream targetStream, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError)
        {
            var parseId = Guid.NewGuid();
            ParseResponseHeaders(_newHeaderLineReader(targetStream, _config), 0, parseId, onComplete, onError);
        }

        private void ParseRequestHeaders(IHttpHeaderLineReader reader, int linesRead, Guid parseId, Action<IHttpRequestHeaders> onComplete, Action<Exception> onError)
        {
            reader.ReadLine(_config.KeepAliveTimeoutMilliseconds, 0, firstLine =>
            {
                var bytesRead = 0;
                UpdateBytesAndLinesRead(firstLine, ref bytesRead, ref linesRead, parseId);

                // Blank lines before the request line are skipped (RFC 2616, 4.1).
                if (firstLine == "\r\n")
                {
                    ParseRequestHeaders(reader, linesRead, parseId, onComplete, onError);
                    return;
                }

                var match = _requestExpression.Match(firstLine);
                if (match.Success)
                {
                    IHttpRequestHeaders requestHeaders = new HttpRequestHeaders
                    {
                        Verb = match.Groups[1].Value,
                        Path = match.Groups[2].Value,
                        Version = match.Groups[3].Value
                    };
                    AddHeaderValues(requestHeaders, reader, "request", bytesRead, linesRead, parseId, () => onComplete(requestHeaders), onError);
                    return;
                }

                // The peer closed the connection before sending a request.
                if (string.IsNullOrEmpty(firstLine))
                {
                    onComplete(null);
                    return;
                }

                _auditLog.WarnFormat("Bad request, malformed first line: {0} [{1}]", firstLine, parseId);
                onError(new GeneralCommunicationException(CommunicationErrorType.MalformedRequestHeader, 400));
            }, onError);
        }

        private void ParseResponseHeaders(IHttpHeaderLineReader reader, int linesRead, Guid parseId, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError)
        {
            reader.ReadLine(0, 0, firstLine =>
            {
                var bytesRead = 0;
                UpdateBytesAndLinesRead(firstLine, ref bytesRead, ref linesRead, parseId);

                if (firstLine == "\r\n")
                {
                    ParseResponseHeaders(reader, linesRead, parseId, onComplete, onError);
                    return;
                }

                var match = _responseExpression.Match(firstLine);
                if (match.Success)
                {
                    IHttpResponseHeaders responseHeaders = new HttpResponseHeaders
                    {
                        Version = match.Groups[1].Value,
                        Code = match.Groups[2].Value,
                        Reason = match.Groups[3].Value
                    };
                    AddHeaderValues(responseHeaders, reader, "response", bytesRead, linesRead, parseId, () => onComplete(responseHeaders), onError);
                    return;
                }

                _auditLog.WarnFormat("Bad response, malformed first line: {0} [{1}]", firstLine, parseId);
                onError(new GeneralCommunicationException(CommunicationErrorType.MalformedResponseHeader, 500));
            }, onError);
        }

        private void AddHeaderValues(IHeaderContainer headers, IHttpHeaderLineReader reader, string type, int bytesRead, int linesRead, Guid parseId, Action onComplete, Action<Exception> onError)
        {
            reader.ReadLine(_config.KeepAliveTimeoutMilliseconds, bytesRead, line =>
            {
                // The empty line ends the headers.
                if (line == "\r\n")
                {
                    _auditLog.DebugFormat("Finished parsing {0} headers [{1}]", type, parseId);
                    onComplete();
                    return;
                }

                UpdateBytesAndLinesRead(line, ref bytesRead, ref linesRead, parseId);

                var pair = line.Split(new[] { ':' }, 2);
                if (pair.Length < 2)
                {
                    _auditLog.WarnFormat("Bad {0} header line: {1} [{2}]", type, line, parseId);
                    onError(new GeneralCommunicationException(type == "request" ? CommunicationErrorType.MalformedRequestHeader : CommunicationErrorType.MalformedResponseHeader, type == "request" ? 400 : 500));
                    return;
                }
                headers[pair[0]] = pair[1].Trim();

                AddHeaderValues(headers, reader, type, bytesRead, linesRead, parseId, onComplete, onError);
            }, onError);
        }

        private void UpdateBytesAndLinesRead(string line, ref int bytesRead, ref int linesRead, Guid parseId)
        {
            bytesRead += (line ?? string.Empty).Length;
            if (bytesRead > _config.MaxHeaderSizeBytes)
            {
                _auditLog.WarnFormat("Header size exceeded maximum allowed size ({0}) [{1}]", _config.MaxHeaderSizeBytes, parseId);
                throw new GeneralCommunicationException(CommunicationErrorType.HttpHeaderTooLarge, 431);
            }
            linesRead++;
            if (linesRead > _config.MaxHeaderLines)
            {
                _auditLog.WarnFormat("Header size exceeded maximum allowed number of lines ({0}) [{1}]", _config.MaxHeaderLines, parseId);
                throw new GeneralCommunicationException(CommunicationErrorType.HttpHeaderTooLarge, 431);
            }
        }
    }
}
